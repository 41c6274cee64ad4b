// LobbyWebViewButton imports this namespace but uses nothing from it.
namespace WRUpdateHttp
{
}
