/*
 * Flies one friendly aircraft through a state machine that runs once per physics step. FixedUpdate
 * dispatches on FlyState and then, in every state but TakeOff, pushes the plane one unit forward
 * along its facing. Carrier planes wait, taxi while turning, speed up until a trigger named
 * planeFlyPoint releases them, then climb; other planes spiral upward, and outside the guide level
 * they are switched to PrepareAttack after eight seconds. An attack picks a random live entry from
 * NewEnemy.m_EnemyList, turns toward it, locks on, fires a timed burst of shells, pulls away,
 * levels off and idles before trying again five seconds later. A green GUITexture marker follows
 * the plane in viewport space.
 */
using UnityEngine;

public class PlaneFly : MonoBehaviour {
	private GameObject m_enemy;
	private GameObject m_player;

	/// <summary>
	/// CheckFlyState runs the private method with the same name as each value, except Idle, which
	/// runs IdeFly.
	/// </summary>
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
    /// <summary>
    /// When set, the plane takes the carrier launch path in TakeOff, reacts to planeFlyPoint
    /// triggers and is not switched to PrepareAttack from Start.
    /// </summary>
    public bool IsAircraftCarrier;
    public bool IsLeft;
    /// <summary>
    /// Seconds a carrier plane waits before taxiing; it is counted down in place, so the wait
    /// happens once.
    /// </summary>
    public float fRestTime = 2;
    public float fRotationAngle = 1f;
    private bool bFlyUp = true;
    /// <summary>
    /// Seconds of nose-up climb after a carrier release; when it runs out, bFlyUp turns false.
    /// </summary>
    private float bUpRotationTime = 0.5f;
    private Vector3 mFirePos = Vector3.zero;

    private float fRunTimeNow;
    private bool bRotationComplete, bArrive;
    private float mShipSpeed;

    private float mRunTimeFly;
    private float mNowFlyRunSpeed;

    private float mUpSpeed;
    
    /// <summary>
    /// Shells per burst; Attack copies it into mCurrentAttackTime.
    /// </summary>
    private int mTatolAttackTime = 5;
	public PlaneFlyState FlyState = PlaneFlyState.TakeOff; 
	public GameObject m_paodan;
	public GameObject FireObjL;
	public GameObject FireObjR;

	private GameObject mOtherThings;
	private GameObject mTextureObj;
	private GUITexture mTextrue;
    private Vector3 mTexutePos = Vector3.zero;

	private int mCurrentAttackTime;

    private Vector3 rotationDirection;
	
	// Use this for initialization
	void Start () {
		
		// "Other" becomes the parent of the marker texture and of every fired shell.
		mOtherThings = GameObject.Find ("Other");
		m_player = GameObject.Find ("Main Camera/player");
		if(m_paodan ==null)
			m_paodan = GameObject.Find ("Main Camera/player/planepaodan");
		FlyState = PlaneFlyState.TakeOff;
        // Read once; every carrier launch speed in TakeOff is built from this value.
        mShipSpeed = GameObject.Find("Main Camera").GetComponent<move>().GetShipSpeed();
        // The switch goes through a one-shot Invoke, so it replaces whatever state the plane is in
        // when it fires.
        if (Application.loadedLevelName != "guide"&&!IsAircraftCarrier)
               SetState(PlaneFlyState.PrepareAttack, 8);
        AudioManager.Instance.PlaylongEffects(this.gameObject, "fly", 0.5f);
        LoadTexture();
        // The integer Random.Range excludes its upper bound and returns 0 or 1, so each spiral
        // direction is equally likely.
        if (Random.Range(0, 2) > 0)
            rotationDirection = Vector3.down;
        else
            rotationDirection = Vector3.up; 
	}
    private void LoadTexture() { 
		mTextureObj = new GameObject();
		mTextureObj.transform.parent = mOtherThings.transform;
		// The Y scale is multiplied by the aspect ratio so the marker has equal pixel sides; on
		// 1920x1080 both come to 19.2 px.
		mTextureObj.transform.localScale = new Vector3(0.01f,0.01f * Screen.width/Screen.height,1);
		mTextrue =  mTextureObj.AddComponent<GUITexture>();
		mTextrue.texture = AssetManager.InstantiateObject("Textures/sign_green") as Texture;
	}
	private void UpdateTexturePos () {
		mTexutePos = Camera.main.WorldToViewportPoint(this.transform.position);
	    // A viewport z of zero or less means the plane is behind the camera, so the marker keeps
	    // its last position.
	    if(mTexutePos.z > 0)
			mTextureObj.transform.position = mTexutePos;
	}

