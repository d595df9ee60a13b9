/*
 * Keeps a red "Boss" label over this object's parent. Start creates a separate GameObject that
 * holds a GUIText. Each frame, Change moves the label to the parent's viewport position, and
 * destroys it once the parent is gone.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
    private GUIText mTex;
    private GameObject mTexObj;
    private float mY;
    private Transform mParent;
    private bool bAble = true;
    private Vector3 Pos = Vector3.zero;

    void Start ()
    {
        mTexObj = new GameObject();
        mY = transform.position.y;
        mTex = mTexObj.AddComponent<GUIText>();
        mTex.text = "Boss";
        mTex.color = Color.red;
        mParent = transform.parent;
    }
	
	// Update is called once per frame
	void Update () {
        Change();
    }

    private void Change()
    {
        if (mParent == null)
        {
            Destroy(mTexObj);
            return;
        }
        // Viewport y runs from 0 to 1, so 0.05 lifts the label a twentieth of the screen height. A
        // z above zero means the point is in front of the camera; otherwise the label keeps its
        // last place.
        Pos = Camera.main.WorldToViewportPoint(mParent.position) + new Vector3(0, 0.05f, 0);
        if (Pos.z > 0)
        {
            mTexObj.transform.position = Pos;
        } 
    }

    void OnDestroy()
    {
        // The label goes with the ship that carries this script.
        Destroy(mTexObj);
    }

    void Check()
    {
        Vector3 mPlayer = Camera.main.WorldToViewportPoint(transform.position);
        Debug.Log(mPlayer);
    }
}
