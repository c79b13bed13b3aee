namespace Utils
{
	/// <summary>
	/// Messages put together from several texts.
	/// </summary>
	public static class L10nMessages
	{
		public static string VipOnlyFeature()
		{
			return Localization.Translate(L10nKeys.vip_only_feature) + " " + Localization.Translate(L10nKeys.would_you_like_to_get_vip);
		}
	}
}
