namespace Syvania.Common
{
	/// <summary>
	/// PlayerPrefs keys shared between scripts.
	/// </summary>
	public static class PlayerPrefsKeys
	{
		public const string GuestId = "GuestId";
	}
}
