// UIRandomDriver imports this namespace but uses nothing from it.
namespace NetUnit
{
}
