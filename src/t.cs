/*
 * Cycles the skybox material and the visible sea object through their lists, wrapping to the first
 * entry after the last.
 */
using UnityEngine;
using System.Collections.Generic;
public class t : MonoBehaviour {
    public Skybox m_skybox;
    public List<Material> m_listsky;
    public List<GameObject> m_listsea;
    private int m_skyindex = 0;
    private int m_seaindex = 0;
	// Use this for initialization
	void Start () {
	
	}

    public void ChangeSky()
    {
        // With three skies at index 2, 3 is not below 3, so the index wraps to 0; the first call
        // shows entry 1 because the index starts at 0.
        if (m_skyindex+1 < m_listsky.Count)
        {
            m_skyindex++;
        }
        else
        {
            m_skyindex = 0;
        }
        m_skybox.material = m_listsky[m_skyindex];
    }

    public void ChangeSea()
    {
        // All seas are hidden first, so only the chosen one ends up active.
        AllDisable();
        if (m_seaindex + 1 < m_listsea.Count)
        {
            m_seaindex++;
        }
        else
        {
            m_seaindex = 0;
        }
        m_listsea[m_seaindex].SetActive(true);
    }

    public void AllDisable()
    { 
        foreach(GameObject go in m_listsea)
        {
            go.SetActive(false);
        }
    }
}
