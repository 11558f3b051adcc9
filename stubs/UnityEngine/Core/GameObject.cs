// Stand-in for the game engine (UnityEngine): GameObject.
namespace UnityEngine
{
    public partial class GameObject : Object
    {
    }
}
