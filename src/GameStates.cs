/*
 * The screen the game is on or is about to open, kept in RALVENIXGameConstants.gameState.
 */
public enum GameStates
{
    GAME_STATE_NONE,
    INTRO,
    CHAPTER_SELECT,
    LEVEL_SELECT,
    GARAGE,
    STORE,
    GAME_PLAY
}
