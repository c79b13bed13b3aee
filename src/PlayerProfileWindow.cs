/*
 * Shows the local player's own profile in three tabs. Show creates a fresh PlayerProfilePresenter
 * each time and Hide closes and drops it, so the presenter exists only while the window is shown.
 * Profile data arrives through Refresh, which stores it and redraws the selected tab. Avatar and
 * like clicks go to the presenter, while play-now, VIP and choose-avatar open other windows by
 * name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Syvania.Common.Models;
using Syvania.Common.Services;
using Syvania.Common.Presenters;
using Syvania.Common.UI;

public partial class PlayerProfileWindow : WindowBase, IPlayerProfileWindow
{
    [SerializeField]
    Button makeGiftButton;

    public RadioToggleGroup tabsToggles;
    public BaseTab[] Tabs;

    private int currentTabId;
    private PlayerProfile playerProfile;
    private IPlayerProfilePresenter presenter;

    private bool waitingProfile;
    private bool myProfile;

    public override void Show()
    {
        // The presenter is created before base.Show, so it already exists during showing.
        presenter = new PlayerProfilePresenter(this);
        base.Show();
    }

    public override void Hide()
    {
        if (presenter != null)
        {
            presenter.Close();
        }

        // After Hide, AvatarClicked and LikeClicked have no presenter until the next Show.
        presenter = null;

        base.Hide();
    }

    public void Refresh(PlayerProfile playerProfile)
    {
        this.playerProfile = playerProfile;
        ShowTab(currentTabId);
    }

    #region UI Actions

    public void AvatarClicked()
    {
        presenter.AvatarClicked();
    }

    public void LikeClicked()
    {
        presenter.LikeClicked();
    }

    public void OpenChooseAvatarWindow()
    {
        MenuManager.OpenWindow("ChooseAvatarOnlineWindow");
    }

    private void ProfileService_ProfileOperationFailed()
    {
        Debug.LogError(this.GetType().Name + " ProfileOperationFailed");
    }

    protected override void OnSetup()
    {
        base.OnSetup();

        // Toggle ids 0, 1 and 2 are used directly as Tabs indexes in ShowTab.
        tabsToggles.SetupToggles(new List<int> { 0, 1, 2 });

        foreach(var tab in Tabs)
        {
            tab.Setup(this);
        }

        tabsToggles.OnChanged += TabsToggles_OnChanged;

        // Clearing the listeners added from script first keeps a single MakeGiftBtnClicked binding
        // even if OnSetup runs again.
        makeGiftButton.onClick.RemoveAllListeners();
        makeGiftButton.onClick.AddListener(MakeGiftBtnClicked);
     }

    void TabsToggles_OnChanged(int tabId)
    {
        currentTabId = tabId;
        ShowTab(currentTabId);
    }

    #endregion

    void ShowTab(int tabId)
    {
        foreach (var tab in Tabs)
        {
            tab.Hide();
        }

        // All tabs are already hidden. Without a profile they stay hidden, and the next Refresh
        // shows Tabs[currentTabId].
        if (playerProfile == null)
        {
            return;
        }

        Tabs[tabId].Show(playerProfile);
    }

    public void PlayNowClicked()
    {
        MenuManager.OpenWindow("PlayNowWindow");
    }

    public void GetVipClicked()
    {
        MenuManager.OpenWindow("VipSubscriptionWindow");
    }

    public void HideContent()
    {
        foreach (var tab in Tabs)
        {
            tab.Hide();
        }
    }
}
