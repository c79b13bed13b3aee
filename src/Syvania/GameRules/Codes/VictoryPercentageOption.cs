/*
 * Four victory percentage choices numbered 0 to 3; VictoryAll is the default.
 */
namespace Syvania.GameRules.Codes
{
    public enum VictoryPercentageOption
    {
        VictoryAll,
        Victory40,
        Victory50,
        Victory60
    }
}
