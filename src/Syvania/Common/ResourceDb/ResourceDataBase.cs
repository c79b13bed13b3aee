/*
 * Asset type, creatable from Unity's Create menu, that holds a name string and a list of
 * background resource models.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Syvania.Common.ResourceDb {
	[CreateAssetMenu]
	public class ResourceDataBase : ScriptableObject
	{
		public string ObjectName = "New ResourceDataBase";
		public List<Syvania.Common.Models.BackgroundResourceModel> Backgrounds = new List<Models.BackgroundResourceModel>();
	}
}
