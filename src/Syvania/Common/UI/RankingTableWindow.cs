/*
 * Shows the leaderboard for one Rank, which arrives through OpenWith. The daily, monthly and
 * global buttons switch the rank's current statistic and reload. Each load retitles the window,
 * clears the rows and builds a new RankingTablePresenter for that statistic. SetEntries replaces
 * the rows with whatever entries it is given.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using Syvania.Common.Presenters;
using Syvania.Common.Ranks;
using UnityEngine;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// Opened with a Rank: the leaderboard of the rank's current statistic, switched with the
	/// daily / monthly / global buttons.
	/// </summary>
	public class RankingTableWindow : WindowBase
	{
		public Text TitleText;
		public Transform List;
		public Text ItemTemplate;
		public Button DailyButton;
		public Button MonthlyButton;
		public Button GlobalButton;

		private Rank rank;
		private RankingTablePresenter presenter;

		protected override void OnSetup()
		{
			base.OnSetup();
			DailyButton.onClick.AddListener(() => { rank.SetDaily(); Load(); });
			MonthlyButton.onClick.AddListener(() => { rank.SetMonthly(); Load(); });
			GlobalButton.onClick.AddListener(() => { rank.SetGlobal(); Load(); });
		}

		public override void OpenWith(object data)
		{
			rank = data as Rank;
			// Data that is not a Rank leaves the window closed and nothing loads.
			if (rank != null)
			{
				Open();
				Load();
			}
		}

		private void Load()
		{
			TitleText.text = rank.CurrentRank;
			FriendsListWindow.ClearRows(List);
			presenter = new RankingTablePresenter(this, rank.CurrentRank);
		}

		public void SetEntries(List<PlayerLeaderboardEntry> entries)
		{
			FriendsListWindow.ClearRows(List);
			foreach (var entry in entries)
			{
				// PlayFab positions count from zero, so the leader shows as "1. name score" in a
				// row named Place1.
				FriendsListWindow.AddRow(List, ItemTemplate, "Place" + (entry.Position + 1), (entry.Position + 1) + ". " + entry.DisplayName + " " + entry.StatValue);
			}
		}
	}
}
