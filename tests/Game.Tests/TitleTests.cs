using UnityEngine;
using Xunit;

[Collection("engine")]
public class TitleTests : EngineTest
{
	[Fact]
	public void TitleAnimationMovesTheLogoThenRunsTheSubtitleToItsEnd()
	{
		GameObject go = EngineHost.Spawn("TitleAnim", typeof(Animation), typeof(TitleAnimSequence));
		TitleAnimSequence anim = go.GetComponent<TitleAnimSequence>();
		anim.subTitle.lightPS = new[] { go.AddComponent<ParticleSystem>(), go.AddComponent<ParticleSystem>() };

		anim.Play();

		Assert.True(EngineHost.RunUntil(anim.isEndTitleAnimation, 6f));
		Assert.Equal(new Vector3(-186f, 174f, 0f), go.transform.localPosition);
		Assert.Equal("Title_season3_04", anim.subTitle.subTitleB.spriteName);
		Assert.Equal(new Vector3(45f, -51f, 0f), anim.subTitle.subTitleB.transform.localPosition);
		Assert.True(anim.subBgmSound.isPlaying || anim.subBgmSound.clip == null);
		Assert.Empty(EngineHost.Errors);
	}
}
