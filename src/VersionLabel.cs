/*
 * At Start, writes the platform app version, prefixed with "Ver. ", into this object's UILabel, if
 * there is one.
 */
using UnityEngine;

/// <summary>
/// 버전 정보를 표기하는 Label
/// </summary>
public class VersionLabel
	:
	MonoBehaviour
{
	private UILabel mLabel;
	
	private void Awake()
	{
		mLabel = GetComponent<UILabel>();
	}
	
	private void Start()
	{
		if( mLabel != null )
		{
			mLabel.text = "Ver. " + OSPlatform.instance.GetAppVersion();
		}
	}
	
	private void Update()
	{
	}
}
