/*
 * Shows m_obj as a marker where "Main Camera" touches this collider, pulsing its alpha during
 * contact and fading it out afterwards, each by InvokeRepeating every 0.02 s.
 */
using UnityEngine;

public class HitPoint : MonoBehaviour {

    public GameObject m_obj;
    bool m_add;
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.name == "Main Camera")
        {
            foreach (ContactPoint contact in collision.contacts)
            {
                // Each contact cancels both routines before restarting the pulse, so only one runs
                // at a time; with several contacts the last one sets the position.
                CancelInvoke("ChangeAlpha");
                CancelInvoke("SetAlpha0");
                m_obj.renderer.enabled = true;
                // The marker yaw is 0 for the object named "Cube1" and 90 degrees for any other.
                if (gameObject.name == "Cube1")
                {
                    m_obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else
                {
                    m_obj.transform.localEulerAngles = new Vector3(0, 90, 0);
                }
                m_obj.transform.position = contact.point;
                InvokeRepeating("ChangeAlpha",0.01f,0.02f);
            }
        }
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.name == "Main Camera")
        {
            CancelInvoke("ChangeAlpha");
            CancelInvoke("SetAlpha0");
            InvokeRepeating("SetAlpha0", 0.01f, 0.02f);
        }
    }
    
    void SetAlpha0()
    {
        Color color = m_obj.renderer.material.GetColor("_Color");
        // Once alpha reaches 0 this keeps being invoked but only returns, until the next contact
        // cancels it.
        if (color.a <= 0)
        {
            return;
        }
        Color result = color - new Color(0, 0, 0, 0.01f);
        m_obj.renderer.material.SetColor("_Color", result);
    }

    void ChangeAlpha()
    {
        Color color = m_obj.renderer.material.GetColor("_Color");

        // Direction flips only at the ends: from alpha 1, about 36 steps of 0.025 (roughly 0.72 s)
        // reach 0.1, then it climbs back up.
        if (color.a <= 1 && color.a>=0.9f)
        {
            m_add = false;
        }
        else if(color.a<=0.1f)
        {
            m_add = true;
        }
        if (m_add)
        {
            Color result = color + new Color(0, 0, 0, 0.025f);
            m_obj.renderer.material.SetColor("_Color", result);
        }
        else
        {
            Color result = color - new Color(0, 0, 0, 0.025f);
            m_obj.renderer.material.SetColor("_Color", result);
        }
    }
}
