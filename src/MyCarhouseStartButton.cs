using UnityEngine;


public class MyCarhouseStartButton : MonoBehaviour 
{
	public UISprite m_VersusColorBG;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// The versus background is shown only in versus play mode.
	/// </summary>
	public void UpdateUI(bool isVersusPlayMode)
    {
        if (isVersusPlayMode == true)
        {
			NGUITools.SetActive(m_VersusColorBG.gameObject,true);
        }
        else
        {
			NGUITools.SetActive(m_VersusColorBG.gameObject,false);
        }
    }
}
