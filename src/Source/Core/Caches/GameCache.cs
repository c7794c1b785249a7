/*
 * Serializable holder for one cached string, the static API hash, which starts as an empty string
 * rather than null.
 */
using System;

namespace Source.Core.Caches
{
	[Serializable]
	public class GameCache
	{
		private string _staticAPIHash;
		public string StaticAPIHash
		{
			get
			{
				return _staticAPIHash;
			}
			set
			{
				_staticAPIHash = value;
			}
		}

		public GameCache()
		{
			_staticAPIHash = string.Empty;
		}
	}
}
