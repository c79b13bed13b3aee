/*
 * Difficulty choice with two values; Easy is 0 and so the default.
 */
namespace Syvania.GameRules.Codes
{
    public enum DifficultyCode
    {
        Easy,
        Normal
    }
}
