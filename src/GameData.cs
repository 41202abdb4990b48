/*
 * The outcome of the last level, left by GameManager for the GameOver screen.
 */
public static class GameData
{
    public static bool levelWon;
    public static string reasonToLose;
}
