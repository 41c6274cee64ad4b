public class SocialPlatformFactory_Editor : SocialPlatformFactory
{
	/// <summary>
	/// The editor platform answers by itself, so this factory makes no plugin receiver.
	/// </summary>
	public override SocialPlatform CreatePlatform()
	{
		return new SocialPlatform_Editor();
	}
}
