/// <summary>
/// Supplies this factory's platform object and a base SocialPlatformPluginReciver made through
/// MakeInstance, with no subclass.
/// </summary>
public class SocialPlatformFactory_Kakao : SocialPlatformFactory
{
	#region public
	public override SocialPlatform CreatePlatform()
	{
		return new SocialPlatform_Kakao();
	}
	
	public override SocialPlatformPluginReciver CreatePluginReciver()
	{
		return SocialPlatformPluginReciver.MakeInstance<SocialPlatformPluginReciver>();
	}
	#endregion
}
