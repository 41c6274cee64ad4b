/// <summary>
/// Stands in for the social sign-in SDK, through SocialPlatform_Editor.
/// This adds nothing to SocialPlatform_Editor.
/// </summary>
public class SocialPlatform_Editor_Custom : SocialPlatform_Editor
{
    
}
