// Stand-in for the game engine (UnityEngine): the object model's base class.
namespace UnityEngine
{
    public partial class Object
    {
    }
}
