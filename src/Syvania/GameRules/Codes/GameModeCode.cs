/*
 * Two match modes; Ranked is 0, so it is the default value.
 */
namespace Syvania.GameRules.Codes
{
    public enum GameModeCode
    {
        Ranked,
        Friendly
    }
}
