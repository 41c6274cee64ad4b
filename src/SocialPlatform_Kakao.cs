/// <summary>
/// Sends plugin calls through the Android sender, SocialPlatformPluginSender_Android.
/// </summary>
public class SocialPlatform_Kakao : SocialPlatform
{
	#region protected
	protected override ISocialPlatformPluginSender _CreatePluginSender()
	{
		return new SocialPlatformPluginSender_Android();
	}
	#endregion
}
