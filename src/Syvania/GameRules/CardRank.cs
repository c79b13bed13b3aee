/*
 * Card ranks with None as 0, so Ace is 1 through King as 13.
 */
namespace Syvania.GameRules
{
    public enum CardRank
    {
        None,
        Ace,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King
    }
}
