/*
 * Drives one AI enemy ship: it sails forward every physics step while turning slowly toward
 * m_target, a waypoint from m_targetList or the player, and fires volleys of shells at the player
 * on a repeating timer. InitShip must run before Start, since Start reads the ship data, plane
 * count and reload it stores. Player shells arriving through triggers lower health; CheckHealth
 * switches damage effects on and below 1 runs the death sequence once, after which Move sinks and
 * rolls the hull and Destroy removes it 15 s later. Scene-tagged triggers set m_NavHit, which
 * swaps homing for a steady yaw turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class enemy : MonoBehaviour {

    public List<GameObject> m_EnemyList = new List<GameObject>();

    public GameObject m_fire;
	public GameObject m_boom;
    GameObject m_target;
    List<GameObject> mPaoKou = new List<GameObject>();
    List<GameObject> mPaoHuo = new List<GameObject>();
    /// <summary>
    /// Queue of flash indices to hide, one per 0.2 s tick; -1 marks the end of a volley.
    /// </summary>
    List<int> mListPaoHuoClose = new List<int>();
    float mSpeed = 0.1f;
	float m_health;
	GameObject m_boomb;
    public GameObject m_paodan;
    GameObject m_player;

    public GameObject m_PlaneParent;
    private float m_targetx;
    private float m_targety;
    List<GameObject> mListObj = new List<GameObject>();

    DB_Ship m_ship;
	
    public GameObject mFire2;
    float mReload = 1f;
    float mPaoSpeed = 6f;
    bool mDeath;
    int mCurrentPaoIndex;
    int mTotalPao;
    GameObject mPlaneBirth;
    float mTotalHeath;
    float mDamge;
    int mPlaneNum;
    public List<GameObject> m_targetList = new List<GameObject>();
    BoxCollider[] mBoxs;
    int m_oldindex;
    bool m_islookat=true;
    bool m_befirst=true;
    float m_downspeed=0.01f;
    Vector3 m_rotate;
    GameObject m_oldtar;
    GameObject mOtherThings;
    public GameObject m_flag1;
    public GameObject m_flag2;
    int mPaoCount;
    int mAvailablePaoCount;

     void Start()
    {
        mOtherThings = GameObject.Find("Other");
        // Chooses the axis the hull rolls around while sinking.
        if(Random.Range(0,2) == 0)
        {
            m_rotate = Vector3.left;
        }
        else
        {
            m_rotate = Vector3.right;
        }

        m_player = GameObject.Find("Main Camera/player");
        // First volley after a random 4–10 s, then one every mReload seconds as set by InitShip.
        InvokeRepeating("Fire", Random.Range(4f,10f), mReload);
        InvokeRepeating("CheckDistance", 5f, 1f);
        FindAllPao();
        ShowPlane();
        FindAllBox();
       
        InvokeRepeating("CheckNavMesh", 0.01f, 0.02f);
    }

    void CheckNavMesh()
    {
        NavChangeRotate();
    }

    void NavChangeRotate()
    {
        if (m_NavHit)
        {
            // Invoked every 0.02 s, this yaws about 50 degrees a second while scene geometry is
            // touched.
            transform.Rotate(0f, 1f, 0f);
        }
    }

    void CheckDistance()
    {
            // Only a ship chasing the player reacts: within 60 units it switches to a random
            // waypoint.
            if (m_target != m_player)
            {
                return;
            }
            float dis =  Vector3.Distance(transform.position,m_player.transform.position);
            if (dis < 60)
            {
                ChangeTarget();
            }
    }

    void FindAllBox()
    {
        mBoxs = GetComponentsInChildren<BoxCollider>();
    }

    void CloseAllBox()
    {
        // Turning every child box into a trigger takes the wreck out of solid collisions.
        for (int i = 0; i < mBoxs.Length;i++)
        {
            mBoxs[i].isTrigger = true;
        }
    }


    void Hideflag()
    {
        Destroy(m_flag1);
        m_flag2.SetActive(false);
    }

    void ShowPlane()
    {
        int second = 10;
        // Spawns are staggered one second apart from 10 s: three planes appear at 10, 11 and 12 s,
        // and mPlaneNum ends at 0.
        while (mPlaneNum > 0)
        {
            Invoke("RefreshPlayerPlane", second);
            second++;
            mPlaneNum--;
        }
        


    }
    public void RefreshPlayerPlane()
    {
        GameObject plane = AssetManager.Instantiate("Prefab/EnemyShip/plane_enemy", mOtherThings);
		plane.name = "enemyplayerPlane";
        plane.SetActive(true);
        plane.transform.localScale = new Vector3(0.3f,0.3f,0.3f); ;
        // Planes are parented under the object named "Other", at the PlaneBirth child's world
        // position.
        plane.transform.position = mPlaneBirth.transform.position + new Vector3(0f, 0f, 0f);
    }
	
	public void Fire () {
        // Each volley restarts from cannon 0 and fires one shell per 0.2 s until mPaoCount shots
        // are spent.
        mCurrentPaoIndex = 0;
        InvokeRepeating("FireEx",0.02f,0.2f);
        CancelInvoke("CloseFireEffect");
        // CancelInvoke first keeps a single flash-closing routine running when volleys overlap.
        InvokeRepeating("CloseFireEffect", 0.2f, 0.2f);
        mAvailablePaoCount = mPaoCount;
    }


   

    void FireEx()
    {
        GameObject obj = AssetManager.Instantiate(m_paodan);
		obj.name = "enemypaodan";
        obj.GetComponent<paodan>().SetSpeedRatio(mPaoSpeed);
        obj.transform.parent = mOtherThings.transform;
        obj.SetActive(true);
        // Damage is truncated to an int, so 12.8 becomes 12.
        obj.GetComponent<paodan>().SetDamge((int)mDamge);
        // Shells start at the cannon's x and z at height 1, aimed at the player with pitch zeroed
        // so they travel level.
        obj.transform.position = new Vector3(mPaoKou[mCurrentPaoIndex].transform.position.x,1f, mPaoKou[mCurrentPaoIndex].transform.position.z);
        obj.transform.LookAt(m_player.transform.position);
        obj.transform.eulerAngles = new Vector3(0f, obj.transform.eulerAngles.y, obj.transform.eulerAngles.z);
        AudioManager.Instance.PlayEffects( obj, "shipfire");
        mPaoHuo[mCurrentPaoIndex].SetActive(true);
        mListPaoHuoClose.Add(mCurrentPaoIndex);
        mCurrentPaoIndex++;
        // Cannons are reused in turn: with mPaoCount 5 and 3 cannons, cannons 0, 1, 2, 0, 1 fire.
        if (mCurrentPaoIndex >= mTotalPao)
        {
            mCurrentPaoIndex = 0;
        }
        mAvailablePaoCount--;
        // The count is checked after firing, so a volley always fires at least one shell, even if
        // mPaoCount is 0.
        if (mAvailablePaoCount <= 0)
        {
            mListPaoHuoClose.Add(-1);
            CancelInvoke("FireEx");
        }
    }


    void FixedUpdate()
    {
        Move();
		StartLerp();
    }


    public void StartMove()
    {

    }
	
	public void InitShip(DB_Ship ship,float HealthAddition,float AttackAddition,int index,int _paoNum,float _paoSpeed,float _reload,int _planeNum)
    {
        m_ship = ship;
        // Example: Armor 200 with HealthAddition 1.5 gives 300 health; mTotalHeath keeps that
        // maximum for CheckHealth's thresholds.
        m_health = m_ship.Armor * HealthAddition;
        mTotalHeath = m_health;
        mDamge = m_ship.Damage * AttackAddition;
        // Speed becomes distance per physics step: Speed 10 moves 0.03 units each FixedUpdate.
        mSpeed = m_ship.Speed * 0.003f;
        // Seeding m_oldindex makes the first pick avoid index when there are two or more
        // waypoints; m_targetList must be filled beforehand, as an empty list throws.
        m_oldindex = index;
        ChangeTarget();
        mPlaneNum = _planeNum;
        mReload = _reload;
        mPaoSpeed = _paoSpeed;
        mPaoCount = _paoNum;
    }

    /// <summary>
    /// Retries until the index differs from the previous one; a single waypoint is taken again.
    /// </summary>
    void ChangeTarget()
    {
        int index = Random.Range(0, m_targetList.Count);
        if (m_oldindex == index && m_targetList.Count > 1)
        {
            ChangeTarget();
            return;
        }
        m_oldindex = index;
        
        m_target = m_targetList[index];
        m_befirst = false;
    }

    public void ChangeToLookAtPlayer()
    {
        // CheckDistance later drops the player for a waypoint once within 60 units.
        m_target = m_player;
    }
	public bool GetDeath()
    {
		return mDeath;
    } 

    void CheckHealth()
    {
        // With mTotalHeath 300: 180 or more shows nothing, 90 to 180 shows mFire2, 1 to 90 swaps
        // it for m_fire, and below 1 sinks the ship.
        if(m_health >=  mTotalHeath * 0.3f && m_health <  mTotalHeath * 0.6f)
        {
            mFire2.SetActive(true);
        }
        else if (m_health >= 1 && m_health < mTotalHeath * 0.3f)
        {
            m_fire.SetActive(true);
            mFire2.SetActive(false);
        }
        else if (m_health < 1)
        {
            // Guards the death sequence so later hits on the wreck do not repeat it.
            if (mDeath)
            {
                return;
            }
            mDeath = true;
            AudioManager.Instance.PlayEffects(gameObject ,"enemydeath");
            SendDestroyMessage();
            // Cancelling these stops firing, plane spawns and the player-distance check; the
            // drifting wreck is handled by Move.
            move.m_EnemyList.Remove(gameObject);
            CancelInvoke("CheckDistance");
            CancelInvoke("Fire");
            CancelInvoke("FireEx");
            CancelInvoke("RefreshPlayerPlane");
            CancelInvoke("StartLerp");
            m_fire.SetActive(true);
			GameObject boom = AssetManager.Instantiate("Prefab/Player/big Explosion",transform);
			m_boomb = boom;
			boom.transform.position = this.transform.position;
			boom.SetActive(true);
			Invoke("HideBoom",5f);
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().useGravity = false;
            CloseAllBox();
            NewEnemy.DestroyEnemy(gameObject);
            Hideflag();
            // Invoke by name calls the parameterless Destroy method below, not Object.Destroy.
            Invoke("Destroy", 15);
        }

    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "playerpaodan")
        {
            // Each projectile is counted once even if it enters several of the ship's child
            // colliders.
            if (mListObj.Contains(hit.gameObject))
            {
                return;
            }
            mListObj.Add(hit.gameObject);
            paodan pao = hit.gameObject.GetComponent<paodan>();
            // Shells without a paodan component are read as Followpaodan.
            if (pao == null)
            {
                m_health -= hit.gameObject.GetComponent<Followpaodan>().GetDamge();
            }
            else
            {
                m_health -= pao.GetDamge();
            }
            GameObject obj = AssetManager.Instantiate("Prefab/Player/ByPlaneAttackBig");
            AudioManager.Instance.PlayEffects( obj, "boom", 0.3f);
            obj.transform.position = hit.gameObject.transform.position;
            obj.SetActive(true);            
            Destroy(hit.gameObject);
            CheckHealth();
        }
        else if (hit.gameObject.name == "playerpaodanFollow")
        {

            if (mListObj.Contains(hit.gameObject))
            {
                return;
            }
            mListObj.Add(hit.gameObject);

            paodan pao = hit.gameObject.GetComponent<paodan>();
            if (pao == null)
            {
                m_health -= hit.gameObject.GetComponent<Followpaodan>().GetDamge();
            }
            else
            {
                m_health -= pao.GetDamge();
            }
            
            GameObject obj = AssetManager.Instantiate("Prefab/Player/boom");
            AudioManager.Instance.PlayEffects(obj , "boom", 0.3f);
            obj.transform.position = hit.gameObject.transform.position;
            obj.SetActive(true);
            Destroy(hit.gameObject);
            CheckHealth();
        }
        else if (hit.gameObject.name == "playerplanepaodan")
        {
            if (mListObj.Contains(hit.gameObject))
            {
                return;
            }
            mListObj.Add(hit.gameObject);

            // Projectiles named "playerplanepaodan" deal a fixed 5.
            m_health -=  5;
            GameObject obj =   AssetManager.Instantiate("Prefab/Player/ByPlaneAttack");
            AudioManager.Instance.PlayEffects(obj , "boom", 0.3f);
            obj.transform.position = hit.gameObject.transform.position;
            obj.SetActive(true);
            Destroy(hit.gameObject);
            CheckHealth();
        }

        else if (hit.gameObject.tag == "Finish"||hit.gameObject.tag == "enemy")
        {
            // Running into a "Finish" or "enemy" tagged trigger picks a new waypoint.
            ChangeTarget();
        }
        // Any other trigger entering clears m_NavHit; OnTriggerStay sets it again on the next
        // physics step while scene geometry still overlaps.
        if (hit.gameObject.tag == "Scene")
        {
            m_NavHit = true;
        }
        else
        {
            m_NavHit = false;
        }
    }
    bool m_NavHit;

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Scene")
        {
            m_NavHit = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Scene")
        {
            m_NavHit = false;
        }
    }

	
	void CloseFireEffect()
    {
        if (mListPaoHuoClose.Count > 0)
        {
            // -1 ends a volley; a real index hides that cannon's flash, one per tick.
            if (mListPaoHuoClose[0] == -1)
            {
                mListPaoHuoClose.RemoveAt(0);
                // A volley fired before the last one was closed keeps the routine running.
                if (mListPaoHuoClose.Count == 0)
                {
                    CancelInvoke("CloseFireEffect");
                }
            }
            else
            {
                mPaoHuo[mListPaoHuoClose[0]].SetActive(false);
                mListPaoHuoClose.RemoveAt(0);
            }
        }
    }

    public void FindAllPao()
    {
        int index = 1;
		// Needs m_ship from InitShip: cannon points are children "L1", "L2", … then "R1", … under
		// the child named after the ship, each with a "Fire" flash child, so left cannons come
		// first in the index order.
		mPlaneBirth = transform.FindChild(m_ship.ShipName+"/PlaneBirth").gameObject;
        while (true)
        {
            Transform left = transform.FindChild(m_ship.ShipName + "/L" + index.ToString());
            if (left == null)
            {
                break;  
            }
            GameObject fire = left.FindChild("Fire").gameObject;
            mPaoKou.Add(left.gameObject);
            mPaoHuo.Add(fire);
            index++;
        }


        index = 1;
        while (true)
        {
            Transform right = transform.FindChild(m_ship.ShipName + "/R" + index.ToString());
            if (right == null)
            {
                break;
            }
            GameObject fire = right.FindChild("Fire").gameObject;
            mPaoKou.Add(right.gameObject);
            mPaoHuo.Add(fire);
            index++;
        }
        // mPaoKou and mPaoHuo stay parallel: index i is a cannon and its flash.
        mTotalPao = mPaoHuo.Count;
    }


    void CheckTarget()
    {
        if(Mathf.Abs(m_targetx - transform.position.x) <1)
        {
            if(Mathf.Abs(m_targety - transform.position.y) <1)
            {
                ChangeTarget();
            }
        }
        m_targetx = transform.position.x;
        m_targety = transform.position.y;
    }

    void LookAtNext()
    {
        m_islookat = false;
        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0); 
        Vector3 now = transform.localEulerAngles;
        if (m_target)
        {
            transform.LookAt(m_target.transform);
        }
        m_targetlau = new Vector3(0, transform.localEulerAngles.y, 0);
        transform.localEulerAngles = now;
        InvokeRepeating("StartLerp", 0.01f, 0.02f);
    }

    Vector3 m_targetlau;

    void CancleLerp()
    {
        m_islookat = true;
        CancelInvoke("StartLerp");
    }

    /// <summary>
    /// Turns 0.5% of the way toward the target each call. It is paused while steering off scene
    /// geometry, and stops once the ship sinks.
    /// </summary>
    void StartLerp()
    {
        if (m_NavHit || mDeath)
        {
            return;
        }
        if (m_target)
        {
            Quaternion rotation = Quaternion.LookRotation(m_target.transform.position - transform.position);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 0.005f);
        }
		
    }

    void Move()
    {
        if (!mDeath)
        {
            if (m_target)
            {

            }
            transform.Translate(Vector3.forward * mSpeed);
        }
        else
        {
            // Sinking accelerates: 0.0101 units on the first dead step, 0.0102 on the next, and so
            // on, downward in world space.
            m_downspeed += 0.0001f;
            transform.Translate(Vector3.down * m_downspeed, Space.World);
            StartRotate();
        }
        
    }
    void CheckPy()
    {
        if(transform.position.y > 2)
        {
            transform.position = new Vector3(transform.position.x,1.5f,transform.position.z);
        }
    }


    void SendDestroyMessage()
    {
    }

    void Destroy()
    {
        // Detached first so the fire effect survives DestroyImmediate of the hull.
        m_fire.transform.parent = null;
        m_fire.GetComponent<DestroyByTime>().enabled = true;
        // Decrements move.m_enemycount here, 15 s after death.
        move.m_enemycount--;
        DestroyImmediate(gameObject);
    }

    void StartRotate()
    {
        // Rolls 0.1 degree per physics step around the local axis chosen in Start.
        transform.Rotate(m_rotate* 0.1f);
    }
	
	void HideBoom()
	{
		// Hides the death explosion 5 s after it appears.
		m_boomb.SetActive(false);
	}
}
