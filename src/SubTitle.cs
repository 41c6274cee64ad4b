/*
 * Animates the two subtitle sprites as one timed coroutine: A slides in with the first light
 * effect and swaps its sprite, then B does the same with the second. isEndTitleAnimation becomes
 * true about 2.7 s after StartSubAnimation (0.3 + 0.3 + 0.6 + 0.5 + 1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 타이틀화면에서의 애니메이션을 담당하는 컴포넌트
/// </summary>
public class SubTitle : MonoBehaviour
{
	public UISprite subTitleA;
	public UISprite subTitleB;

    public ParticleSystem[] lightPS;

	public bool isEndTitleAnimation;

	public void StartSubAnimation()
	{
		isEndTitleAnimation = false;
		StartCoroutine(subAnimaionRoutin());
	}

	IEnumerator subAnimaionRoutin(){

		yield return new WaitForSeconds(0.3f);
		TweenPosition.Begin(subTitleA.gameObject, 0.25f, new Vector3(-184f, 80f, 0f));
        // lightPS needs at least two entries, for indices 0 and 1.
        lightPS[0].Play();
		yield return new WaitForSeconds(0.3f);

		subTitleA.spriteName = "Title_season3_02";
		
		yield return new WaitForSeconds(0.6f);
		TweenPosition.Begin(subTitleB.gameObject, 0.5f, new Vector3(45f, -51f, 0f));
        lightPS[1].Play();
		yield return new WaitForSeconds(0.5f);

		subTitleB.spriteName = "Title_season3_04";

		yield return new WaitForSeconds (1f);

		isEndTitleAnimation = true;
		
	}
}
