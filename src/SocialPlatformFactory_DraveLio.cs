/// <summary>
/// Factory picked for the DraveLio_Original setting. It builds a SocialPlatform_DraveLio and a
/// SocialPlatformPluginReciver_DraveLio receiver, which is made as a named game object through
/// MakeInstance.
/// </summary>
public class SocialPlatformFactory_DraveLio : SocialPlatformFactory
{
	#region public
	public override SocialPlatform CreatePlatform()
	{
		SocialPlatform platform = null;

		platform = new SocialPlatform_DraveLio();

		return platform;
	}
	
	public override SocialPlatformPluginReciver CreatePluginReciver()
	{
		SocialPlatformPluginReciver reciver = null;
		
		reciver = SocialPlatformPluginReciver.MakeInstance<SocialPlatformPluginReciver_DraveLio>();

		return reciver;
	}
	#endregion
}
