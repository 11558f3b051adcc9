// Stand-in for the game engine (UnityEngine): Component.
namespace UnityEngine
{
    public partial class Component : Object
    {
    }
}
