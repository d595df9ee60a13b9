/*
 * Lazy singleton that creates the pause window on the first Show and calls its Show every time,
 * which freezes game time.
 */
using UnityEngine;

public class UIPause
{
	public UIPauseWindow ui;
	
	private static UIPause m_UIPause = null;
	public static UIPause Instance
	{
		get
		{
			if(m_UIPause == null)
			{
				m_UIPause = new UIPause();
			}
			return m_UIPause;
		}
	}
	
	public void Show()
	{
		if(ui == null)
		{
			GameObject obj = GameObject.Find("UI Root/Camera/UI");
			ui = (AssetManager.Instantiate("Prefab/UI/UIPauseWindow",obj)).GetComponent<UIPauseWindow>();
		}
		ui.Show();
	}
	
	public void Hide()
	{
        if (ui)
		{
			ui.Closed();
		}
	}
}
