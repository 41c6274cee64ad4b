// Stand-in for the engine's UnityEngine.SocialPlatforms namespace. Generic_HTTP_Recv.LobbyAndService.cs
// imports it and uses none of its types; one empty interface keeps the import valid.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
	}
}
