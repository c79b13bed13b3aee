namespace Syvania.GameRules
{
    /// <summary>
    /// Interface for the entity that can send player actions.
    /// </summary>

    public interface IGameClient
    {
        void OnPileClick();

        void OnStockClick();

        void MeldExistingRun(int runId);

        void MeldNewRun();

        /// <summary>
        /// throwCard reappears in Decision0Response_Dispatch and
        /// IPlayerController.Decision0Response.
        /// </summary>
        void Decision0(bool throwCard);
    }
}
