/*
 * Steers a missile toward an enemy plane or ship picked at random from NewEnemy's lists. Start
 * picks a target, points the missile straight up and turns on steering 0.05 s later. FixedUpdate
 * moves it 2 units forward per tick and turns it toward the target. It destroys itself when it
 * touches a collider named enemy, or after 20 seconds.
 */
using UnityEngine;

public class Followpaodan : MonoBehaviour {
    private GameObject m_enemy;
    private int mDamage;
    public void SetDamge(int _mDamage)
    {
        mDamage = _mDamage;
    }

    public int GetDamge()
    {
        return mDamage;
    }

    private float mCurrentTime;
    private bool bIsPlane;
    private bool bFindEmenyComplete;
    private bool bStart;
    private GameObject mObj;
    void Start()
    {
        FindEnemy();
        Invoke("Des",20);
        transform.forward = Vector3.up;
        Invoke("SetStart", 0.05f);
    }

    private void SetStart()
    {
        bStart = true;
    }

    private void FindEnemy()
    {
        if (bFindEmenyComplete)
        {
            return;
        }
        if (m_enemy != null)
            return;
        // When ships exist, Random.Range(0, 2) chooses planes or ships with even odds. With no
        // ships, rand stays 0 and only planes are tried.
        int rand = 0;
        if (NewEnemy.m_EnemyList.Count > 0)
        {
            rand = Random.Range(0, 2);
        }
        if (rand == 0)//敌机
        {
            int count=NewEnemy.m_EnemyPlaneList.Count;
            if (count > 0)
            {
                int ship = Random.Range(0, count);
                m_enemy = NewEnemy.m_EnemyPlaneList[ship];
                if (null != m_enemy)
                {
                    // An inactive pick is dropped, so the next steering tick draws again.
                    if (!m_enemy.activeSelf)
                    {
                        m_enemy = null;
                        bFindEmenyComplete = false;
                    }
                    else
                    {
                        bIsPlane = true;
                        bFindEmenyComplete = true;
                    }
                }
            }
        }
        else//战舰
        {
            int count = NewEnemy.m_EnemyList.Count;
            if (count > 0)
            {
                int ship = Random.Range(0 , count);
                m_enemy = NewEnemy.m_EnemyList[ship];
                if (!m_enemy.activeSelf)
                {
                    m_enemy = null;
                    bFindEmenyComplete = false;
                }
                else
                {
                    bIsPlane = false;
                    bFindEmenyComplete =  true;
                }
            }
        }
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * 2f);
        if (bStart)
        {
            LookAtEnemy();
        }
    }

    private void LookAtEnemy()
    {
        // A target destroyed on the way sends the missile looking for another.
        if (m_enemy == null)
        {
            // Unity's overloaded null check makes a destroyed target compare equal to null here.
            bFindEmenyComplete = false;
        }
        if (!bFindEmenyComplete)
        {
            FindEnemy();
            // The turn timer restarts with every search, so each new target gets a fresh
            // one-second ease.
            mCurrentTime = 0;
        }
        else
        {
            mCurrentTime += Time.fixedDeltaTime;
        }
        // For the first second, the rotation is lerped by the growing timer, which tightens the
        // turn. After that, the missile faces the target outright every tick.
        if (mCurrentTime >= 1)
        {
            if (m_enemy != null)
                transform.LookAt(m_enemy.transform);
        }
        else
        {
            LookAt();
        }
    }

    private void LookAt()
    {
        if (m_enemy == null)
            return;
        Vector3 relativePos = m_enemy.transform.position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        transform.rotation = Quaternion.Lerp(transform.rotation,rotation,mCurrentTime);
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "enemy")
        {
            Des();
        }
    }

    private void Des()
    {
        Destroy(gameObject);
    }
}
