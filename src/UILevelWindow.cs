/*
 * Runs the level-select screen. On start it loads level data, fills each stage's progress label
 * and builds the stage 1 level buttons, then selects the stage holding EnemyData.Level and scrolls
 * toward it. Switching stage slides the panel out with m_tp, rebuilds the grid 0.2 s later and
 * slides the panel back. Each grid item is cloned from m_prefab under m_parent and shows a lock,
 * up to three stars and a boss mark taken from UILevelData. Picking a level stores it in
 * EnemyData.Level, plays the exit tweens, shows the loading object after 1 s and loads the game
 * scene after 2 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILevelWindow : MonoBehaviour 
{
    public GameObject m_prefab;
    public GameObject m_parent;

    public UILabel m_lbstage;
    public UILabel m_stage1process;
    public UILabel m_stage2process;
    public UILabel m_stage3process;
    public UILabel m_stage4process;
    public UILabel m_stage5process;
    public UILabel m_stage6process;

    public UIPanel m_panel;
    public TweenPosition m_tp;
    public TweenPosition m_tp2; 
   
    /// <summary>
    /// Stage picked by changeStage; InitLevelStage reads it after the delay.
    /// </summary>
    int m_stage = 0;
    public TweenPosition m_tp3;
    public TweenPosition m_tp4;
    public GameObject m_loading;

    public GameObject m_GridParent;
    public UIScrollBar m_scrollbar;

    void Start() 
    {
        AudioManager.Instance.PlayMusic("level");
        // Loaded first because InitProcess, InitLevel and InitPosition all read from UILevelData.
        UILevelData.Init();

        InitProcess();
        InitLevel(1);
        m_lbstage.text = "STAGE 1";

        // May switch to another stage; until that happens, the stage 1 grid built above stays on
        // screen.
        InitPosition();

        // Runs at 0.3 s, after a stage switch started by InitPosition (0.2 s) and its grid
        // reposition have both happened.
        Invoke("ScrollLevel",0.3f);
    }
	
	public void StartGame(GameObject obj)
	{
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        // The level comes from the parent's name; InitLevel names each grid item by its Id padded
        // to three digits (Id 7 gives "007", which parses back to 7).
        EnemyData.Level = int.Parse(obj.transform.parent.name);
        
        m_tp3.Play(true);
        m_tp4.Play(true);
        Invoke("ShowLoading",1.0f);
        Invoke("ShowGame",2.0f);


	}

    void InitPosition()
    {
        if (EnemyData.Level == 0)
        {
            m_stage1process.transform.parent.GetComponent<UIToggle>().value = true;
            return;
        }

        // Stages hold 21 levels each, so Level 25 gives 25 / 21 + 1 = 2; Level 0 is handled above
        // by selecting stage 1.
        int stage = EnemyData.Level / 21 + 1;

        // Stage tabs are children of m_GridParent named "1", "2" and so on; changeStage parses the
        // stage back from the same name.
        GameObject obj = m_GridParent.transform.FindChild(stage.ToString()).gameObject;

        obj.GetComponent<UIToggle>().value = true;

        changeStage(obj);

    }

    void ScrollLevel()
    {
        // Position within the stage: Level 40 gives 40 % 21 = 19, which is past 15, so the list is
        // scrolled to its end.
        int level = EnemyData.Level % 21;
        if (level > 15)
        {
            m_scrollbar.value = 1.0f;
            m_panel.GetComponent<UIScrollView>().Scroll(-10.0f);
        }
        Invoke("SetBarAlpha", 1.0f);
    }

    void SetBarAlpha()
    {
        m_scrollbar.alpha = 1.0f;
        m_panel.GetComponent<UIScrollView>().showScrollBars = UIScrollView.ShowCondition.Always;
    }

    void ShowLoading()
    {
        m_loading.SetActive(true);
    }

    void ShowGame()
    {
        Application.LoadLevel("sence1");
    }

	void GoPt()
	{
		// The panel slides out and returns after 0.2 s, the same delay changeStage waits before
		// rebuilding the grid.
		m_tp.Play (false);
		Invoke("BackPt", 0.2f);
	}

	void BackPt()
	{
		m_tp.Play (true);
	}

    void GoPt2()
    {
        m_tp.Play(false);
        m_tp2.Play(false);
    }

	public void BackPt2()
	{
		m_tp.Play (true);
		m_tp2.Play (true);
	}

    public void changeStage(GameObject obj)
	{
		AudioManager.Instance.PlayEffects (gameObject, "bt");
        GoPt();
        m_stage = int.Parse(obj.name);
        // The delay lets the slide-out tween run before the grid content changes.
        Invoke("InitLevelStage",0.2f);
	}

    void InitLevelStage()
    {
        m_lbstage.text = "STAGE " + m_stage.ToString();
        InitLevel(m_stage);
    }


    void InitProcess()
    {
        m_stage1process.text = UILevelData.GetStageProcess(1).ToString();
        m_stage2process.text = UILevelData.GetStageProcess(2).ToString();
        m_stage3process.text = UILevelData.GetStageProcess(3).ToString();
        m_stage4process.text = UILevelData.GetStageProcess(4).ToString();
        m_stage5process.text = UILevelData.GetStageProcess(5).ToString();
        m_stage6process.text = UILevelData.GetStageProcess(6).ToString();
    }


    void InitLevel(int stage)
    {
        ClearGrid();

        List<DB_Level> list = UILevelData.GetLevelByStage(stage);
        foreach (DB_Level level in list)
        {
            //实例
            GameObject obj = AssetManager.Instantiate(m_prefab,m_parent.transform);
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.SetActive(true);
            // The name is the Id padded to three digits, which StartGame later parses as the
            // level.
            obj.name = string.Format("{0:000}",level.Id);

            //标签文本
            UILabel text = obj.transform.FindChild("Button/Label").GetComponent<UILabel>();
            text.text = level.LevelIndex.ToString();
            //状态标记
            UISprite lb = obj.transform.FindChild("Button/lock").GetComponent<UISprite>();
            UISprite s1 = obj.transform.FindChild("Button/1").GetComponent<UISprite>();
            UISprite s2 = obj.transform.FindChild("Button/2").GetComponent<UISprite>();
            UISprite s3 = obj.transform.FindChild("Button/3").GetComponent<UISprite>();
            //boss标记
            UISprite boss1 = obj.transform.FindChild("Button/boss1").GetComponent<UISprite>();
            UISprite boss2 = obj.transform.FindChild("Button/boss2").GetComponent<UISprite>();


            // -1 means locked and 0 to 3 are the stars earned; any other value leaves the prefab's
            // sprite states as they are.
            int process = UILevelData.GetLevelStar(level.Id);
            if (process == -1)
            {
                // Disabling the collider makes a locked level unclickable.
                obj.GetComponentInChildren<BoxCollider>().enabled = false;

                text.enabled = false;

                lb.alpha = 1;
                s1.alpha = 0;
                s2.alpha = 0;
                s3.alpha = 0;
            }
            else if(process == 0)
            {
                text.enabled = true;

                lb.alpha = 0;
                s1.alpha = 0;
                s2.alpha = 0;
                s3.alpha = 0;
            }
            else if (process == 1)
            {
                text.enabled = true;

                lb.alpha = 0;
                s1.alpha = 1;
                s2.alpha = 0;
                s3.alpha = 0;
            }
            else if (process == 2)
            {
                text.enabled = true;

                lb.alpha = 0;
                s1.alpha = 1;
                s2.alpha = 1;
                s3.alpha = 0;
            }
            else if (process == 3)
            {
                text.enabled = true;

                lb.alpha = 0;
                s1.alpha = 1;
                s2.alpha = 1;
                s3.alpha = 1;
            }

            // Values other than these three flags leave the boss sprites as the prefab has them.
            if (level.BossFlag == (int)BossFlag.Normal) 
            {
                boss1.alpha = 0;
                boss2.alpha = 0;
            }
            else if(level.BossFlag == (int)BossFlag.Boss1)
            {
                boss1.alpha = 1;
                boss2.alpha = 0;
            }
            else if (level.BossFlag == (int)BossFlag.Boss2)
            {
                boss1.alpha = 0;
                boss2.alpha = 1;
            }
        }
        // Destroy in ClearGrid takes effect only at the end of the frame, so the grid is
        // repositioned a moment later, once the old items are gone.
        Invoke("Reposition",0.01f);
    }

    void ClearGrid()
    {
        foreach (Transform child in m_parent.transform)
        {
            // Only active children are destroyed; inactive ones under m_parent stay.
            if (child.gameObject.activeSelf)
            {
                Destroy(child.gameObject);
            }
        }
    }

    void Reposition()
    {
        m_parent.GetComponent<UIGrid>().Reposition();
        // A fixed panel position and clip offset undo any scrolling left over from the previous
        // stage.
        m_panel.transform.localPosition = new Vector3(-12.83f, 0, 0);
        m_panel.clipOffset = new Vector3(0, -70);
        
    }

	public void Closed()
	{
		AudioManager.Instance.PlayEffects (gameObject, "bt");
        // Both tweens play backward; after 1 s, Des brings back the main menu and destroys this
        // window.
        GoPt2();
        Invoke("Des", 1.0f);
	}

    void Des()
    {
        UIMenu.Instance.Show();
        Destroy(gameObject);
    }
}
