/// <summary>
/// This adds nothing to SocialPlatform_Editor.
/// </summary>
public class SocialPlatform_Editor_Custom : SocialPlatform_Editor
{
    
}
