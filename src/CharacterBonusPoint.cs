using UnityEngine;

/// <summary>
/// On the race result: the bonus points the driver added.
/// </summary>
public class CharacterBonusPoint : MonoBehaviour
{
	public UILabel valueLabel;

	public void SetLabelValue(int value)
	{
		valueLabel.text = "+" + value.ToString();
	}
}
