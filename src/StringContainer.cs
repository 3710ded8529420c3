// The game's string namespace: imported by several screens, it holds nothing they use.
namespace StringContainer
{
}
