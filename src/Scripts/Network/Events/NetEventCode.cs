/*
 * Assigns a fixed byte code to each kind of event and request, with codes 0 to 36 running without
 * gaps and one separate code at 199.
 */
namespace Scripts.Network.Events
{
    /// <summary>
    /// Backed by byte, so every code must stay within 0 to 255; the explicit numbers keep each
    /// name's value fixed even if members are reordered, while editing a number changes what that
    /// name maps to.
    /// </summary>
    public enum NetEventCode : byte
    {
        SetupMatchEvent = 0,

        ActivateFirstEvent = 1,
        ActivateEvent = 2,

        // Meld
        CreateRunEvent = 3,
        CancelRunEvent = 4,
        UpdateRunEvent = 5,
        CreateRunFromPileEvent = 6,
        UpdateRunFromPileEvent = 7,

        SetupRoundEvent = 8,
        DrawDealerEvent = 9,
        Decision0Response = 10,

        // Game
        Take0FromStockEvent = 11,
        TakeFromStockEvent = 12,
        TakeFromPileEvent = 13,
        DiscardEvent = 14,
        TakePotEvent = 15,
        MovePotToStockEvent = 16,
        UpdateScoreEvent = 17,
        SendMessageToPlayerEvent = 18,
        RoundResultsEvent = 19,
        MatchEndEvent = 20,
        LoadLevelEvent = 21,
        PlayerDisconnectResultEvent = 22,
        ShowChatMessageEvent = 23,
        MakeGiftEvent = 24,
        ShowEmoticonEvent = 25,
        GameFullInfoEvent = 26,

        // Game requests
        TakePileRequest = 27,
        Decision0Request = 28,
        DiscardRequest = 29,
        TakeStockRequest = 30,
        MeldNewRequest = 31,
        MeldExistingRequest = 32,
        MeldNewFromPileRequest = 33,
        MeldExistingFromPileRequest = 34,
        MatchEndForPlayerDisconnect = 35,
        MatchInitRequest = 36,

        /// <summary>
        /// Sits well apart from the consecutive 0 to 36 block, so codes appended after 36 cannot
        /// collide with it until 199 is reached.
        /// </summary>
        Invisible = 199
    }
}
