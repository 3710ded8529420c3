// Stand-in for the game engine's UnityEngine.Profiling namespace, which the game imports and does
// not use.
namespace UnityEngine.Profiling
{
}
