/*
 * Shows one page of friends and turns clicks into events. Prev, Next, a row click and a row's
 * Delete button each raise an event for the FriendsListPresenter built in OnSetup. The presenter
 * calls RefreshView back with the page to show. AddRow and ClearRows are shared row helpers that
 * MessagesWindow and RankingTableWindow reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvania.Common.Models;
using Syvania.Common.Presenters;
using UnityEngine;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// A page of friends, each with a Delete button; FriendsListPresenter fills it.
	/// </summary>
	public class FriendsListWindow : WindowBase
	{
		public int PageSize = 4;
		public Transform List;
		// An inactive row: a Button with a Text and a child Button named "Delete".
		public Button ItemTemplate;
		public Button PrevButton;
		public Button NextButton;

		public event Action PrevClicked;
		public event Action NextClicked;
		public event Action<PlayerProfileShort> DeleteClicked;
		public event Action<PlayerProfileShort> PlayerClicked;

		private FriendsListPresenter presenter;

		protected override void OnSetup()
		{
			base.OnSetup();
			PrevButton.onClick.AddListener(() => PrevClicked?.Invoke());
			NextButton.onClick.AddListener(() => NextClicked?.Invoke());
			// The presenter is created once here and OnOpen and OnClose only call into it, so
			// OnSetup must have run before either.
			presenter = new FriendsListPresenter(this);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			presenter.Open();
			presenter.Show();
		}

		protected override void OnClose()
		{
			base.OnClose();
			presenter.Close();
		}

		public void RefreshView(List<PlayerProfileShort> items, bool prevEnabled, bool nextEnabled)
		{
			PrevButton.interactable = prevEnabled;
			NextButton.interactable = nextEnabled;
			ClearRows(List);
			for (int i = 0; i < items.Count; i++)
			{
				var profile = items[i];
				var row = AddRow(List, ItemTemplate, "Friend" + i, profile.DisplayName);
				// profile is declared inside the loop, so each listener captures its own row's
				// friend.
				row.onClick.AddListener(() => PlayerClicked?.Invoke(profile));
				var delete = row.transform.Find("Delete");
				// Each Delete button gets a distinct name, e.g. DeleteFriend2 on the third row.
				delete.gameObject.name = "DeleteFriend" + i;
				delete.GetComponent<Button>().onClick.AddListener(() => DeleteClicked?.Invoke(profile));
			}
		}

		// A copy of the template under list; its first Text shows text.
		internal static T AddRow<T>(Transform list, T template, string name, string text) where T : Component
		{
			var row = Instantiate(template, list);
			row.gameObject.name = name;
			row.gameObject.SetActive(true);
			row.GetComponentInChildren<Text>(true).text = text;
			return row;
		}

		internal static void ClearRows(Transform list)
		{
			// ToList copies the children first, since destroying while walking the transform would
			// change it; deactivating hides each row at once, because Destroy only takes effect at
			// the end of the frame.
			foreach (var row in list.Cast<Transform>().ToList())
			{
				row.gameObject.SetActive(false);
				Destroy(row.gameObject);
			}
		}
	}
}
