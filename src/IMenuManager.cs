/*
 * Declares menu and window control: opening and closing windows by instance or name, showing or
 * hiding an info message, and a message box that reports the pressed button through a callback.
 */
using Syvania.Common.UI;
using System;

public interface IMenuManager
{
    void CloseMenu(WindowBase menu);

    void CloseTopMenu();

    void OpenMenu(WindowBase instance);

    void ShowInfo(string message);

    void HideInfo();

    void ShowMessageBox(string message, MessageWindowButtons buttons, Action<MessageWindowResult> resultCallback);

    void OpenWindow(string windowName);

    void OpenWindowWith(string windowName, object data);
}
