/*
 * Mission access tier: None is 0, Free is 1 and VIP is 2.
 */
namespace Syvania.Common.Models
{
    public enum MissionVipOnly
    {
        None = 0,
        Free,
        VIP
    }
}
