/*
 * Pages a friend list fetched from the backend into a window. Open subscribes to the window's
 * prev, next, delete and player events and marks the page stale. Show fetches the list on first
 * use and otherwise redraws only when the page is stale. Each fetch result replaces the cached
 * list and redraws the current page. A confirmed delete calls the backend and then fetches the
 * whole list again, so the page is rebuilt from fresh data. Close removes the same four handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using Syvania.Common.Models;
using Syvania.Common.UI;
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using Syvania.Common;
using Utils;

namespace Syvania.Common.Presenters {
	public class FriendsListPresenter  {
		#region Fields
		FriendsListWindow view;
		List<PlayerProfileShort> friends;
		int pageSize;
		int pageStart;
		int currentPage;
		bool needUpdate;

		PlayerProfileShort currentProfile;
		#endregion

		#region Constructors
		public FriendsListPresenter(FriendsListWindow view) {			
			this.view = view;
			pageSize = view.PageSize;
			pageStart = 0;
			currentPage = 0;		
		}

		#endregion

		#region Public

		public void Open()
		{
			view.PrevClicked += View_PrevClicked;
			view.NextClicked += View_NextClicked;
			view.DeleteClicked += View_DeleteClicked;
			view.PlayerClicked += View_PlayerClicked;
			needUpdate = true;
		}

		public void Close()
		{
			view.PrevClicked -= View_PrevClicked;
			view.NextClicked -= View_NextClicked;
			view.DeleteClicked -= View_DeleteClicked;
			view.PlayerClicked -= View_PlayerClicked;
		}

		public void Show()
		{
			if (friends == null)
			{
				GetFriendsList();
			} else if (needUpdate)
			{
				RefreshPage();
			}
		}

		public void Hide()
		{
			
		}
		#endregion

		#region Private
				
		private void GetFriendsList()
		{			
			BackendAPI.GetFriends(new GetFriendsRequest(), OnGetFriendsList, OnError);
		}

		private void OnError(BackendError error)
		{			
			Debug.LogError(error.Message);			
		}

		private void OnGetFriendsList(GetFriendsResult result)
		{
			friends = result.FriendsList;
			RefreshPage();
		}

		private void OnRemoveFriend(RemoveFriendResult result)
		{			
			GetFriendsList();
		}

		private void RefreshPage()
		{
			// The page count is the ceiling of Count / pageSize, with a minimum of one so an empty
			// list still shows page 0. For example, 23 friends at 10 per page gives 2 + 1 = 3
			// pages. currentPage is then clamped to the last page, which catches Next pressed on
			// the last page and a list that has shrunk after a delete.
			int pagesNum = friends.Count / pageSize;
			if ((friends.Count % pageSize) != 0)
			{
				pagesNum++;
			}
			if (pagesNum == 0)
			{
				pagesNum = 1;
			}
			//clamp it
			if (currentPage > pagesNum - 1)
			{
				currentPage = pagesNum - 1;
			}
			bool prevEnabled = currentPage > 0;
			bool nextEnabled = currentPage < pagesNum - 1;

			List<PlayerProfileShort> pageItems = new List<PlayerProfileShort>();			
			// Takes up to pageSize items starting at currentPage * pageSize and stops at the end
			// of the list. For example, page 2 of 23 friends at 10 per page yields indices 20 to
			// 22.
			for (int i = this.currentPage * pageSize; i < this.currentPage * pageSize + pageSize; i++)
			{
				if (i <= friends.Count - 1)
				{
					pageItems.Add(friends[i]);
				} else
				{
					break;
				}				
			}
			view.RefreshView(pageItems, prevEnabled, nextEnabled);
			needUpdate = false;
		}

		private void View_PlayerClicked(PlayerProfileShort profile)
		{
			if (profile != null)
			{
				Debug.Log("Player Clicked: " + profile.DisplayName);
				view.MenuManager.OpenWindowWith("OtherPlayerProfileWindow", profile.UserId);
			}
		}

		private void View_DeleteClicked(PlayerProfileShort profile)
		{
			// The confirm callback receives only the button result, so the target profile is kept
			// here until the answer arrives.
			currentProfile = profile;

			view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.remove_from_friendlist_confirm), MessageWindowButtons.OkCancel, OnRemoveFromFriendlistConfirm);
		}

		private void OnRemoveFromFriendlistConfirm(MessageWindowResult result)
		{
			if (result == MessageWindowResult.Ok)
			{
				if (currentProfile != null)
				{
					Debug.Log("DeletePlayerClicked: " + currentProfile.DisplayName);
					BackendAPI.RemoveFriend(new RemoveFriendRequest() { UserId = currentProfile.UserId }, OnRemoveFriend, OnError);
				}
			}
			// The pending profile is cleared on both Ok and Cancel, so a later confirm cannot act
			// on a stale target.
			currentProfile = null;
		}

		private void View_PrevClicked()
		{
			currentPage--;
			if (currentPage < 0)
			{
				currentPage = 0;
			}
			RefreshPage();
		}

		private void View_NextClicked()
		{
			// No upper bound is applied here; RefreshPage clamps currentPage back to the last
			// page.
			currentPage++;
			RefreshPage();
		}

		#endregion
	}
}
