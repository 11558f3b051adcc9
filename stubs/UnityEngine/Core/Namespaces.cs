// Stand-in for the game engine (UnityEngine): namespaces that the game only imports.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
