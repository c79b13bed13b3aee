/// <summary>
/// Seat identifiers stored as bytes: None is 0, and R0, R1, B0, B1 are 1 to 4.
/// </summary>
public enum SeatId : byte
{
    None=0,
    R0 = 1,
    R1,
    B0,
    B1

}
