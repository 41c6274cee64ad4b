/*
 * Plays the title music and legacy animation. Shortly before the TitleAnim clip ends, it shrinks
 * and moves the title, starts the subtitle animation and, 0.3 s later, the second music track;
 * isEndTitleAnimation passes the subtitle's end flag on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 타이틀의 본 애니메이션에 관련된 class
/// </summary>
public class TitleAnimSequence : MonoBehaviour
{
	public AudioSource bgmSound;
	public AudioSource subBgmSound;
	
	bool isAni;
	float AniTime;
	public float aniTime;

	public SubTitle subTitle;

	public void Play()
	{
		bgmSound.Play();
		animation.Play();		
		isAni = true;
	}

	public bool isEndTitleAnimation()
	{
		return subTitle.isEndTitleAnimation;
	}

	// Update is called once per frame
	void Update()
	{
		if (!isAni)
		{
			return;
		}

		AniTime += Time.deltaTime;
		// With a 3 s clip the tween starts once AniTime reaches 2.8 s; resetting isAni makes it
		// fire once per Play.
		if (AniTime >= animation.GetClip("TitleAnim").length - 0.2f)
		{
			isAni = false;
			AniTime = 0.0f;

			StartCoroutine(Animation_Position());
		}
	}

	IEnumerator Animation_Position()
	{
		TweenPosition.Begin(gameObject, 0.2f, new Vector3(-186f, 174f, 0f));
		TweenScale.Begin(gameObject, 0.2f, new Vector3(0.5f, 0.5f, 1f));

		yield return new WaitForSeconds(0.2f);
		subTitle.StartSubAnimation();
		
		yield return new WaitForSeconds(0.3f);
		subBgmSound.Play(); 
    }
}
