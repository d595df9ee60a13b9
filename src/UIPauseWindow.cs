/*
 * Pause window that holds Time.timeScale at 0 while it is shown.
 */
using UnityEngine;

public class UIPauseWindow : MonoBehaviour 
{
	public TweenPosition m_pt; 
	
	void Start ()
	{
		
	}
	
	public void Show()
	{
        Time.timeScale = 0;
	}
	
	public void ContinueGame()
	{
        // Invoke runs on scaled time, so timeScale goes back to 1 first; at 0 the delayed call
        // would never fire.
        Time.timeScale = 1;
		m_pt.Play(false);
		Invoke("Closed",2.0f);
	}
	
	public void QuitGame()
	{
        Time.timeScale = 1;
		m_pt.Play(false);
		Invoke("Quit",2.0f);
	}
	
	private void Quit()
	{
        Application.LoadLevel("Sence_Menu");
	}
	
	public void Closed()
	{
		Destroy (gameObject);
	}
}
