using UnityEngine;

/// <summary>
/// 
/// LobbyTabButton <MonoBehaviour>
/// Comment: 
/// 
/// Containers
/// 	- 
/// Parents
/// 	- LobbyTabButtonContents <GameObject>
/// </summary>
public class LobbyTabButton : MonoBehaviour
{
	public UISprite			m_MainImage;
	public GameObject		m_NewMarkObject;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetMainImageName(string imageName)
	{
		m_MainImage.spriteName = imageName;
	}

	/// <summary>
	/// The new mark is optional; buttons without one ignore the call.
	/// </summary>
	public void SetVisibleNewMark(bool visible)
	{
		if( m_NewMarkObject == null )
		{
			return;
		}

		NNUtil.SetActive( m_NewMarkObject, visible );
	}

	/// <summary>
	/// Hidden from the start so a mark shows only when an update turns it on.
	/// </summary>
	void Awake()
	{
		SetVisibleNewMark(false);
	}
}
