/*
 * Runs the in-battle HUD: on Start it registers itself with UIPlay, spawns the player ship under
 * m_PlayerParent, picks a random skybox and music track, and reveals the map after a 2 s loading
 * screen. Button handlers forward actions to m_logic, then drain a cooldown sprite from full to
 * empty by InvokeRepeating every 0.02 s, keeping its collider enabled until empty. mReload,
 * derived from the ship's reload time, sets how fast those sprites drain. EndGame reverses the
 * intro and loads the menu scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlayWindow : MonoBehaviour {
    public move m_logic;
    public UISprite m_spfire;
    public UISprite m_spfirefollow;
    public UISprite m_spfireTorpedo;
    public UISprite m_spfireInvincible;
    public TweenPosition m_tp1;
    public TweenPosition m_tp2;
    public GameObject m_loading;
    public GameObject m_map;
    public GameObject m_PlayerParent;
    public List<Material> m_SkyBox;
    public Skybox m_camerabox;
    public GameObject mInvincibleButtom;
    float mCurrentTime;
    public UILabel mLabel;
    public UILabel mTorpedoLabel;
    public GameObject mTorpedoButton;
    public GameObject FollowFireButton;
    public UILabel m_enemy;
    float mReload = 1f;

    

    // Use this for initialization
    void Start () {
        UIPlay.Instance.ui = this;
        AssetManager.ReleaseAllAsset();

        // The "guide" level always uses ship id 99; other levels use the id saved under the
        // "BattleShip" PlayerPrefs key, 0 if none is saved.
        if (Application.loadedLevelName != "guide")
        {
            InitPlayerShip();
        }
        else
        {
            InitPlayerShipGuide();
        }
        EnemyData.InitDayRefrensh();
        InitSkyBox();
        RandomMusic();
        Invoke("StartGame", 2f);
        ChangeEnemy();
    }

    void RandomMusic()
    {
        // The integer overload excludes the upper bound, so each of the three tracks has a
        // one-in-three chance.
        int index = Random.Range(0, 3);

        if (index == 0)
        {
            AudioManager.Instance.PlayMusic("play");
        }
        else if(index == 1)
        {
            AudioManager.Instance.PlayMusic("bg1");
        }
        else if (index == 2)
        {
            AudioManager.Instance.PlayMusic("bg2");
        }
    }

    void StartGame()
    {
        m_loading.SetActive(false);
        m_tp1.Play(true);
        m_tp2.Play(true);
        m_map.SetActive(true);
    }
    
    public void ChangeEnemy()
    {
        // Shows NewEnemy's two counters, e.g. "Target : 3/10"; public so other code can refresh
        // it.
        m_enemy.text = "Target : " + NewEnemy.m_Count.ToString() + "/" + NewEnemy.m_daycount.ToString();
    }

    public void BtPress()
    {
        // move.m_press is static and stays true from press until release.
        move.m_press = true;
    }
    public void BtRelease()
    {
        move.m_press = false;
    }

    void InitSkyBox()
    {
        // Needs at least one material: with an empty list index 0 is out of range.
        int index = Random.Range(0,m_SkyBox.Count);
        m_camerabox.material = m_SkyBox[index];
    }

   void InitPlayerShip()
    {

        int id = PlayerPrefs.GetInt("BattleShip");
        DB_Ship ship = UIShopData.GetShipById(id);
        GameObject obj = AssetManager.Instantiate(ship.GameAssetPath);
        obj.name = ship.ShipName;
        // Local scale and position are saved before reparenting because assigning transform.parent
        // keeps the world transform and rewrites the local values; restoring them keeps the
        // prefab's local offsets under m_PlayerParent, lifted 10 units on y.
        Vector3 sca = obj.transform.localScale + new Vector3(0f, 0f, 0f); 
        Vector3 pos = obj.transform.localPosition;
        obj.transform.parent = m_PlayerParent.transform;
        obj.transform.localScale = sca;
        obj.transform.localPosition = pos + new Vector3(0f, 10f, 0f); 
        // The ship prefab must contain children named "PlaneBirth" and "FollowPao"; FindChild
        // returns null otherwise and .gameObject throws.
        GameObject bo = obj.transform.FindChild("PlaneBirth").gameObject;
        GameObject follow = obj.transform.FindChild("FollowPao").gameObject;
        m_logic.SetPlane(bo);
        m_logic.SetPao(follow);
        m_logic.InitMyship(ship);
        mLabel.text = m_logic.GetInvincibleNum().ToString();
        mReload = m_logic.GetReload();
        // Converted to the fill removed per 0.02 s tick, so the main gun's sprite empties in the
        // reload time.
        mReload = ChangeUnit(mReload);
        mTorpedoLabel.text = m_logic.GetToredoAttackNum().ToString();
        if (m_logic.GetToredoAttackNum() > 0)
        {
            mTorpedoButton.SetActive(true);
        }
        else
        {
            mTorpedoButton.SetActive(false);
        }
        if (m_logic.GetInvincibleNum() > 0)
        {
            mInvincibleButtom.SetActive(true);
        }
        else
        {
            mInvincibleButtom.SetActive(false);
        }

        // Hidden when the ship has no missiles; nothing in this class shows it again.
        if (ship.Missile <= 0)
        {
            FollowFireButton.SetActive(false);
        }
    }

    float ChangeUnit(float _time)
    {
        // Example: a 2 s reload gives 0.01 per tick, 100 ticks of 0.02 s. A reload of 0 gives
        // infinity, which empties the sprite on the first tick.
        return (0.02f / _time);
    }
    void InitPlayerShipGuide()
    {
        int id = 99;
        DB_Ship ship = UIShopData.GetShipById(id);
        GameObject obj = AssetManager.Instantiate(ship.GameAssetPath);
        obj.name = ship.ShipName;
        Vector3 sca = obj.transform.localScale + new Vector3(0f, 0f, 0f);
        Vector3 pos = obj.transform.localPosition;
        obj.transform.parent = m_PlayerParent.transform;
        obj.transform.localScale = sca;
        obj.transform.localPosition = pos + new Vector3(0f, 10f, 0f);
        GameObject bo = obj.transform.FindChild("PlaneBirth").gameObject;
        GameObject follow = obj.transform.FindChild("FollowPao").gameObject;
        m_logic.SetPlane(bo);
        m_logic.SetPao(follow);
        m_logic.InitMyship(ship);
        mLabel.text = m_logic.GetInvincibleNum().ToString();
        mTorpedoLabel.text = m_logic.GetToredoAttackNum().ToString();
        mReload = m_logic.GetReload();
        mReload = ChangeUnit(mReload);
        if (m_logic.GetToredoAttackNum() > 0)
        {
            mTorpedoButton.SetActive(true);
        }
        else
        {
            mTorpedoButton.SetActive(false);
        }
        if (m_logic.GetInvincibleNum() > 0)
        {
            mInvincibleButtom.SetActive(true);
        }
        else
        {
            mInvincibleButtom.SetActive(false);
        }

        if (ship.Missile <= 0)
        {
            FollowFireButton.SetActive(false);
        }
    }
    public void Pause () {
        UIPause.Instance.Show();
    }


    public void EndGame()
    {
        // Reverses the intro: map hidden and tweens played backward, loading screen at 1 s, then
        // the "Sence_Menu" scene at 2 s.
        m_map.SetActive(false); 
        m_tp1.Play(false);
        m_tp2.Play(false);
        Invoke("ShowLoading", 1);
        Invoke("BackMenu", 2);
    }

    void ShowLoading()
    {
        m_loading.SetActive(true);
    }
    void BackMenu()
    {
        Application.LoadLevel("Sence_Menu");
    }


    public void Fire()
    {
        m_logic.Fire();
        m_spfire.fillAmount = 1f;
        m_spfire.collider.enabled = true;
        // Cancelling first restarts the drain from full if pressed again mid-cooldown, rather than
        // running two drains.
        CancelInvoke("StartCollFire");
        InvokeRepeating("StartCollFire", 0.01f, 0.02f);
    }

    public void FireFollow()
    {
        m_logic.FireFollow();
        m_spfirefollow.fillAmount = 1f;
        m_spfirefollow.collider.enabled = true;
        CancelInvoke("StartCollFireFollow");
        InvokeRepeating("StartCollFireFollow", 0.01f, 0.02f);
    }


    public void Torpedo()
    {
        m_spfireTorpedo.fillAmount = 1f;
        m_spfireTorpedo.collider.enabled = true;
        m_logic.TorpedoAttack();
        int num = m_logic.GetToredoAttackNum();
        mTorpedoLabel.text = num.ToString();

        CancelInvoke("StartTorpedo");
        // The button hides once the last torpedo is used, but the current cooldown still runs.
        if (num <= 0)
        {
            mTorpedoButton.SetActive(false);
        }
        InvokeRepeating("StartTorpedo", 0.01f, 0.02f);
    }
    void StartTorpedo()
    {
        if (m_spfireTorpedo.fillAmount > 0)
        {
            // Half the main-gun rate, so torpedo and follow-fire cooldowns take twice the reload
            // time.
            m_spfireTorpedo.fillAmount -= (mReload/2f);
        }
        else
        {
            m_spfireTorpedo.collider.enabled = false;
            CancelInvoke("StartTorpedo");
        }
    }

    public void Invincible()
    {
        mCurrentTime = 0f;
        m_spfireInvincible.fillAmount = 1f;
        m_spfireInvincible.collider.enabled = true;
        m_logic.StartInvincible();
        mLabel.text = m_logic.GetInvincibleNum().ToString();
        if (m_logic.GetInvincibleNum() <= 0)
        {
            mInvincibleButtom.SetActive(false);
        }
        CancelInvoke("StartInvincible");
        InvokeRepeating("StartInvincible", 0.01f, 0.02f);
    }
    void StartInvincible()
    {
        if(m_spfireInvincible.fillAmount > 0)
        {
            // A fixed 0.001 per tick, independent of the ship: 1000 ticks of 0.02 s, about 20 s.
            m_spfireInvincible.fillAmount -= 0.001f;
        }
        else
        {
            m_spfireInvincible.collider.enabled = false;
            CancelInvoke("StartInvincible");
        }
    }

    void StartCollFire()
    {
        if(m_spfire.fillAmount > 0)
        {
            // The tick after fill stops being above 0 disables the collider and ends the routine.
            m_spfire.fillAmount -= mReload;
        }
        else
        {
            m_spfire.collider.enabled = false;
            CancelInvoke("StartCollFire");
        }
    }

    void StartCollFireFollow()
    {
        if (m_spfirefollow.fillAmount > 0)
        {
            m_spfirefollow.fillAmount -= (mReload/2f);
        }
        else
        {
            m_spfirefollow.collider.enabled = false;
            CancelInvoke("StartCollFireFollow");
        }
    }

    public void Closed()
    {
        // Destroys the whole window object, which also stops every pending Invoke on it.
        Destroy(gameObject);
    }
}
