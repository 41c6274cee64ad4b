using UnityEngine;

/// <summary>
/// The star (boss part) counter. Each star taken counts one, or two while the double star option
/// is on, and the count shows for showTime seconds.
/// </summary>
public class CollectParts : MonoBehaviour
{
	public UILabel countLabel;
	public float showTime = 1.5f;

	private void Start()
	{
		NGUITools.SetActive(countLabel.gameObject, false);
	}

	public void ViewCollection()
	{
		Player player = Player.instance;
		player.roundStarCount += player.isDoubleStar ? 2 : 1;
		countLabel.text = "X " + player.roundStarCount;
		NGUITools.SetActive(countLabel.gameObject, true);
		CancelInvoke("_Hide");
		Invoke("_Hide", showTime);
	}

	private void _Hide()
	{
		NGUITools.SetActive(countLabel.gameObject, false);
	}
}
