/*
 * Declares the requests a match accepts: match start and exit, taking from the pile or stock,
 * melding new or existing runs, discarding, and a yes/no decision. Most requests carry the
 * sender's id, and cards are passed as int lists.
 */
using System.Collections.Generic;

public interface IGame
{
    void TakePileRequest(int senderId);

    void TakeStockRequest(int senderId);

    void MatchInitRequest();

    void MeldNewRequest(int senderId, List<int> cards);

    void MeldNewFromPileRequest(int senderId, List<int> cards);

    void MeldExistingRequest(int senderId, List<int> cards, int runId);

    void MeldExistingFromPileRequest(int senderId, List<int> selectedCards, int runId);

    void DiscardRequest(int senderId, int cardId);

    void Decision0Request(int senderId, bool throwCard);

    void ExitRequest();
}
