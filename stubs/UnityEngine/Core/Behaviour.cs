// Stand-in for the game engine (UnityEngine): Behaviour.
namespace UnityEngine
{
    public partial class Behaviour : Component
    {
    }
}
