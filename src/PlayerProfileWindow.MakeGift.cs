using Syvania.Common.Backend;
using Syvania.Common.Presenters;
using Syvania.Common.UI;

public partial class PlayerProfileWindow
{
    public MakeGiftWindow MakeGiftWindow;

    /// <summary>
    /// On the own profile a gift is bought for oneself.
    /// </summary>
    void MakeGiftBtnClicked()
    {
        MakeGiftWindow.Open(new MakeGiftPresenter(MakeGiftWindow, BackendAPI.UserId));
    }
}
