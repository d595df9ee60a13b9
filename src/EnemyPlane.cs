/*
 * Flies an enemy plane through a timed state machine and keeps a red marker over it on screen.
 * Start registers the plane in NewEnemy.m_EnemyPlaneList and leaves it circling upward for 8
 * seconds. Each physics tick, FixedUpdate runs one state step and moves the plane forward. The
 * states then run PrepareAttack, LookAt, Attacking, AttackBack, PrepareIdle and Idle, and 5
 * seconds later return to PrepareAttack. A trigger named playerpaodanFollow starts a falling
 * death, and touching Nighttime Water removes the plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPlane : MonoBehaviour
{
    public enum PlaneFlyState
    {
        Idle,
        PrepareAttack,
        Attacking,
        TakeOff,
        LookAt,
        AttackBack,
        PrepareIdle,
    }

    public PlaneFlyState FlyState = PlaneFlyState.TakeOff;
    private GameObject m_FlyTarget;
    private GameObject m_player;
    public GameObject m_paodan;
    public GameObject FireObjL;
    public GameObject FireObjR;
    private GameObject mOtherThings;
    private GameObject mTextureObj;
    private GUITexture mTextrue;
    private bool bIsDeath;
    private bool bIsForward;
    private GameObject mSmoke;

    private Vector3 mTexutePos = Vector3.zero;
    private List<GameObject> mListObj = new List<GameObject>();

    private int mTatolAttackTime = 5;
    private int mCurrentAttackTime;

    void Start()
    {
        mOtherThings = GameObject.Find("Other");
        m_player = GameObject.Find("Main Camera/player");
        FlyState = PlaneFlyState.TakeOff;
        // The delayed switch goes through newFlyState, so TakeOff lasts 8 seconds before
        // PrepareAttack begins.
        SetState(PlaneFlyState.PrepareAttack, 8);
        AudioManager.Instance.PlaylongEffects(gameObject, "fly",0.5f);
        LoadTexture();
        // Random.Range with ints excludes the upper bound, so this is a coin flip between yawing
        // one way or the other while taking off.
        if (Random.Range(0, 2) > 0)
            rotationDirection = Vector3.down;
        else
            rotationDirection = Vector3.up;
        // Listing the plane here makes it a target that Followpaodan can pick.
        NewEnemy.m_EnemyPlaneList.Add(gameObject);
    }

    private void LoadTexture()
    {
        mTextureObj = new GameObject();
        mTextureObj.transform.parent = mOtherThings.transform;
        // GUITexture scale is in viewport units, and the height is stretched by the aspect ratio.
        // At 1920x1080, both sides come to 19.2 pixels, which makes a square marker.
        mTextureObj.transform.localScale = new Vector3(0.01f, 0.01f * Screen.width / Screen.height, 1);
        mTextrue = mTextureObj.AddComponent<GUITexture>();
        mTextrue.texture = AssetManager.InstantiateObject("Textures/sign_red") as Texture;
    }

    /// <summary>
    /// The new state waits in newFlyState until the Invoke fires. A second call made before then
    /// overwrites the pending state.
    /// </summary>
    private void SetState(PlaneFlyState _flystate,float _time)
    {
        newFlyState = _flystate;
        Invoke("setState", _time);
    }

    private void setState()
    {
        FlyState = newFlyState;
    }

    private void TakeOff()
    {
        // Climbs 0.5 per tick up to a height of 50 while yawing 0.5 degrees per tick, so the plane
        // circles as it rises.
        if (transform.position.y < 50)
        {
            transform.Translate(Vector3.up * 0.5f);
        }
        transform.Rotate(rotationDirection*0.5f);
    }


    private PlaneFlyState newFlyState;

    private void Attacking()
    {
        // Only stops the plane from going below a height of 5; the forward move in FixedUpdate
        // carries the attack run.
        if (transform.position.y < 5)
        {
            transform.Translate(Vector3.up * 0.5f);
        }
    }

    private void PrepareAttack()
    {
        CorrectAngleAttack();
    }

    private Vector3 rotationDirection;
    private float mCurrentDistance;
    private Vector3 mOldPos;
    private float mCurrentAngleX;
    private float mLookAtTime = 0;
    private float mCurrentTime;
    private Vector3 mOldAngle = Vector3.zero;
    private void CorrectAngleAttack()
    {
        // Both branches get the facing toward the player by calling LookAt, saving the angles and
        // then restoring the old ones, so the turn can be eased instead of snapped.
        float dis = Vector3.Distance(transform.position, m_player.transform.position);
        if (dis >= 150f)
        {
            Vector3 v = transform.eulerAngles;
            transform.LookAt(m_player.transform);
            mOldAngle = transform.eulerAngles;
            transform.eulerAngles = v;
            LookAtTargetEx();
        }
        else if (dis < 150f)
        {
            Vector3 v = transform.eulerAngles;
            transform.LookAt(m_player.transform);
            mOldAngle = transform.eulerAngles;
            transform.eulerAngles = v;
            LookAtTarget();
        }

    }

    private void LookAtTarget()
    {
        // The lerp factor grows by one tick on each call and is applied to angles that have
        // already moved. The turn therefore closes in quickly and ends after one second with a
        // snap to the exact facing.
        mLookAtTime+=Time.fixedDeltaTime;
        transform.eulerAngles =  Vector3.Lerp(transform.eulerAngles, mOldAngle, mLookAtTime);
        if (mLookAtTime >= 1)
        {
            mLookAtTime = 0;
            transform.eulerAngles = mOldAngle;
            mCurrentTime = 0;
            // mCurrentTime is cleared here so that AttackBack later starts its own ease from zero.
            FlyState = PlaneFlyState.LookAt;
        }
    }

    private void LookAtTargetEx()
    {
         // Grows by a tenth of a tick, so at a 0.02 s step it takes 500 ticks (10 seconds) to
         // reach the cap of 1. Pitch and roll stay at zero meanwhile.
         mCurrentTime += Time.fixedDeltaTime * 0.1f;
        if (mCurrentTime >= 1)
        {
            mCurrentTime = 1;
        }
        transform.eulerAngles = new Vector3(0,Mathf.Lerp(transform.eulerAngles.y,mOldAngle.y,mCurrentTime),0);
    }

    private void LookAt()
    {
        transform.LookAt(m_player.transform.position);
        float dis = Vector3.Distance(transform.position, m_player.transform.position);
        // Within 70 units the attack run starts, and the state stays Attacking until Fire has used
        // its last shot.
        if (dis < 70)
        {
            Attack();
            FlyState = PlaneFlyState.Attacking;
        }
    }

    private void Attack()
    {
        FlyFireEffect();
        mCurrentAttackTime = mTatolAttackTime;
        // The first shot comes after 0.02 s and then one every 0.2 s, so the five shots take about
        // 0.82 s.
        InvokeRepeating("Fire", 0.02f, 0.2f);
    }

    private void AttackBack()
    {
        // Pitch eases to level over about one second while the plane rolls 0.2 degrees per tick.
        // Only after that does it climb 0.1 per tick, and above a height of 20 it moves on.
        mCurrentTime += Time.fixedDeltaTime;
        transform.eulerAngles = new Vector3(Mathf.Lerp(transform.eulerAngles.x, 0, mCurrentTime),
            transform.eulerAngles.y,transform.eulerAngles.z);
        transform.Rotate(Vector3.forward * 0.2f);
        if (mCurrentTime >= 1)
        {
            transform.Translate(Vector3.up * 0.1f);
        }
        if (transform.position.y > 20)
        {
            FlyState = PlaneFlyState.PrepareIdle;
            mCurrentTime = 0;
        }

    }

    private void PrepareIdle()
    {
        // Eases pitch to level ten times slower than AttackBack, about 10 seconds at a 0.02 s
        // step. It then snaps pitch to zero, goes Idle and schedules the next attack in 5 seconds.
        mCurrentTime += Time.fixedDeltaTime*0.1f;
        transform.eulerAngles = new Vector3(Mathf.Lerp(transform.eulerAngles.x,0,mCurrentTime),transform.eulerAngles.y,transform.eulerAngles.z);
        if (mCurrentTime >= 1)
        {
            transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,transform.eulerAngles.z);
            FlyState = PlaneFlyState.Idle;
            mCurrentTime = 0;
            Invoke("SetPrepareAttack",5);
        }
    }

    private void IdeFly()
    {
        AudioManager.Instance.PlayEffects(gameObject, "planefire",0.5f);
        CheckHigh();
        CheckDistance();
    }

    private void CheckDistance()
    {
        // Beyond 150 units, the plane yaws back toward the player with a factor that grows by a
        // hundredth of a tick, so the ease builds up slowly. Pitch and roll end at zero.
        if (Vector3.Distance(transform.position, m_player.transform.position) > 150f)
        {
            mCurrentTime += Time.fixedDeltaTime*0.01f;
            Vector3 v = transform.eulerAngles;
            transform.LookAt(m_player.transform);
            mOldAngle = transform.eulerAngles;
            transform.eulerAngles = v;
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, mOldAngle, mCurrentTime);
            if (mCurrentTime >= 1)
            {
                mCurrentTime = 1;
            }
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
        }
    }

    private void CheckHigh()
    {
        if (transform.position.y < 50)
        {
            transform.Translate(Vector3.up * 0.3f);
        }
    }

    private void CheckFlyState()
    {
        switch (FlyState)
        {
            case PlaneFlyState.TakeOff:
                TakeOff();
                break;
            case PlaneFlyState.Idle:
                IdeFly();
                break;
            case PlaneFlyState.PrepareAttack:
                PrepareAttack();
                break;
            case PlaneFlyState.LookAt:
                LookAt();
                break;
            case PlaneFlyState.AttackBack:
                AttackBack();
                break;
            case PlaneFlyState.Attacking:
                Attacking();
                break;
            case PlaneFlyState.PrepareIdle:
                PrepareIdle();
                break;
        }
    }

    void FixedUpdate()
    {
        UpdateTexturePos();
        // A dying plane skips the state machine. It slides one unit per tick along its nose or
        // tail, as chosen on impact, while dropping 0.2 per tick.
        if (bIsDeath)
        {
            if (bIsForward)
            {
                transform.Translate(Vector3.forward * 1);
            }
            else
            {

                transform.Translate(Vector3.back * 1);
            }
            transform.Translate(Vector3.down * 0.2f);

            return;
        }
        CheckFlyState();
        transform.Translate(Vector3.forward);
    }

    //飞机尾部喷射
    private void FlyFireEffect()
    {
        FireObjL.SetActive(true);
        FireObjR.SetActive(true);
    }
    //关闭飞机尾部喷射
    private void CloseFlyFireEffect()
    {
        FireObjL.SetActive(false);
        FireObjR.SetActive(false);
    }

    private void SetPrepareAttack()
    {
        FlyState = PlaneFlyState.PrepareAttack;
        mCurrentTime = 0;
        mLookAtTime = 0;
    }

    void OnTriggerEnter(Collider hit)
    {
            if (hit.gameObject.name == "playerpaodanFollow")
            {
                // A missile already seen is ignored, so each missile counts only once.
                if (mListObj.Contains(hit.gameObject))
                {
                    return;
                }
                mListObj.Add(hit.gameObject);
                bIsDeath = true;
                CancelInvoke("Fire");
                // Removed from the list so new missiles stop choosing it. A missile already locked
                // on keeps following the falling plane.
                NewEnemy.m_EnemyPlaneList.Remove(gameObject);
                Destroy(hit.gameObject);
                GameObject obj = AssetManager.Instantiate("Prefab/Player/big Explosion", transform);
                obj.transform.position = transform.position;
                obj.SetActive(true);
                mSmoke = AssetManager.Instantiate("Prefab/Player/Smoke1", transform);
                mSmoke.transform.position = transform.position;
                mSmoke.SetActive(true);
                mSmoke.transform.parent = transform;
                // More than 90 degrees from world up means the nose points below the horizon, so
                // the plane keeps diving nose first; otherwise it slides backward.
                if (Vector3.Angle(transform.forward, Vector3.up) > 90)
                    bIsForward = true;
                else
                    bIsForward = false;
            }
            else if (hit.gameObject.name == "Nighttime Water")
            {
                GameObject obj = AssetManager.Instantiate("Prefab/Player/big Explosion", transform);
                obj.transform.position = transform.position;
                obj.SetActive(true);
                // This branch does not check bIsDeath. Two seconds after the water is touched, Des
                // removes the plane, its smoke and its screen marker.
                Invoke("Des", 2f);
            }
    }

    private void UpdateTexturePos()
    {
        mTexutePos = Camera.main.WorldToViewportPoint(transform.position);
        if (mTexutePos.z > 0)
        {
            mTextureObj.transform.position = mTexutePos;
        }
    }
    
    public void Fire()
    {
        GameObject go = AssetManager.Instantiate(m_paodan);
        go.name = "enemyplanepaodan";
        go.transform.parent = mOtherThings.transform;
        go.SetActive(true);
        go.transform.position = transform.position + new Vector3(0, 0, 0);
        go.transform.localEulerAngles = transform.localEulerAngles;
        // Each shell aims one unit above the player's position.
        go.transform.LookAt(m_player.transform.position + new Vector3(0, 1f, 0));
        AudioManager.Instance.PlayEffects(go, "planefire");
        mCurrentAttackTime--;
        // After the fifth shot, firing stops, the tail flames go out half a second later and the
        // plane turns away into AttackBack.
        if (mCurrentAttackTime <= 0)
        {
            CancelInvoke("Fire");
            Invoke("CloseFlyFireEffect", 0.5f);
            FlyState = PlaneFlyState.AttackBack;
        }
    }

    private void Des()
    {
        Destroy(mSmoke);
        Destroy(gameObject);
        Destroy(mTextureObj);
    }

}
