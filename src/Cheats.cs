/// <summary>
/// Names the cheat switches as enum members, numbered from zero in declaration order.
/// </summary>
public enum Cheats
{
    CHEATING_ENABLED_PREF,
    UNLIMIT_GAMES,
    SUPERMODE_STARTS_FROM_ZERO_POINTS,
    TIME_X_3,
    VICTORY_BONUS_X_10,
    BOT_GOES_FIRST,
    PLAYER_GOES_FIRST,
    MELD_ANYCARDS,
    VIP_STATUS
}
