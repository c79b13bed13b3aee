/*
 * Byte-sized message direction: None is 0, then In and Out.
 */
namespace Syvania.Common.Models
{
    public enum MessageDirectionCode : byte
    {
        None,
        In,
        Out
    }
}
