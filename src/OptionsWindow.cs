/*
 * Options menu in which each button opens another named window through MenuManager, and pressing
 * the options button again or clicking outside closes the menu through OnBackPressed. Button
 * listeners are added in OnSetup and removed in OnDestroy, so they stay bound while the window
 * exists rather than only while it is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Syvania.GameRules;
using Syvania.Common.Models;
using BelveTo.UI;


public class OptionsWindow : WindowOptionsBase
{
    public Text debugText;

    [SerializeField]
    Button shopButton;
    [SerializeField]
    Button profileButton;

    [SerializeField]
    public Button messagesButton;

    [SerializeField]
    public Button friendsButton;

    [SerializeField]
    public Button blackListButton;

    [SerializeField]
    public Button notificationListButton;

    [SerializeField]
    public Button findUserButton;

    protected override void OnSetup()
    {
        base.OnSetup();

        profileButton.onClick.AddListener(OnBtnProfileClick);
        shopButton.onClick.AddListener(OnBtnShopClick);
        messagesButton.onClick.AddListener(OnBtnMessagesClick);
        friendsButton.onClick.AddListener(OnBtnFriendsClick);
        blackListButton.onClick.AddListener(OnBtnBlackListClick);
        notificationListButton.onClick.AddListener(OnBtnNotificationsClick);
        findUserButton.onClick.AddListener(OnFindUserClick);
    }

    void OnDestroy()
    {
        // Each listener added in OnSetup is removed here, so a new button needs a matching line in
        // both methods.
        profileButton.onClick.RemoveListener(OnBtnProfileClick);
        shopButton.onClick.RemoveListener(OnBtnShopClick);
        messagesButton.onClick.RemoveListener(OnBtnMessagesClick);
        friendsButton.onClick.RemoveListener(OnBtnFriendsClick);
        blackListButton.onClick.RemoveListener(OnBtnBlackListClick);
        notificationListButton.onClick.RemoveListener(OnBtnNotificationsClick);
        findUserButton.onClick.RemoveListener(OnFindUserClick);
    }

    void OnFindUserClick()
    {
        // MenuManager finds the window by this string, so the string must match the name the
        // target window is registered under.
        MenuManager.OpenWindow("FindUserWindow");
    }

    void OnBtnBlackListClick()
    {
        MenuManager.OpenWindow("BlackListWindow");
    }

    void OnBtnFriendsClick()
    {
        MenuManager.OpenWindow("FriendsListWindow");
    }

    /// <summary>
    /// Pressing the options button while this menu is shown acts as Back, so the same button both
    /// opens and closes the menu.
    /// </summary>
    protected override void OnBtnOptionsClick()
    {
        OnBackPressed();
    }

    void OnBtnShopClick()
    {
        MenuManager.OpenWindow("ShopWindow");
    }

    void OnBtnProfileClick()
    {
        MenuManager.OpenWindow("PlayerProfileWindow");
    }

    void OnBtnMessagesClick()
    {
        MenuManager.OpenWindow("MessagesWindow");
    }

    void OnBtnNotificationsClick()
    {
        MenuManager.OpenWindow("NotificationsWindow");
    }

    /// <summary>
    /// Takes BaseEventData so it can be bound as an EventTrigger callback, for example a pointer
    /// click on an area outside the panel.
    /// </summary>
    public void OnOutsidePressed(BaseEventData pointerEventData)
    {
        OnBackPressed();
    }
}
