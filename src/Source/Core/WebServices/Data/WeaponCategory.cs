/*
 * Serializable weapon category carrying only a name, mapped from the JSON key 'name'.
 */
using Newtonsoft.Json;

namespace Source.Core.WebServices.Data
{
	[System.Serializable]
	public sealed class WeaponCategory : BaseData
	{
		#region Properties
		[JsonProperty("name")] 			public string Name { get; set; }
		#endregion
	}
}
