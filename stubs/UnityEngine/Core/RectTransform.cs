// Stand-in for the game engine (UnityEngine): RectTransform.
namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
    }
}
