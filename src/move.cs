using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's ship, on "Main Camera": sails forward, turns toward the touched side while the
/// steer button is held, fires shells, missiles and torpedoes, launches planes and takes hits.
/// </summary>
public class move : MonoBehaviour {

    public static bool m_press;
    public static List<GameObject> m_EnemyList = new List<GameObject>();
    public static int m_enemycount;

    public GameObject m_shield;
    GameObject m_PlaneBirth;
    GameObject m_FollowPao;
    GameObject mOtherThings;
    Transform mShip;
    List<GameObject> mPaoKou = new List<GameObject>();
    List<GameObject> mPaoHuo = new List<GameObject>();
    List<GameObject> mListObj = new List<GameObject>();
    float m_health;
    float mTotalHealth;
    float mSpeed;
    int mDamage;
    float mReload = 1f;
    int mMissile;
    int mTorpedo;
    int mInvincibleNum;
    bool mInvincible;
    bool mInvincibleForever;
    bool mDeath;

    void Awake()
    {
        // The statics outlive a scene load, so each battle starts with the steer button released.
        m_press = false;
        m_EnemyList = new List<GameObject>();
        m_enemycount = 0;
    }

    public void SetPlane(GameObject obj)
    {
        m_PlaneBirth = obj;
    }

    public void SetPao(GameObject obj)
    {
        m_FollowPao = obj;
    }

    /// <summary>
    /// Armor (health), speed, damage and reload come from the ship's upgrade levels; missile,
    /// torpedo, shield and plane counts from its row. SetPlane must come first.
    /// </summary>
    public void InitMyship(DB_Ship ship)
    {
        mOtherThings = GameObject.Find("Other");
        m_health = UIShopData.GetShipItemValue(ship.ShipId, ship.ArmorLevel, 1);
        mTotalHealth = m_health;
        // Speed 100 gives 0.3 units a physics step, as for the enemy ships.
        mSpeed = UIShopData.GetShipItemValue(ship.ShipId, ship.SpeedLevel, 2) * 0.003f;
        mDamage = UIShopData.GetShipItemValue(ship.ShipId, ship.DamageLevel, 3);
        mReload = UIShopData.GetShipItemValueF(ship.ShipId, ship.ReloadLevel, 4);
        mMissile = ship.Missile;
        mTorpedo = ship.Torpedo;
        mInvincibleNum = ship.Shield;
        FindAllPao();
        // One plane a second from 3 s on.
        for (int i = 0; i < ship.Plane; i++)
        {
            Invoke("RefreshPlayerPlane", 3 + i);
        }
    }

    /// <summary>
    /// Gun mounts are the ship model's children L1.., then R1.., each with a "Fire" child; the model
    /// is the parent of the PlaneBirth point.
    /// </summary>
    void FindAllPao()
    {
        mShip = m_PlaneBirth.transform.parent;
        string[] sides = { "L", "R" };
        foreach (string side in sides)
        {
            int index = 1;
            while (true)
            {
                Transform pao = mShip.FindChild(side + index.ToString());
                if (pao == null)
                {
                    break;
                }
                mPaoKou.Add(pao.gameObject);
                mPaoHuo.Add(pao.FindChild("Fire").gameObject);
                index++;
            }
        }
    }

    void RefreshPlayerPlane()
    {
        GameObject plane = AssetManager.Instantiate("Prefab/Player/plane_player", mOtherThings);
        plane.name = "playerPlane";
        plane.SetActive(true);
        plane.transform.position = m_PlaneBirth.transform.position;
        plane.transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
    }

    public int GetInvincibleNum()
    {
        return mInvincibleNum;
    }

    public float GetReload()
    {
        return mReload;
    }

    public int GetToredoAttackNum()
    {
        return mTorpedo;
    }

    public float GetShipSpeed()
    {
        return mSpeed;
    }

    public float GetHealth()
    {
        return m_health;
    }

    public float GetTotalHealth()
    {
        return mTotalHealth;
    }

    void FixedUpdate()
    {
        if (mDeath)
        {
            return;
        }
        transform.Translate(Heading() * mSpeed, Space.World);
        if (m_press)
        {
            // Turns toward the touched half of the screen; Sensitivity 0.4 gives 1 degree a step.
            float angle = PlayerPrefs.GetFloat("Sensitivity") * 2.5f;
            if (Input.mousePosition.x < Screen.width / 2)
            {
                angle = -angle;
            }
            transform.Rotate(Vector3.up * angle, Space.World);
        }
    }

