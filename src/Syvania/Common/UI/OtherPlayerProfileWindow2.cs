/*
 * Shows another player's profile in tabs backed by IOtherPlayerProfileService. OpenWith stores the
 * user id and opens the window. OnOpen subscribes to PlayerProfileUpdated, clears the held
 * profile, asks the service to download that id's profile, and resets the tab toggles. When the
 * update arrives, the profile is stored and the selected tab is shown. Toggles are matched by
 * GameObject name to a ProfileTabCode, and only General, Cups and Gifts have views. OnClose
 * removes both subscriptions.
 */
using System.Collections.Generic;
using BelveTo.UI;
using Syvania.Common.Models;
using Syvania.Common.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// Other player profile window, controller class
	/// </summary>
	public class OtherPlayerProfileWindow2 : WindowBase
	{
		[SerializeField]
		private ProfileTabView generalView;

		[SerializeField]
		private ProfileTabView cupsView;

		[SerializeField]
		private ProfileTabView giftsView;

		[SerializeField]
		private RadioGroup tabsRadioGroup;

		/// <summary>
		/// Defaults to General, the first enum value, until a toggle is chosen.
		/// </summary>
		private ProfileTabCode currentTab;

		/// <summary>
		/// Quests has no view in this window, so SelectTab ignores it.
		/// </summary>
		private enum ProfileTabCode
		{
			General,
			Quests,
			Cups,
			Gifts
		}

		/// <summary>
		/// Filled in OnSetup. Dictionary.Add throws on a duplicate key, so OnSetup must run only
		/// once per instance.
		/// </summary>
		private Dictionary<ProfileTabCode, ProfileTabView> tabs = new Dictionary<ProfileTabCode, ProfileTabView>();

		private string userId;

		private PlayerProfile profile;

		private IOtherPlayerProfileService playerProfileService;

		protected override void OnSetup()
		{
			base.OnSetup();

			tabs.Add(ProfileTabCode.General, generalView);
			tabs.Add(ProfileTabCode.Cups, cupsView);
			tabs.Add(ProfileTabCode.Gifts, giftsView);

			foreach (var keyValue in tabs)
			{
				keyValue.Value.Setup(this);
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();

			tabsRadioGroup.OnChanged += TabsRadioGroup_OnChanged;

			// The service is fetched on every open. OnClose unsubscribes from this same instance.
			playerProfileService = ServiceController.Instance.GetOtherProfileService();

			playerProfileService.PlayerProfileUpdated += ProfileService_ProfileChanged;
			// userId is set by OpenWith before Open. The profile arrives later through
			// PlayerProfileUpdated; until then the previous player's is not shown.
			profile = null;
			playerProfileService.DownloadProfile(userId);

			tabsRadioGroup.ResetToggles();
		}

		protected override void OnClose()
		{
			base.OnClose();

			tabsRadioGroup.OnChanged -= TabsRadioGroup_OnChanged;
			playerProfileService.PlayerProfileUpdated -= ProfileService_ProfileChanged;
		}

		public override void OpenWith(object data)
		{
			// Non-string data gives null and is ignored, and the window is not opened.
			var tempUserId = data as string;
			if (tempUserId != null)
			{
				Debug.Log("userId = " + tempUserId);
				userId = tempUserId;
				Open();
			}
		}

		private void TabsRadioGroup_OnChanged(Toggle obj)
		{
			Debug.Log(this.GetType().Name + " TabsRadioGroup_onChanged");

			switch (obj.name)
			{
				case "GeneralToggle":
					SelectTab(ProfileTabCode.General);
					break;
				case "CupsToggle":
					SelectTab(ProfileTabCode.Cups);
					break;
				case "GiftsToggle":
					SelectTab(ProfileTabCode.Gifts);
					break;
				// Any toggle name not listed falls back to General.
				default:
					SelectTab(ProfileTabCode.General);
					break;
			}
		}

		private void ProfileService_ProfileChanged(PlayerProfile profile)
		{
			this.profile = profile;
			ShowCurrentTab();
		}

		private void SelectTab(ProfileTabCode tabCode)
		{
			Debug.Log("SelectTab - " + tabCode);
			// A code without a view leaves both currentTab and the visible tab unchanged.
			if (tabs.ContainsKey(tabCode))
			{
				currentTab = tabCode;
				foreach (var keyValue in tabs)
				{
					keyValue.Value.Hide();
				}
				ShowCurrentTab();
			}
		}

		private void ShowCurrentTab()
		{
			// Before the profile arrives nothing is shown. The tabs hidden by SelectTab stay
			// hidden until ProfileService_ProfileChanged runs.
			if (profile != null)
			{
				Debug.Log("ShowCurrentTab: userId = " + profile.UserId);

				tabs[currentTab].Show(profile);
			}
		}
	}
}
