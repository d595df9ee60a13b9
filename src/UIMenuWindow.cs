/*
 * Runs the main menu window. Each Open method plays the click sound and slides m_pt out, then 0.5
 * s later asks another window's singleton to show and destroys this one. Show slides the menu back
 * in after a 1 s delay.
 */
using UnityEngine;
using SimpleSQL;

public class UIMenuWindow : MonoBehaviour 
{
	public TweenPosition m_pt;
	public TweenPosition m_o1;
	public TweenPosition m_o2;
    void Start() 
    {
        AudioManager.Instance.PlayMusic("menu");
        UIShop.Instance.ShowMyShip();
    }
	
	public void OpenShop()
	{
		AudioManager.Instance.PlayEffects (gameObject, "bt");
		m_pt.Play (false);
		Invoke ("ShowShop", 0.5f);
	}

    public void QuitGame()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_o1.Play(true);
        m_o2.Play(true);
        // Quits at once, without waiting for the tweens started above.
        Application.Quit();
    }

	void ShowShop()
	{
		UIShop.Instance.Show();
		Closed ();
	}

	void ShowOption()
	{
		UIOption.Instance.Show ();
		Closed ();
	}

	public void OpenOption()
	{
		AudioManager.Instance.PlayEffects (gameObject, "bt");
		m_pt.Play (false);
		Invoke ("ShowOption", 0.5f);
	}

    public void OpenLevel()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_pt.Play(false);
        Invoke("ShowLevel", 0.5f);
    }

    void ShowLevel()
    {
        UILevel.Instance.Show();
        Closed();
    }


	void ShowThis()
	{
		m_pt.Play (true);
	}

	public void Show()
	{
		Invoke ("ShowThis", 1.0f);
	}

	public void Closed()
	{
		Destroy (gameObject);
	}


    public void OpendGuideMenu()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_pt.Play(false);
        Invoke("OpenGuide", 0.5f);
    }

    void OpenGuide()
    {
        // The guide leaves for the "guide" scene instead of opening a window.
        Application.LoadLevel("guide");
    }
}
