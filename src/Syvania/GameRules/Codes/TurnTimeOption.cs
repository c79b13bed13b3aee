/*
 * Three turn time choices numbered 0 to 2; T45 is the default.
 */
namespace Syvania.GameRules.Codes
{
    public enum TurnTimeOption
    {
        T45,
        T30,
        T15
    }
}
