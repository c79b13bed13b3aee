/*
 * Carries only a SeatId, which keeps its default value until it is set.
 */
namespace Syvania.GameRules
{
	public class Seat
	{
		public SeatId Id;
	}
}
