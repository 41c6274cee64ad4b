/// <summary>
/// Platform variant whose StartUp gets an Android DraveLio plugin sender from its
/// _CreatePluginSender override.
/// </summary>
public class SocialPlatform_DraveLio : SocialPlatform
{
	#region protected
	protected override ISocialPlatformPluginSender _CreatePluginSender()
	{
		ISocialPlatformPluginSender sender = null;
		sender = new SocialPlatformPluginSender_DraveLio_Android();

		
		return sender;
	}
	#endregion
}
