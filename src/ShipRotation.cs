/*
 * Makes a ship bob, pitch and roll by stepping three offsets back and forth between plus and minus
 * their limits and adding them to the transform every 0.02 s.
 */
using UnityEngine;

public class ShipRotation : MonoBehaviour {
    public float m_Speed = 1f;
    public float m_ChangePY;
    public float m_ChangeRX;
    public float m_ChangeRZ;
    private float m_PY;
    private float m_RX;
    private float m_RZ;
    private bool m_BePY;
    private bool m_BeRX;
    private bool m_BeRZ;
    
    // Use this for initialization
	void Start () {
        // A repeating Invoke every 0.02 s, starting after 0.01 s, drives the motion instead of
        // FixedUpdate.
        InvokeRepeating("FixedUpdateA",0.01f,0.02f);
	}

    void FixedUpdateA()
    {
        MyRotation();
    }

    private void MyRotation()
    {
        // The flags start false, so each offset first falls. With m_ChangePY 0.01 the offset takes
        // 100 calls (2 s) to reach a limit and 200 calls to swing across.
        if (m_BePY)
        {
            m_PY += 0.0001f;
        }
        else
        {
            m_PY -= 0.0001f;
        }
        if (m_PY >= m_ChangePY)
        {
            m_BePY = false;
        }
        else if (m_PY <= -m_ChangePY)
        {
            m_BePY = true;
        }

        if (m_BeRX)
        {
            m_RX += 0.001f;
        }
        else
        {
            m_RX -= 0.001f;
        }
        if (m_RX >= m_ChangeRX)
        {
            m_BeRX = false;
        }
        else if (m_RX <= -m_ChangeRX)
        {
            m_BeRX = true;
        }

        if (m_BeRZ)
        {
            m_RZ += 0.001f;
        }
        else
        {
            m_RZ -= 0.001f;
        }
        if (m_RZ >= m_ChangeRZ)
        {
            m_BeRZ = false;
        }
        else if (m_RZ <= -m_ChangeRZ)
        {
            m_BeRZ = true;
        }

        // A zero limit pins its offset at zero; otherwise the value would flicker one step around
        // zero.
        if (m_ChangePY == 0)
        {
            m_PY = 0;
        }
        if (m_ChangeRX == 0)
        {
            m_RX = 0;
        }
        if (m_ChangeRZ == 0)
        {
            m_RZ = 0;
        }
        // Offsets are added every call, not assigned, so they act as rates: position and angles
        // drift one way while an offset is positive and come back while it is negative.
        transform.position += new Vector3(0, m_PY * m_Speed,0);
        transform.localEulerAngles += new Vector3(m_RX * m_Speed, 0, m_RZ * m_Speed);
    }
}
