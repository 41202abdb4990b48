/*
 * The chapter being played, kept in RALVENIXGameConstants.gameModePF. Chapter 1 is set as TRAINING
 * and read under the names NORMAL, CITY_TESTING, CITY_DRIVING and MISSIONS as well, so those are
 * the same value. CHALLENGE is chapter 2 (missions) and SPECIAL_OPS chapter 3.
 */
public enum GameModePF
{
    GAME_MODE_NONE,
    TRAINING,
    NORMAL = TRAINING,
    CITY_TESTING = TRAINING,
    CITY_DRIVING = TRAINING,
    MISSIONS = TRAINING,
    CHALLENGE,
    SPECIAL_OPS
}
