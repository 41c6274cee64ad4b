using UnityEngine;

/// <summary>
/// The time-attack finish line. It does not scroll by itself: the player moves it each frame
/// through SetScroll while it is shown, and crossing it is taken as the GoalLine item.
/// </summary>
public class ItemGoalLine : Item
{
	public override void Init(int line, int pos, int height)
	{
		base.Init(line, pos, height);
		isSelfMove = false;
	}

	public void SetScroll(float _moveLength)
	{
		Vector3 pos = mTrans.localPosition;
		pos.z -= _moveLength;
		mTrans.localPosition = pos;
	}
}
