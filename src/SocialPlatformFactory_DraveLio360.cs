/// <summary>
/// The 360 open platform goes through the same DraveLio plugin and receiver, whose friend data are
/// already the DraveLio360 kind.
/// </summary>
public class SocialPlatformFactory_DraveLio360 : SocialPlatformFactory_DraveLio
{
}
