/*
 * Six game variants, numbered 0 to 5 in declaration order.
 */
namespace Syvania.GameRules.Codes
{
    public enum GameTypeCode
    {
        Italian,
        Royal,
        Closed,
        Stbl,
        Open,
        Syvania
    }
}
