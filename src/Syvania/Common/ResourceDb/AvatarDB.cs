/*
 * Asset type, creatable from Unity's Create menu, that holds a list of avatar resource models.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Syvania.Common.ResourceDb
{
	[CreateAssetMenu]
	public class AvatarDB : ScriptableObject
	{	
		public List<Syvania.Common.Models.AvatarResourceModel> Avatars = new List<Models.AvatarResourceModel>();
	}
}
