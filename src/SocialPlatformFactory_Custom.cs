public class SocialPlatformFactory_Custom : SocialPlatformFactory
{
    /// <summary>
    /// Every social call built by this factory goes through the editor social platform.
    /// </summary>
    public override SocialPlatform CreatePlatform()
    {
        return new SocialPlatform_Editor_Custom();
    }
}
