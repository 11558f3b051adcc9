// Stand-in for the game engine (UnityEngine): the immediate-mode GUI's drawing calls (state held, nothing drawn).
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
