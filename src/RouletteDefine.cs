// The global ranking roulette screens import this namespace but use nothing from it.
namespace RouletteDefine
{
}
