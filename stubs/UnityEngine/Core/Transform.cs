// Stand-in for the game engine (UnityEngine): Transform.
namespace UnityEngine
{
    public partial class Transform : Component
    {
    }
}
