using UnityEngine;

/// <summary>
/// The camera view button. It keeps the current view and its icon; a press asks the player to go
/// to the next view.
/// </summary>
public class ChangeCamera : MonoBehaviour
{
	public enum eType
	{
		A = 0,
		B,
		C,
		Boss,
	}

	public eType type = eType.A;
	public UISprite sprite;

	private void OnClick()
	{
		Player.instance.gameObject.SendMessage("OnPressCamera");
	}
}