    /// <summary>
    /// Only one pending target is held: a second call before the first Invoke fires overwrites
    /// newFlyState, and both Invokes then apply the later state.
    /// </summary>
    private void SetState(PlaneFlyState _flystate,float _time)
    {
        newFlyState = _flystate;
        Invoke("setState", _time);
    }
    private PlaneFlyState newFlyState;
    private void setState()
    {
        FlyState = newFlyState;
    }

    private void LeaveParent()
    {
        transform.parent = null;
    }

	//--起飞 ----
	private void TakeOff()
    {
        // Carrier launch phases: rest countdown, taxi turn, taxi acceleration, then, after
        // bArrive, climb and level off.
        if (IsAircraftCarrier)
        {
            if (fRestTime > 0)
            {
                fRestTime -= Time.deltaTime;
                return;
            }
            if (!bArrive)
            {
                // The plane turns fRotationAngle degrees and moves 0.1 forward each step. Unity
                // reports yaw as 0 to 360, so only a yaw from 0 to 2 ends the turn, and the snap
                // then zeroes pitch and roll too.
                if (!bRotationComplete)
                {
                    if (IsLeft)
                    {
                        transform.Rotate(Vector3.down, fRotationAngle);
                        transform.Translate(Vector3.forward * 0.1f);
                    }
                    else
                    {
                        transform.Rotate(Vector3.up, fRotationAngle);
                        transform.Translate(Vector3.forward * 0.1f);
                    }
                    if (Mathf.Abs(transform.localEulerAngles.y) <= 2)
                    {
                        bRotationComplete = true;
                        transform.localEulerAngles = Vector3.zero;
                    }
                }
                else
                {
                    mRunTimeFly += Time.deltaTime;
                    // Lerp clamps t at 1, so the taxi speed ramps from 0 to 0.5 units per step
                    // over the first second, then holds; after 0.5 s it is 0.25.
                    mNowFlyRunSpeed = Mathf.Lerp(0f, 0.5f, mRunTimeFly);
                    transform.Translate(Vector3.forward * mNowFlyRunSpeed);
                }
            }
            else {
                // Armed once, on the tick the timer passes one second.
                if (fRunTimeNow <= 1 && fRunTimeNow + Time.deltaTime > 1)
                    SetState(PlaneFlyState.PrepareAttack, 2);
                fRunTimeNow += Time.deltaTime;
                bUpRotationTime -= Time.deltaTime;
                // When the climb timer expires, the speed is frozen once and fRunTimeNow restarts
                // at zero so the level-off ease begins from its start.
                if(bUpRotationTime <= 0&&bFlyUp)
                {
                    bFlyUp = false;
                    // With mShipSpeed 0.2, a taxi speed of 0.5 and fRunTimeNow 0.5, this gives
                    // Lerp(0.7, 1.0, 0.5) = 0.85.
                    mNowFlyRunSpeed = Mathf.Lerp(mShipSpeed + mNowFlyRunSpeed, mShipSpeed * 5f, fRunTimeNow);
                    fRunTimeNow = 0;
                }
                
                if (bFlyUp)
                {
                    // Rotating about Vector3.left raises the nose by one degree per step.
                    transform.Rotate(Vector3.left);
                    transform.Translate(Vector3.forward * Mathf.Lerp(mShipSpeed + mNowFlyRunSpeed, mShipSpeed * 5f, fRunTimeNow));
                }
                else
                {
                    transform.Rotate(Vector3.right * 0.1f);
                    // Pitch is read as 0 to 360, so the snap to level happens only once the nose
                    // has come back to between 0 and 2 degrees. The snap then repeats each step
                    // against the 0.1 rotation, which holds the plane level.
                    if (Mathf.Abs(transform.eulerAngles.x)<=2)
                    {
                        transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,transform.eulerAngles.z);
                    }
                    // Cruise speed eases from the frozen speed to 1 over two seconds, because t is
                    // half of fRunTimeNow.
                    transform.Translate(Vector3.forward * Mathf.Lerp(mNowFlyRunSpeed, 1f, fRunTimeNow * 0.5f));
                }
            }
        }
        else
        {
            // Climbing 0.5 world units per step to 50, while turning 0.5 degrees and moving 1
            // forward, traces a rising circle; FixedUpdate adds no extra push in TakeOff.
            if (this.transform.position.y < 50f)
            {
                this.transform.Translate(Vector3.up * 0.5f, Space.World);
            }
            transform.Rotate(rotationDirection * 0.5f);
            transform.Translate(Vector3.forward * 1f);
        }
	}

    private void OnTriggerEnter(Collider hit)
    {
        if (IsAircraftCarrier)
        {
            if (hit.gameObject.name == "planeFlyPoint")
            {
                // Sets the flag that moves TakeOff into its climb phase and detaches the plane
                // from the carrier.
                bArrive = true;
                transform.parent = null;
            }
                
        }
    }

    //--攻击----
    private void Attacking()
    {
        // This state only keeps a minimum height of 5; Fire moves the plane on to AttackBack when
        // the burst ends.
        if (this.transform.position.y < 5f)
        {
            this.transform.Translate(Vector3.up * 0.5f, Space.World);
        }
    }

    //--准备攻击-------
    private void PrepareAttack()
    {
        // FindEnemy only fills m_enemy when it is empty, so the plane keeps circling in IdeFly
        // until a usable target turns up.
        FindEnemy();
        if (m_enemy == null)
        { 
            IdeFly();
            return;
        }
        CorrectAngleAttack();
    }

    //--- 看向目标---
    private void CorrectAngleAttack()
    { 
        if(m_enemy == null)
        {
            FlyState = PlaneFlyState.Idle;
            return;
        }
        // Both branches capture the target orientation in mOldAngle by looking at the target and
        // restoring the old angles, so the plane does not snap round. At 150 or more the plane
        // turns slowly by yaw alone; closer, it blends its full rotation.
        float fDis = Vector3.Distance(transform.position,m_enemy.transform.position);

        
        if(fDis >= 150)
        {
            Vector3 oldpos = this.transform.eulerAngles;
            this.transform.LookAt(m_enemy.transform);
            mOldAngle = transform.eulerAngles;
            transform.eulerAngles = oldpos;
            LookAtTargetEx();
        }
        else if (fDis < 150f)
        {
            Vector3 oldpos = this.transform.eulerAngles;
            this.transform.LookAt(m_enemy.transform);
            mOldAngle = transform.eulerAngles;
            transform.eulerAngles = oldpos;
            LookAtTarget();
        }
    }

    private void LookAtTarget()
    {
        // mLookAtTime is the lerp t and grows by one physics step each call, so the turn speeds up
        // and locks on after one second; at a 0.02 s step that is 50 steps.
        mLookAtTime+=Time.fixedDeltaTime;
        Vector3 relativePos = m_enemy.transform.position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, mLookAtTime);
        if(mLookAtTime >= 1)
        {
            mLookAtTime = 0;
            mCurrentTime = 0;
            FlyState = PlaneFlyState.LookAt;
        }
    }

    private void LookAtTargetEx()
    {
        // t grows by a tenth of a step each call, capped at 1, and pitch and roll are forced to
        // zero. Mathf.Lerp does not wrap angles, so a yaw going from 350 toward 10 passes through
        // 180.
        mCurrentTime += Time.fixedDeltaTime*0.1f;
        if (mCurrentTime >= 1f)
        {
            mCurrentTime = 1;
        }
        transform.eulerAngles = new Vector3(0,
        Mathf.Lerp(transform.eulerAngles.y, mOldAngle.y, mCurrentTime),
        0);
    }

    ///--看向目标 
    private void LookAt() {

        if (m_enemy != null) { 
            this.transform.LookAt(m_enemy.transform.position);
        }
        // A target removed while the plane closes in sends it back to look for another.
        if (m_enemy == null) {
            FlyState = PlaneFlyState.PrepareAttack;
            return;
        }
        // The plane chases the target each step and starts the burst once it is within 70 units.
        float fDis = Vector3.Distance(transform.position, m_enemy.transform.position);
        if (fDis < 70f)
        {
            // The first Fire comes 0.02 s later, so the state is already Attacking when shells
            // start.
            Attack();
            FlyState = PlaneFlyState.Attacking;
        }
    }


    //--回飞
    private void AttackBack()
    {
        // Fire does not reset mCurrentTime, so this continues from whatever value the approach
        // left. The plane levels its pitch, rolls 0.2 degrees per step, climbs once t reaches 1,
        // and leaves above height 20.
        mCurrentTime += Time.fixedDeltaTime;
        transform.eulerAngles = new Vector3(
       Mathf.Lerp(transform.eulerAngles.x, 0, mCurrentTime),
       transform.eulerAngles.y,
       transform.eulerAngles.z);
        transform.Rotate(Vector3.forward*0.2f);
        if(mCurrentTime >= 1)
        transform.Translate(Vector3.up * 0.1f, Space.World);
        if(transform.position.y > 20f)
        {
            FlyState = PlaneFlyState.PrepareIdle;
            mCurrentTime = 0;
        }
        
    }



    //---准备空中盘旋----
    private void PrepareIdle() {
        // At a tenth of a step per call, the pitch takes ten seconds of physics time to ease out.
        // The plane then snaps level, idles, and schedules SetPrepareAttack five seconds later.
        mCurrentTime += Time.fixedDeltaTime*0.1f;
        transform.eulerAngles = new Vector3(
       Mathf.Lerp (transform.eulerAngles.x,0,mCurrentTime),
       transform.eulerAngles.y,
       transform.eulerAngles.z);
        if (mCurrentTime >= 1)
        {
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
            FlyState = PlaneFlyState.Idle;
            mCurrentTime = 0;
            Invoke("SetPrepareAttack", 5);
        }
    
    }

	//----空中盘旋----
	private void IdeFly() { 
        // Called every physics step while idle or while no target is found, so the effect is
        // requested each step.
        AudioManager.Instance.PlayEffects(this.gameObject, "planefire", 0.5f);
        CheckHigh();
       
       CheckDistance();
	}


    private void CheckDistance()
    {
        // Beyond 150 units from the player, the plane steers back by yaw alone. t grows by 0.01 of
        // a step, so a full blend takes 100 seconds.
        if (Vector3.Distance(this.transform.position, m_player.transform.position) > 150)
        {
            mCurrentTime += Time.fixedDeltaTime * 0.01f;
            Vector3 oldpos = transform.eulerAngles;
            this.transform.LookAt(m_player.transform);
            mOldAngle = transform.eulerAngles;
            transform.eulerAngles = oldpos;
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles,mOldAngle,mCurrentTime);
            if (mCurrentTime >= 1)
                mCurrentTime = 1;
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        }
    }

	private void CheckHigh() {
		// Below height 50, the plane rises 0.3 world units per step.
		if(this.transform.position.y < 50f)
	      {
	       this.transform.Translate(Vector3.up * 0.3f,Space.World);
	      }
	}


	private  void CheckAngle() { 
		if(transform.eulerAngles.x > 0.01f)
		{
		transform.eulerAngles += new Vector3(0.01f,0,0);
		}
		if(transform.eulerAngles.z > 0.01f)
		{
		transform.eulerAngles += new Vector3(0,0,0.01f);
		}
		
		if(transform.eulerAngles.x <= 0.1f)
		{
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,transform.eulerAngles.z);
		}
		if(transform.eulerAngles.z <= 0.1f)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);
		}
	} 

	private void CheckFlyState()
	{
		switch(FlyState)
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

	private float mCurrentDistance;
	private Vector3 mOldPos;
	private float mCurrentAngleX;
	private float mLookAtTime;
	private float mCurrentTime;
	private Vector3 mOldAngle =Vector3.zero;
	//FindEnemy
	private void FindEnemy() {

		// The current target is kept until Fire clears it at the end of a burst or Unity reports
		// it destroyed.
		if (m_enemy != null)
			return;
		
		
		int num =  NewEnemy.m_EnemyList.Count;
		if(num > 0)
		{
			// The upper bound is excluded, so the index falls in 0 to num-1.
			int index = UnityEngine.Random.Range(0, num);
			m_enemy = NewEnemy.m_EnemyList[index];
			
			// A destroyed entry ends this step's search; the plane idles and tries again on the
			// next step.
			if(m_enemy == null)
			{
				NewEnemy.m_EnemyList.Remove(m_enemy);
				return;
			}

			// A dead enemy is removed from the list that all planes share, so no plane picks it
			// again.
			if(m_enemy.GetComponent<enemy>().GetDeath())
			{
				NewEnemy.m_EnemyList.Remove(m_enemy);
				m_enemy = null;
				return;
			}
			
			// An inactive enemy is skipped for this step but stays in the list.
			if (!m_enemy.activeSelf)
			{
				m_enemy = null;
			}
			else
			{
				mFirePos = m_enemy.transform.position;
			}
		}
	}

	//----更新-----
	void FixedUpdate () {
		UpdateTexturePos();
		CheckFlyState();
        if (Input.GetKey(KeyCode.O))
            Debug.Log(FlyState);
        // Every state except TakeOff moves one unit forward per step on top of its own motion.
        if (this.FlyState != PlaneFlyState.TakeOff)
            this.transform.Translate(Vector3.forward);
	}

	//----开火-----
	private void Attack(){
        FlyFireEffect();
		mCurrentAttackTime = mTatolAttackTime;
		// Firing every 0.2 s from 0.02 s, a burst of 5 shells ends 0.02 + 4 × 0.2 = 0.82 s after
		// it starts.
		InvokeRepeating("Fire",0.02f,0.2f);
	}

    private void FlyFireEffect()
    {
        FireObjL.SetActive(true);
        FireObjR.SetActive(true);
    }

    private void CloseFlyFireEffect()
    {
        FireObjL.SetActive(false);
        FireObjR.SetActive(false);
    }

	public void  Fire() {
		GameObject preF = AssetManager.Instantiate("Prefab/Player/planepaodan");
		preF.name = "playerplanepaodan";
		preF.SetActive(true);
		preF.transform.parent = mOtherThings.transform;
		preF.transform.position = this.transform.position + new Vector3(0,0,0);
		// Each shell copies the plane's local Euler angles, so it leaves along the plane's
		// heading.
		preF.transform.localEulerAngles = this.transform.localEulerAngles;
		mCurrentAttackTime -- ;
        // After the last shell, the repeat stops, the flames go out half a second later, the plane
        // pulls away, and the target is cleared so the next approach picks again.
        if (mCurrentAttackTime <= 0)
        {
            CancelInvoke("Fire");
            Invoke("CloseFlyFireEffect", 0.5f);
            FlyState = PlaneFlyState.AttackBack;
            m_enemy = null;
        }

	}

    private void SetPrepareAttack()
    {
        FlyState = PlaneFlyState.PrepareAttack;
        // Both timers are reset so the next approach starts its turn from the beginning.
        mCurrentTime = 0f;
        mLookAtTime = 0f;
    }

    private void Des()
    {
        Destroy(this.gameObject);
    }
}
