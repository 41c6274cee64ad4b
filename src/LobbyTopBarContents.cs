using UnityEngine;

/// <summary>
/// 
/// LobbyTopBarContents <MonoBehaviour>
/// Comment: 
/// 
/// Containers
/// 	- 
/// Parents
/// 	- TopBarContents <GameObject>
/// </summary>
public class LobbyTopBarContents : MonoBehaviour
{
	/// <summary>
	/// Latest instance to run Awake; it is not cleared when that instance is destroyed.
	/// </summary>
	protected static LobbyTopBarContents ms_Instance = null;
	public static LobbyTopBarContents instance {
		get { return ms_Instance; }
	}

	public TireBoard m_TireBoard;
	public MoneyInfo m_MoneyInfo;
	public UILabel m_PageLabel;

	public TireBoard tireBoard {
		get { return m_TireBoard; }
	}

	public MoneyInfo moneyInfo {
		get { return m_MoneyInfo; }
	}

	/// <summary>
	/// Write-only; sets the page title label.
	/// </summary>
	public string pageName
	{
		set { m_PageLabel.text = value; }
	}

	void Awake()
	{
		ms_Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