    // The heading kept level, whatever the camera's pitch.
    Vector3 Heading()
    {
        Vector3 forward = transform.forward;
        forward.y = 0;
        return forward;
    }

    /// <summary>
    /// One shell from each gun; shells fly level from height 1 along the gun's heading, as the
    /// enemy's do.
    /// </summary>
    public void Fire()
    {
        for (int i = 0; i < mPaoKou.Count; i++)
        {
            GameObject obj = AssetManager.Instantiate("Prefab/Player/playerpaodan", mOtherThings);
            obj.name = "playerpaodan";
            obj.SetActive(true);
            obj.GetComponent<paodan>().SetDamge(mDamage);
            Vector3 pos = mPaoKou[i].transform.position;
            obj.transform.position = new Vector3(pos.x, 1f, pos.z);
            obj.transform.eulerAngles = new Vector3(0f, mPaoKou[i].transform.eulerAngles.y, 0f);
            mPaoHuo[i].SetActive(true);
        }
        AudioManager.Instance.PlayEffects(gameObject, "shipfire");
        CancelInvoke("CloseFireEffect");
        Invoke("CloseFireEffect", 0.2f);
    }

    void CloseFireEffect()
    {
        foreach (GameObject fire in mPaoHuo)
        {
            fire.SetActive(false);
        }
    }

    public void FireFollow()
    {
        if (mMissile <= 0)
        {
            return;
        }
        GameObject obj = AssetManager.Instantiate("Prefab/Player/playerpaodanFollow", mOtherThings);
        obj.name = "playerpaodanFollow";
        obj.SetActive(true);
        obj.GetComponent<Followpaodan>().SetDamge(mDamage);
        obj.transform.position = m_FollowPao.transform.position;
        AudioManager.Instance.PlayEffects(gameObject, "shipfire");
    }

    public void TorpedoAttack()
    {
        if (mTorpedo <= 0)
        {
            return;
        }
        mTorpedo--;
        GameObject obj = AssetManager.Instantiate("Prefab/Player/torpedo", mOtherThings);
        obj.name = "playerpaodan";
        obj.SetActive(true);
        paodan pao = obj.GetComponent<paodan>();
        pao.SetTorpedo(true);
        pao.SetDamge(mDamage);
        // Leaves from 10 units ahead of the ship's middle, along its heading.
        Vector3 pos = mShip.position + Heading() * 10f;
        obj.transform.position = new Vector3(pos.x, 1f, pos.z);
        obj.transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
    }

    /// <summary>
    /// Uses one shield: no damage for 10 s.
    /// </summary>
    public void StartInvincible()
    {
        if (mInvincibleNum <= 0)
        {
            return;
        }
        mInvincibleNum--;
        mInvincible = true;
        if (m_shield)
        {
            m_shield.SetActive(true);
        }
        CancelInvoke("EndInvincible");
        Invoke("EndInvincible", 10f);
    }

    void EndInvincible()
    {
        if (mInvincibleForever)
        {
            return;
        }
        mInvincible = false;
        if (m_shield)
        {
            m_shield.SetActive(false);
        }
    }

    /// <summary>
    /// Shielded for good, once the level is won.
    /// </summary>
    public void SetbInvincible()
    {
        mInvincibleForever = true;
        mInvincible = true;
    }

    void OnTriggerEnter(Collider hit)
    {
        string shell = hit.gameObject.name;
        if (shell != "enemypaodan" && shell != "enemyplanepaodan")
        {
            return;
        }
        // Each shell counts only once, even if it touches several colliders of the ship.
        if (mListObj.Contains(hit.gameObject))
        {
            return;
        }
        mListObj.Add(hit.gameObject);
        Destroy(hit.gameObject);
        if (mInvincible || mDeath)
        {
            return;
        }
        if (shell == "enemypaodan")
        {
            m_health -= hit.gameObject.GetComponent<paodan>().GetDamge();
        }
        else
        {
            // Plane shots deal a flat 5, as the player's planes do to the enemy.
            m_health -= 5;
        }
        if (m_health <= 0)
        {
            mDeath = true;
            CancelInvoke("RefreshPlayerPlane");
            UIFail.Instance.Show();
        }
    }
}
