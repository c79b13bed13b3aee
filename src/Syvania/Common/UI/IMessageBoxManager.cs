/*
 * Lets a message box view ask its manager to close that box.
 */
namespace Syvania.Common.UI
{
    public interface IMessageBoxManager
    {
        void CloseMessageBox(MessageBoxView messageBox); 
    }
}
