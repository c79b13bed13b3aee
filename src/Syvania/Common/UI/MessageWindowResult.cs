/*
 * Which button closed a message window: None, Cancel or Ok.
 */
namespace Syvania.Common.UI
{
    public enum MessageWindowResult
    {
        None,
        Cancel,
        Ok
    }
}
