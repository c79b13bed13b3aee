namespace VelviRix.Client
{
    /// <summary>
    /// Replies to sent operations go to OnOperationResponse; anything the server sends unasked goes
    /// to OnEvent, and connection state goes to OnStatusChanged.
    /// </summary>
    public interface IGreenPeerListener
    {
        /// <summary>
        /// Debug output of low level events like timeout and connection loss (which are not Disconnect).
        /// </summary>
        /// <param name="level">Level representing severity.</param>
        /// <param name="message">Debug message.</param>
        void DebugReturn(DebugLevel level, string message);

        /// <summary>
        /// This method is invoked to return the result of a completed operation to the peer.
        /// </summary>
        /// <param name="operationResponse">An operation response containing the result from the operation just executed.</param>
        void OnOperationResponse(OperationResponse operationResponse);

        /// <summary>
        /// Is invoked whenever the state of a peer’s connection changes.
        /// </summary>
        /// <param name="statusCode">The new state of the peer’s connection.</param>
        void OnStatusChanged(StatusCode statusCode);

        /// <summary>
        /// Is invoked for events that are not responses to an executed operation.
        /// </summary>
        /// <param name="eventData">Event-related data.</param>
        void OnEvent(EventData eventData);

    }
}
