/*
 * Runs a sequence of tutorial panels: all are hidden at start; from three seconds on, one more is
 * shown every ten seconds and the previous one is hidden. Ten seconds after the last panel,
 * MainLogic.m_first is set and the menu scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIGuide : MonoBehaviour {
    public GameObject[] mGuideObj;
    private int mTotal = 0;
    private int mIndex = 0;
    private List<UIPanel> mPanelList = new List<UIPanel>();
    private float mCurrentTime = 0.5f;
    private bool isUP = true;
    private float mSpeed = 1;

    private bool isStart = false;
	// Use this for initialization
	void Start () {
        Find();
        // With three panels, they appear at 3, 13 and 23 seconds, and the menu loads at 33.
        InvokeRepeating("SetActive",3,10);
	}

    private void Find()
    {
        mTotal = mGuideObj.Length;
        for (int i = 0; i < mTotal; i++)
        {
            // Each guide object needs a UIPanel; mPanelList keeps the same order as mGuideObj.
            mPanelList.Add(mGuideObj[i].GetComponent<UIPanel>());
            mGuideObj[i].SetActive(false);
        }
    }

    private void Check()
    {
        if (mCurrentTime < 0.5f)
            isUP = true;
        else if (mCurrentTime > 1)
            isUP = false;

        if (isUP)
            mCurrentTime += Time.fixedTime * mSpeed;
        else
            mCurrentTime -= Time.fixedTime * mSpeed;

        if (mIndex < mTotal)
            mPanelList[mIndex].alpha = mCurrentTime;
    }

    void FixedUpdate()
    {
    }

    void SetActive()
    {
        mGuideObj[mIndex].SetActive(true);
        if (mIndex > 0)
            mGuideObj[mIndex - 1].SetActive(false);
        mIndex++;
        // Cancelling once mIndex reaches mTotal keeps later calls from indexing past the array.
        if (mIndex == mTotal)
        {
            CancelInvoke("SetActive");
            Invoke("CompleteGuide", 10);
        }
            
    }

    void CompleteGuide()
    {
        MainLogic.m_first = true;
        Application.LoadLevel("Sence_Menu");
    }
}
