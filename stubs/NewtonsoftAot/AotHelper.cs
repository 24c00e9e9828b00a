// Stand-in for the AotHelper of Unity's build of Json.NET (Newtonsoft.Json.Utilities), written for this
// project from the game's calls. On AOT platforms these calls keep generic collection types from being
// stripped; a JIT runtime needs nothing, so they do nothing.
namespace Newtonsoft.Json.Utilities
{
    public static class AotHelper
    {
        public static void EnsureList<T>()
        {
        }

        public static void EnsureDictionary<TKey, TValue>()
        {
        }
    }
}
