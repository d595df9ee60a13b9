/*
 * Runs the options window, backed by PlayerPrefs. Start reads quality, sensitivity, music and
 * sound into the widgets, and the handlers write changes back. Closed saves the slider, slides the
 * window out and returns to the main menu after 1 s.
 */
using UnityEngine;

public class UIOptionWindow : MonoBehaviour 
{
	public TweenPosition m_pt;
	private int m_QualityLevel = 1;
	private int m_Sensitivity = 1;
	
	public UILabel m_Level;
	public UISlider m_slider;
	
	void Start () 
	{
		m_QualityLevel = PlayerPrefs.GetInt("QualityLevel");
		// A stored 0, which is also what GetInt returns for a missing key, is shown as 1 ("Fast").
		if(m_QualityLevel == 0)
		{
			m_QualityLevel ++;
		}
		ShowQuality();

        InitSensitivity();
		ShowMusicBg();
		ShowSoundBg();
	}

    void InitSensitivity()
    {
        m_slider.value = PlayerPrefs.GetFloat("Sensitivity");
    }

    public void ChangeSensitivity()
    {
        float value = m_slider.value;
        PlayerPrefs.SetFloat("Sensitivity",value);
    }


    public void CheckSensitivity()
    {
        // Keeps sensitivity from dropping below 0.1.
        if (m_slider.value <= 0.1f)
        {
            m_slider.value = 0.1f;
        }
    }

	public void AddSlider()
	{
		m_slider.value += 0.1f;
	}
	
	public void CutSlider()
	{
		m_slider.value -= 0.1f;
	}
	
	public UIToggle m_sound;
	private void ShowSoundBg()
	{
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			m_sound.value = false;
		}
		else
		{
			m_sound.value = true;
		}
	}
	
	public UIToggle m_music;
	private void ShowMusicBg()
	{
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			m_music.value = false;
		}
		else
		{
			m_music.value = true;
		}
	}
	
	public void ChangeSound()
	{
		// Sound and Music are stored as 0 for off and 1 for on; AudioManager.InitVolume is called
		// after each change so it takes effect.
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			PlayerPrefs.SetInt("Sound", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 0);
		}
		AudioManager.InitVolume();
	}
	
	public void ChangeMusic()
	{
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			PlayerPrefs.SetInt("Music", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Music", 0);
		}
		AudioManager.InitVolume();
	}
	
	private void InitQuality()
	{
		PlayerPrefs.SetInt("QualityLevel",5);
	}
	
	public void ChangeQuality()
	{
		// Steps through 1, 3 and 5; from 5 the value reaches 7, which passes 6, so it wraps back
		// to 1.
		m_QualityLevel += 2;
		if(m_QualityLevel > 6)
		{
			m_QualityLevel = 1;
		}
		PlayerPrefs.SetInt("QualityLevel",m_QualityLevel);
		QualitySettings.SetQualityLevel(m_QualityLevel);
		ShowQuality();
	}
	
	private void ShowQuality()
	{
		switch(m_QualityLevel)
		{
		case 0: m_Level.text = "Fastest";break;
		case 1: m_Level.text = "Fast";break;
		case 2: m_Level.text = "Simple";break;
		case 3: m_Level.text = "Good";break;
		case 4: m_Level.text = "Beautiful";break;
		case 5: m_Level.text = "Fantastic";break;
		}
	}
	
	
	public void Closed()
	{
		AudioManager.Instance.PlayEffects (gameObject, "bt");
        // The sensitivity is written to PlayerPrefs here, on close.
        ChangeSensitivity();
		m_pt.Play (false);
		Invoke ("Des",1.0f);
	}
	
	private void Des()
	{
		UIMenu.Instance.Show();
		Destroy(gameObject);
	}
}
