namespace Syvania.GameRules
{
    /// <summary>
    /// Four standard suits after None, plus Joker as suit value 5.
    /// </summary>
    public enum CardSuit
    {
        None,
        Hearts,
        Diamonds,
        Clubs,
        Spades,
        Joker
    }
}
