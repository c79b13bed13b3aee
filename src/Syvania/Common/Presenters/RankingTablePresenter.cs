/*
 * Loads a leaderboard for one statistic from PlayFab as soon as the presenter is constructed and
 * passes the top entries to the ranking window. UpdateTable sends two independent requests. The
 * first asks for the entry around the current user, and its result is only logged. The second asks
 * for the top entries from position 0. On success the top list is cached, passed to the window,
 * and LeaderBoardChanged is raised. Errors from either request are logged.
 */
using Syvania.Common.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace Syvania.Common.Presenters {
	public class RankingTablePresenter {
		#region Constants

		/// <summary>
		/// Number of top entries requested.
		/// </summary>
		private int limit = 10;

		#endregion

		#region Fields

		private int currentPageNumber;
		private int pageStart;
		private int pageSize;
		private RankingTableWindow rankingTableView;
		private List<PlayerLeaderboardEntry> leaderBoardCache;
		private List<PlayerLeaderboardEntry> currentPage;
		private string statisticName;
		#endregion

		#region Public Events

		public Action LeaderBoardChanged;

		#endregion

		#region Constructors
		

		public RankingTablePresenter(RankingTableWindow view, string statisticName)
		{
			this.rankingTableView = view;
			this.statisticName = statisticName;
			UpdateTable();
		}
		#endregion

		protected virtual void OnLeaderBoardChanged()
		{
			// The null check lets the event be raised safely when nobody has subscribed.
			if (LeaderBoardChanged != null)
			{
				LeaderBoardChanged();
			}
		}

		//get last place
		private void UpdateTable()
		{

			var leadersRequest = new GetLeaderboardAroundPlayerRequest
			{
				PlayFabId = Syvania.Common.Backend.BackendAPI.UserId,
				StatisticName = this.statisticName,
				MaxResultsCount = 1,
			};
			// Both requests run in parallel, and their callbacks may arrive in either order.
			PlayFabClientAPI.GetLeaderboardAroundPlayer(leadersRequest, result =>
			{
				Debug.LogWarning("LastPlayer: " + JsonWrapper.SerializeObject(result));
			},
			error =>
			{
				Debug.Log(error.GenerateErrorReport());
			});


			var leadersRequestTop10 = new GetLeaderboardRequest
			{
				MaxResultsCount = this.limit,
				StartPosition = 0,
				StatisticName = this.statisticName,
				ProfileConstraints = new PlayerProfileViewConstraints
				{
					ShowAvatarUrl = true,
					ShowDisplayName = true
				}
			};
			
			PlayFabClientAPI.GetLeaderboard(leadersRequestTop10, result =>
			{
				leaderBoardCache = result.Leaderboard;
				rankingTableView.SetEntries(result.Leaderboard);
				OnLeaderBoardChanged();

			},
			error =>
			{
				Debug.LogError(error.GenerateErrorReport());
			});
		}

		private void GetPage(int pageNumber)
		{
			pageStart = pageNumber * pageSize;
		}
	}
}
