/*
 * Enables or disables every TweenAlpha in the array together; Start disables them, so the tweens
 * run only after AnimationStart.
 */
using UnityEngine;

public class GlobalRankingGotyaLightAnim : MonoBehaviour
{
	public TweenAlpha[] tweenalpha;

	void Start()
	{
		AnimationStop();
	}
	
	public void AnimationStart()
	{
		for(int i = 0; i < tweenalpha.Length ; i++)
		{
			tweenalpha[i].enabled = true;
		}
	}

	public void AnimationStop()
	{
		for(int i = 0; i < tweenalpha.Length ; i++)
		{
			tweenalpha[i].enabled = false;

			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("/////////// animationStop" );
		}
	}
}
