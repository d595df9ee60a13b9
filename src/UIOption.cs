/*
 * Lazy singleton that creates the options window under "UI Root/Camera/UI" on the first Show.
 */
using UnityEngine;

public class UIOption 
{
	public UIOptionWindow ui;
	
	private static UIOption m_UIOption = null;
	public static UIOption Instance
	{
		get
		{
			if(m_UIOption == null)
			{
                m_UIOption = new UIOption();
			}
			return m_UIOption;
		}
	}
	
	public void Show()
	{
		// Unity reports a destroyed window as null, so a Show after closing builds a new one.
		if (ui == null) 
		{
			GameObject obj = GameObject.Find ("UI Root/Camera/UI");
			ui = (AssetManager.Instantiate ("Prefab/UI/UIOptionWindow", obj)).GetComponent<UIOptionWindow> ();
		}
	}
	
	public void Hide()
	{
		if (ui) 
		{
			ui.Closed();
		}
	}
}
