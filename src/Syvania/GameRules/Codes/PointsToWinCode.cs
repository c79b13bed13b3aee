/*
 * Four points-to-win choices numbered 0 to 3; hand is the default.
 */
namespace Syvania.GameRules.Codes
{
    public enum PointsToWinCode
    {
        hand,
        p1005,
        p1505,
        p2005
    }
}
