/*
 * Sends a chosen gift to the receiver fixed at construction through the backend, then closes the
 * gift window. When the active scene is named MultiplayerMatch, the result's gift id is also
 * raised as a network event together with the sender and receiver ids. Backend errors are shown in
 * the window.
 */
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using Syvania.Common.Models;
using Syvania.Common.Services;
using Syvania.Common.UI;
using Scripts.Network.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Syvania.Common.Presenters
{
	public class MakeGiftPresenter : IMakeGiftPresenter
	{
		private MakeGiftWindow view;
		private string receiverId;
		public MakeGiftPresenter(MakeGiftWindow view, string receiverId)
		{
			this.view = view;
			this.receiverId = receiverId;
		}
		public void Clear()
		{			
		}

		public void SelectGift(string giftId)
		{
			
			MakeGiftRequest request = new MakeGiftRequest() { GiftId= giftId,ReceiverId = this.receiverId };
			BackendAPI.MakeGift(request, OnMakeGift, OnError);
		}

		private void OnMakeGift(BackendResultCommon result)
		{			
			// The scene name must match exactly. In any other scene the gift is sent but no
			// network event is raised.
			if (SceneManager.GetActiveScene().name == "MultiplayerMatch")
			{
				ShowGiftInGame(result as MakeGiftResult);
			}
			view.Close();
			Debug.Log(result.ToString());
		}

		
		private void OnError(BackendError error)
		{
			view.ShowError(error.Message);
		}

		private void ShowGiftInGame(MakeGiftResult result)
		{
			
			Debug.Log("GiftVisualizer.GiftMakerService_GiftDone");
			GameMakeGiftModel gameGift = new GameMakeGiftModel() { GiftId = result.GiftId, ReceiverId = receiverId, SenderId = BackendAPI.UserId };
			Scripts.Network.PhotonNet.Instance.RaiseCustomEvent(new MakeGiftEvent(gameGift));
		}

	}
}
