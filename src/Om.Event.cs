// The OS platform classes import this namespace but use nothing from it.
namespace Om.Event
{
}
