/*
 * Destroys its GameObject m_Time seconds after Start runs.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {
    public float m_Time;

    void Start()
    {
        Invoke("DestroyTime",m_Time);
    }

    private void DestroyTime()
    {
        Destroy(gameObject);
    }
}
