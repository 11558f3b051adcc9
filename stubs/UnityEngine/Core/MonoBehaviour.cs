// Stand-in for the game engine (UnityEngine): MonoBehaviour.
namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
    }
}
