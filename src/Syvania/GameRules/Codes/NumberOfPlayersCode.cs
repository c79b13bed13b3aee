/*
 * Player count choice; Two is 0 and Four is 1, not the counts themselves.
 */
namespace Syvania.GameRules.Codes
{
    public enum NumberOfPlayersCode
    {
        Two,
        Four
    }
}
