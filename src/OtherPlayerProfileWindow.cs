/*
 * Shows another player's profile in three tabs, driven by an IPlayerProfilePresenter. OpenWith
 * takes a user id string, clears the old profile and tab content, creates an
 * OtherPlayerProfilePresenter, and then opens the window. OnOpen starts that presenter and binds
 * the buttons. Refresh is the entry point for profile data: it stores the profile and redraws the
 * selected tab. Friendship, blacklist and send-message clicks are raised as events, while gifts
 * and likes go to a child window, the presenter or the backend. OnClose closes and drops the
 * presenter, so every later open must go through OpenWith again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Syvania.Common.Models;
using Syvania.Common.Services;
using Syvania.Common.Presenters;
using Syvania.Common.UI;
using BelveTo.UI;

public class OtherPlayerProfileWindow : WindowBase, IPlayerProfileWindow
{
    [SerializeField]
    Button makeGiftButton;

    /// <summary>
    /// Child window. Each gift opens it with a new MakeGiftPresenter for the shown player.
    /// </summary>
    public MakeGiftWindow MakeGiftWindow;

    public Button LikeButton;
    public Button SendMessageButton;
    public Button AskFriendshipButton;
    public Button AddToBlacklistButton;

    /// <summary>
    /// These are raised by button clicks. When no handler is subscribed, the click does nothing.
    /// </summary>
    public event Action SendMessageClicked;
    public event Action AskFriendshipClicked;
    public event Action AddToBlacklistClicked;

    public RadioToggleGroup tabsToggles;
    public BaseTab[] Tabs;

    /// <summary>
    /// Index into Tabs, set from toggle ids 0, 1 and 2, so Tabs must have at least three entries.
    /// It is kept across profile refreshes.
    /// </summary>
    private int currentTabId;
    private PlayerProfile playerProfile;
    private IPlayerProfilePresenter presenter;

    private bool waitingProfile;
    private bool myProfile;

    public SendMessageWindow sendMessageWindow;

    protected override void OnSetup()
    {
        base.OnSetup();

        // These toggle ids are used directly as Tabs indexes by TabsToggles_OnChanged and ShowTab.
        tabsToggles.SetupToggles(new List<int> { 0, 1, 2 });

        foreach(var tab in Tabs)
        {
            tab.Setup(this);
        }

        tabsToggles.OnChanged += TabsToggles_OnChanged;
     }

    public override void OpenWith(object data)
    {
        // The as-cast gives null for any non-string data, so such data is ignored and the window
        // is not opened.
        var userId = data as string;

        if (userId != null)
        {
            OpenProfile(userId);
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // The presenter is created only by OpenProfile, so the window must be opened through
        // OpenWith or this line has no presenter to call.
        presenter.Open();

        AskFriendshipButton.onClick.AddListener(OnAskFriendshipClick);
        AddToBlacklistButton.onClick.AddListener(OnAddToBlacklistBtnClick);

        makeGiftButton.onClick.AddListener(MakeGiftBtnClicked);
        LikeButton.onClick.AddListener(LikeClicked);
        SendMessageButton.onClick.AddListener(OnSendMessageClicked);
    }

    protected override void OnClose()
    {
        base.OnClose();

        // Guarded because the presenter is nulled below, and a second close would otherwise call
        // Close on null.
        if (presenter != null)
        {
            presenter.Close();
        }

        presenter = null;

        AskFriendshipButton.onClick.RemoveListener(OnAskFriendshipClick);
        AddToBlacklistButton.onClick.RemoveListener(OnAddToBlacklistBtnClick);

        makeGiftButton.onClick.RemoveListener(MakeGiftBtnClicked);
        LikeButton.onClick.RemoveListener(LikeClicked);
        SendMessageButton.onClick.RemoveListener(OnSendMessageClicked);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();

        // Hide only pauses the presenter. It is still alive after this and is closed and dropped
        // only in OnClose.
        if (presenter != null)
        {
            presenter.Hide();
        }
    }

    public void AskLike()
    {
        // The player's answer goes to OnLikeQuestion. The Like button itself calls LikeClicked,
        // which goes to the presenter and not through this prompt.
        MenuManager.ShowMessageBox(Utils.Localization.Translate(L10nKeys.like_confirm), MessageWindowButtons.OkCancel, OnLikeQuestion);
    }

    /// <summary>
    /// Does the same as Refresh and also logs the change.
    /// </summary>
    private void ProfileService_ProfileChanged(PlayerProfile playerProfile)
    {
        Debug.Log(this.GetType().Name + " ProfileChanged");
        this.playerProfile = playerProfile;
        ShowTab(currentTabId);
    }

    private void ProfileService_ProfileOperationFailed()
    {
        Debug.LogError(this.GetType().Name + " ProfileOperationFailed");
    }

    #region UI Actions

    void OnAskFriendshipClick()
    {
        if (AskFriendshipClicked != null)
        {
            AskFriendshipClicked();
        }
    }

    void OnAddToBlacklistBtnClick()
    {
        if (AddToBlacklistClicked != null)
        {
            AddToBlacklistClicked();
        }
    }

    void TabsToggles_OnChanged(int tabId)
    {
        // The id is stored before drawing, so a later Refresh redraws the tab the player last
        // picked.
        currentTabId = tabId;
        ShowTab(currentTabId);
    }

    void MakeGiftBtnClicked()
    {
        // Nothing to gift to until this player's profile has been delivered through Refresh.
        if (playerProfile == null)
        {
            return;
        }

        // The gift presenter is tied to the shown player's UserId, not to the whole profile.
        MakeGiftWindow.Open(new MakeGiftPresenter(MakeGiftWindow, playerProfile.UserId));
    }

    #endregion

    public void Refresh(PlayerProfile playerProfile)
    {
        this.playerProfile = playerProfile;
        ShowTab(currentTabId);
    }

    private void ShowTab(int tabId)
    {
        // Every tab is hidden first, so at most one tab is visible. With no profile yet, all tabs
        // stay hidden. For example, picking toggle 2 before data arrives shows nothing, and a
        // later Refresh then shows Tabs[2].
        foreach (var tab in Tabs)
        {
            tab.Hide();
        }

        if (playerProfile == null)
        {
            return;
        }

        Tabs[tabId].Show(playerProfile);
    }

    private void HideContent()
    {
        foreach (var tab in Tabs)
        {
            tab.Hide();
        }
    }

    /// <summary>
    /// Does nothing for another player's profile. The own-profile window handles these three
    /// actions.
    /// </summary>
    public void AvatarClicked()
    {

    }

    public void PlayNowClicked()
    {
        
    }

    public void GetVipClicked()
    {
        
    }

    public void LikeClicked()
    {
        // The presenter exists only between OpenWith and OnClose, so this must be called while the
        // window is open.
        presenter.LikeClicked();
    }

    private void OnSendMessageClicked()
    {
        if (SendMessageClicked != null)
        {
            SendMessageClicked();
        }
    }

    /// <summary>
    /// Uses the profile the caller passes in, not the stored playerProfile field.
    /// </summary>
    public void OpenSendMessage(PlayerProfile otherProfile)
    {
        sendMessageWindow.Open(new SendMessagePresenter(sendMessageWindow, otherProfile));
    }

    /// <summary>
    /// Only Ok sends the like, once this player's profile has arrived. Cancel does nothing.
    /// </summary>
    private void OnLikeQuestion(MessageWindowResult result)
    {
        if (result == MessageWindowResult.Ok && playerProfile != null)
        {
            SetLike(playerProfile.UserId);
        }
    }

    private void SetLike(string targetId)
    {
        // The request names the liked player. OnLike or OnPlayFabError is called when the backend
        // answers.
        var request = new Syvania.Common.Backend.BackendModels.SetLikeRequest { UserId = targetId };
        Syvania.Common.Backend.BackendAPI.SetLike(request, OnLike, OnPlayFabError);
    }

    private void OnLike(Syvania.Common.Backend.BackendModels.SetLikeResult result)
    {
        // The result is only written to the log as JSON. Nothing in the window changes.
        Debug.Log(PlayFab.Json.JsonWrapper.SerializeObject(result));
    }

    private void OnPlayFabError(Syvania.Common.Backend.BackendError error)
    {
        Debug.Log(error.Message);
    }

    /// <summary>
    /// Old tab content and profile are dropped before the new presenter starts, so the previous
    /// player's data is neither shown nor acted on while the new profile loads.
    /// </summary>
    private void OpenProfile(string userId)
    {
        // Clearing the profile first also makes MakeGiftBtnClicked and OnLikeQuestion do nothing
        // until the new profile arrives.
        playerProfile = null;
        HideContent();
        presenter = new OtherPlayerProfilePresenter(this, userId);
        Open();
    }
}
