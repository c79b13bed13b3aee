/*
 * Shows the local player's own profile in four tabs backed by the IPlayerProfileService from
 * ServiceController. OnOpen subscribes to profile updates, shows an already held profile at once,
 * requests a fresh download, resets the tab toggles, and routes avatar clicks to the avatar
 * chooser. Tabs always read the service's PlayerProfile rather than a copy kept here. OnClose
 * removes the three subscriptions made in OnOpen.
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
	/// Player profile window, controller class
	/// </summary>
	public class PlayerProfileWindow2 : WindowBase
	{
		/// <summary>
		/// Typed as PlayerProfileGeneralView for its AvatarClicked event. It is also stored in tabs
		/// as a ProfileTabView.
		/// </summary>
		[SerializeField]
		private PlayerProfileGeneralView generalView;

		[SerializeField]
		private ProfileTabView questsView;

		[SerializeField]
		private ProfileTabView cupsView;

		[SerializeField]
		private ProfileTabView giftsView;

		[SerializeField]
		private RadioGroup tabsRadioGroup;
		
		private ProfileTabCode currentTab;

		private enum ProfileTabCode
		{
			General,
			Quests,
			Cups,
			Gifts
		}

		private Dictionary<ProfileTabCode, ProfileTabView> tabs = new Dictionary<ProfileTabCode, ProfileTabView>();

		private PlayerProfile profile;

		private IPlayerProfileService playerProfileService;

		protected override void OnSetup()
		{
			base.OnSetup();

			// Dictionary.Add throws on a duplicate key, so OnSetup must run only once per
			// instance.
			tabs.Add(ProfileTabCode.General, generalView);
			tabs.Add(ProfileTabCode.Quests, questsView);
			tabs.Add(ProfileTabCode.Cups, cupsView);
			tabs.Add(ProfileTabCode.Gifts, giftsView);

			foreach(var keyValue in tabs)
			{
				keyValue.Value.Setup(this);
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();

			tabsRadioGroup.OnChanged += TabsRadioGroup_OnChanged;

			playerProfileService = ServiceController.Instance.GetMyProfileService();

			playerProfileService.PlayerProfileUpdated += ProfileService_ProfileChanged;
			// A profile the service already holds is shown at once, so the window is not blank
			// while the download runs.
			if (playerProfileService.PlayerProfile != null)
			{
				ProfileService_ProfileChanged(playerProfileService.PlayerProfile);
			}
			playerProfileService.DownloadProfile();
			tabsRadioGroup.ResetToggles();

			generalView.AvatarClicked += GeneralView_AvatarClicked;
		}

		protected override void OnClose()
		{
			base.OnClose();

			tabsRadioGroup.OnChanged -= TabsRadioGroup_OnChanged;
			playerProfileService.PlayerProfileUpdated -= ProfileService_ProfileChanged;

			generalView.AvatarClicked -= GeneralView_AvatarClicked;
		}

		private void GeneralView_AvatarClicked()
		{
			this.MenuManager.OpenWindow("ChooseAvatarOnlineWindow");
		}

		private void TabsRadioGroup_OnChanged(Toggle obj)
		{
			switch(obj.name)
			{
				case "GeneralToggle":
					SelectTab(ProfileTabCode.General);
					break;
				case "QuestsToggle":
					SelectTab(ProfileTabCode.Quests);
					break;
				case "CupsToggle":
					SelectTab(ProfileTabCode.Cups);
					break;
				case "GiftsToggle":
					SelectTab(ProfileTabCode.Gifts);
					break;
				default:
					SelectTab(ProfileTabCode.General);
					break;
			}
		}

		/// <summary>
		/// The passed profile is not used. ShowCurrentTab reads the service's current PlayerProfile
		/// instead.
		/// </summary>
		private void ProfileService_ProfileChanged(PlayerProfile profile)
		{
			ShowCurrentTab();
		}

		private void SelectTab(ProfileTabCode tabCode)
		{
			Debug.Log("SelectTab - " + tabCode);

			// All four codes are registered in OnSetup, so this check only matters if a view is
			// left out of tabs.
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
			// The tab view receives whatever the service holds, including null before any profile
			// has been loaded.
			tabs[currentTab].Show(playerProfileService.PlayerProfile);
		}

		public void PlayNowClicked()
		{
			this.MenuManager.OpenWindow("PlayNowWindow");
		}

		public void GetVipClicked()
		{
			this.MenuManager.OpenWindow("VipSubscriptionWindow");
		}
	}
}
