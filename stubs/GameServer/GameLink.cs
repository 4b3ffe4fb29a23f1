// Stand-in for the game's server: while the server compiles the game's protocol files in (GameBuilds
// false), this gives ServerNetEvent.cs the namespace it imports; nothing of it is used.
namespace UnityEngine
{
}
