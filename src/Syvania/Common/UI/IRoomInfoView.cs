/*
 * Room info view contract that reacts to a click on a Seat.
 */
using Syvania.GameRules;

namespace Syvania.Common.UI
{
    public interface IRoomInfoView
    {
        void SeatClick(Seat seat);
    }
}
