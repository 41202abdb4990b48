// Stand-in for Prime31's PlayGameServices (Google Play Games plugin): never signed in; sign-in and the
// achievements screen do nothing.
namespace Prime31
{
    public static class PlayGameServices
    {
        public static bool isSignedIn() { return false; }

        public static void authenticate() { }

        public static void showAchievements() { }
    }
}
