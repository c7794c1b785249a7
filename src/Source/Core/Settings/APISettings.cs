/*
 * Carries the web API configuration: cache and static-data file names, service URLs, game version,
 * authentication type and a Json.NET null-handling setting, all set by the constructor and then
 * read or replaced through properties.
 */
using Newtonsoft.Json;
using Source.Core.WebServices.Payloads.Authentication;

namespace Source.Core.Settings
{
	public sealed class APISettings
	{
		public APISettings(string gameCache, string staticData, string apiURL, string storeURL, string cdnURL, int gameVersion, AuthenticationType authenticationType)
		{
			_gameCacheFileName = gameCache;
			_staticDataFileName = staticData;

			_apiURL = apiURL;
			_storeURL = storeURL;
			_cdnURL = cdnURL;
			_gameVersion = gameVersion;
			// Not a constructor parameter: it always starts as Ignore, under which Json.NET skips
			// null-valued members, until the property is set.
			_nullValueHandling = NullValueHandling.Ignore;

			_authenticationType = authenticationType;
		}

		#region Constants and Static Variables

		/// <summary>
		/// This initializer and the one below are always replaced by the constructor arguments,
		/// even null ones, since the only constructor assigns both fields.
		/// </summary>
		private string _gameCacheFileName = "GameCache.dat";

		private string _staticDataFileName = "StaticData.dat";

		private string _apiURL;

		private string _storeURL;

		private string _cdnURL;

		private int _gameVersion;

		private AuthenticationType _authenticationType;

		private NullValueHandling _nullValueHandling;

		#endregion Constants and Static Variables

		#region Properties

		public string GameCacheFileName
		{
			get { return _gameCacheFileName; }
			set { _gameCacheFileName = value; }
		}

		public string StaticDataFileName
		{
			get { return _staticDataFileName; }
			set { _staticDataFileName = value; }
		}

		public string APIURL
		{
			get { return _apiURL; }
			set { _apiURL = value; }
		}

		public string StoreURL
		{
			get { return _storeURL; }
			set { _storeURL = value; }
		}

		public string CDNURL
		{
			get { return _cdnURL; }
			set { _cdnURL = value; }
		}

		public int GameVersion
		{
			get { return _gameVersion; }
			set { _gameVersion = value; }
		}

		public AuthenticationType AuthenticationType
		{
			get { return _authenticationType; }
			set { _authenticationType = value; }
		}

		public NullValueHandling JsonNullValueHandling
		{
			get { return _nullValueHandling; }
			set { _nullValueHandling = value; }
		}

		#endregion Properties
	}
}
