/*
 * Button sets a message window can show, from None to Ok.
 */
namespace Syvania.Common.UI
{
    public enum MessageWindowButtons
    {
        None,
        Cancel,
        OkCancel,
        Ok
    }
}
