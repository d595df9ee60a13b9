/*
 * A fired shell that moves forward mSpeed units every physics step and destroys itself after six
 * seconds. On touching a mesh collider tagged Scene, it spawns an explosion with a sound and
 * destroys itself. Damage and the torpedo flag are stored for the spawner and for whatever the
 * shell hits.
 */
using UnityEngine;

public class paodan : MonoBehaviour {
	private int mDamage;
    private bool IsTorpedo;
    private float mSpeed = 3;

    public void SetTorpedo(bool _isTorpedo)
    {
        IsTorpedo = _isTorpedo;
    }

    public bool GetTorpedo()
    {
        return IsTorpedo;
    }

	public void SetDamge(int _mDamage)
	{ 
		mDamage = _mDamage;
	}

    public void SetSpeedRatio(float _ratio)
    {
        // The ratio multiplies the current speed, so calls compound; two calls with 2 raise the
        // default 3 to 12.
        mSpeed *= _ratio;
    }


	public int GetDamge()
	{
		return mDamage;
	}
    
	// Use this for initialization
	void Start () {
		// Six seconds is the longest a shell can live when it hits nothing.
		Invoke("Des",6);
    }
    void FixedUpdate()
    {
        Move();
        
    }

    void Move()
    {
        transform.Translate(Vector3.forward* mSpeed);
        if (!IsTorpedo)
        {
            ChecHeight();
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Scene")
        {
            // The runtime type name is compared, so only a MeshCollider triggers the explosion;
            // other collider types tagged Scene are passed through.
            if(hit.GetType().ToString() == "UnityEngine.MeshCollider")
            {
                GameObject preF02 = AssetManager.Instantiate("Prefab/Player/ByPlaneAttackBig");
                AudioManager.Instance.PlayEffects(preF02, "boom", 0.3f);
                preF02.transform.position = gameObject.transform.position;
                preF02.SetActive(true);
                Destroy(this.gameObject);
            }

        }
    }
	
    void ChecHeight()
    {
    }

    void CheckPos()
    { 
    
    }

    void Des()
    {
        Destroy(this.gameObject);
    }
}
