/*
 * Lazily creates and caches one instance of each service on a single static controller, so every
 * caller gets the same profile services and Facebook service. Callers see only the interfaces,
 * while the controller keeps the concrete types.
 */
namespace Syvania.Common.Services
{
	/// <summary>
	/// Holds the app's one instance of each service.
	/// </summary>
	public class ServiceController
	{
		static ServiceController instance;

		public static ServiceController Instance
		{
			get { return instance ?? (instance = new ServiceController()); }
		}

		PlayerProfileService myProfileService;
		OtherPlayerProfileService otherProfileService;
		IFacebookService facebookService;

		public IPlayerProfileService GetMyProfileService()
		{
			return myProfileService ?? (myProfileService = new PlayerProfileService());
		}

		public IOtherPlayerProfileService GetOtherProfileService()
		{
			return otherProfileService ?? (otherProfileService = new OtherPlayerProfileService());
		}

		public IFacebookService GetFacebookService()
		{
			return facebookService ?? (facebookService = new FacebookService());
		}
	}
}
