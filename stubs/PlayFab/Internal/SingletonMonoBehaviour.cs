// Stands in for the PlayFab SDK's SingletonMonoBehaviour: one shared component, found or created, kept across scene loads.
using UnityEngine;

namespace PlayFab.Internal
{
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
	{
		static T _instance;
		public static T instance
		{
			get
			{
				if (_instance) return _instance;
				_instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
				return _instance;
			}
		}
	}
}
