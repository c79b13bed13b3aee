/*
 * Two choices: VipAll is 0 and the default, VipOnly is 1.
 */
namespace Syvania.GameRules.Codes
{
    public enum VipFilterOption
    {
        VipAll,
        VipOnly
    }
}
