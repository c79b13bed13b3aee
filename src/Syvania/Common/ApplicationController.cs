using UnityEngine;
using UnityEngine.SceneManagement;

namespace Syvania.Common
{
	/// <summary>
	/// Moves the application between its scenes (names in Scenes).
	/// </summary>
	public static class ApplicationController
	{
		/// <summary>
		/// The second argument is not used: the scene loads directly.
		/// </summary>
		public static void SwitchScene(string sceneName, bool unused)
		{
			Debug.Log("SwitchScene " + sceneName);
			SceneManager.LoadScene(sceneName);
		}
	}
}
