// The global ranking screens import this namespace but use nothing from it.
namespace Message
{
}
