/*
 * Makes scene objects named L1, L2, … face m_target2 and those named R1, R2, … face m_target,
 * re-aiming all of them every 0.1 s. Start collects both sets once, so objects created later are
 * never picked up.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookAtTargety : MonoBehaviour {

    public GameObject m_target;
    public GameObject m_target2;
    List<GameObject> LObj = new List<GameObject>();
    List<GameObject> RObj = new List<GameObject>();

    int mCurrentIndexL;
    int mCurrentIndexR;


	// Use this for initialization
	void Start () {
        FindAllL();
        FindAllR();
        InvokeRepeating("UpdateA", 0.01f, 0.1f);
	}

    void FindAllL()
    {
        int index = 1;
        // Collection stops at the first missing number: if L3 is absent, L4 and later are skipped
        // even if they exist.
        while (true)
        {
            GameObject obj = GameObject.Find("L"+index);
            if (obj == null)
            {
                break;
            }
            LObj.Add(obj);
            index++;
        }
    }

    void FindAllR()
    {
        int index = 1;
        while (true)
        {
            GameObject obj = GameObject.Find("R"+index);
            if (obj == null)
            {
                break;
            }
            RObj.Add(obj);
            index++;
        }
    }

    void UpdateA()
    {
        Show();
    }

    void Show()
    {
        // Indices are reset on each call, so every collected object is re-aimed on every tick.
        mCurrentIndexL = 0;
        mCurrentIndexR = 0;
        while(mCurrentIndexL < LObj.Count)
        {
            LObj[mCurrentIndexL].transform.LookAt(m_target2.transform);
            mCurrentIndexL++;
        }

        while (mCurrentIndexR < RObj.Count)
        {
            RObj[mCurrentIndexR].transform.LookAt(m_target.transform);
            mCurrentIndexR++;
        }

    }
}
