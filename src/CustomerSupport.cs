// NetQuery.CancelWithDrawal imports this namespace but uses nothing from it.
namespace CustomerSupport
{
}
