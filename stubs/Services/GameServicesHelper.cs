// Stand-in for the game's Google Play Games service wrapper (GameServicesHelper): never signed in; the
// achievements asked to unlock are recorded in unlockedAchievements.
using System.Collections.Generic;

public static class GameServicesHelper
{
    public static List<string> unlockedAchievements = new List<string>();

    public static void UnlockAchievements(string achievementId)
    {
        if (!unlockedAchievements.Contains(achievementId)) unlockedAchievements.Add(achievementId);
    }

    public static bool isAuthenticated() { return false; }

    public static void showAchievements() { }

    public static void SignIn(bool flag) { }
}
