/*
 * Caches preformatted strings for integers, one-decimal floats and minute:second times so callers
 * can reuse them instead of formatting each time. Init stores a logger and builds every table; a
 * getter that finds the tables unbuilt logs a warning and builds them itself. Any value outside a
 * table is logged and then formatted on the spot.
 */
using System;
using System.Collections.Generic;
using SYBEVAN.Logging;

namespace SYBEVAN.Utility
{
	/// <summary>
	/// Look Up Table Utility.
	/// Handles caching and retrieving of formatted strings.
	/// </summary>
	public static class LUTUtility
	{
		#region Public Functions
		public static void Init(ISBMLog logger)
		{
			_logger = logger;
			GenerateMaps();
		}

		public static string GetFloatStringFromLUT(float value)
		{
			if (!_isInitialized)
			{
				if (_logger != null)
				{
					_logger.LogWarning(string.Format("LUTUtility used without initializing with {0}!", nameof(GenerateMaps)));
				}

				GenerateMaps();
			}

			string result;

			// Keys must match exactly: 0.3f hits the table, while 0.25f misses and falls back to
			// ToString with the N1 format.
			if (_floatLUT != null && _floatLUT.ContainsKey(value))
			{
				result = _floatLUT[value];
			}
			else
			{
				if (_logger != null)
				{
					_logger.LogWarning("Value {0} is not contained in the floating point LUT", value);
				}

				result = value.ToString(FloatFormat);
			}

			return result;
		}

		public static string GetIntStringFromLUT(int value)
		{
			if (!_isInitialized)
			{
				if (_logger != null)
				{
					_logger.LogWarning(string.Format("LUTUtility used without initializing with {0}!", nameof(GenerateMaps)));
				}

				GenerateMaps();
			}

			string result;

			// This accepts -10000 to 10000; the lower bound also keeps int.MinValue away from
			// Math.Abs, which would throw on it.
			if (_intLookUp != null && _intLookUp.Length > 0 && value < _intLookUp.Length && value > -_intLookUp.Length)
			{
				if (value >= 0)
				{
					result = _intLookUp[value];
				}
				else
				{
					// Example: -42 becomes "-" plus the cached "42".
					result = NegativeSign + _intLookUp[Math.Abs(value)];
				}
			}
			else
			{
				if (_logger != null)
				{
					_logger.LogWarning("Value {0} is not contained in the integer LUT", value);
				}

				result = value.ToString();
			}

			return result;
		}
		
		public static string GetMinuteAndSecondsString(int totalInSeconds)
		{
			if (!_isInitialized)
			{
				if (_logger != null)
				{
					_logger.LogWarning(string.Format("LUTUtility used without initializing with {0}!", nameof(GenerateMaps)));
				}

				GenerateMaps();
			}

			string result;

			if (totalInSeconds >= 0 && totalInSeconds < MinuteAndSecondsLookUpLimit)
			{
				result = _intToMinuteAndSecondsLUT[totalInSeconds];
			}
			else
			{
				if (_logger != null)
				{
					_logger.LogWarning("GetMinuteAndSecondsString called with " + totalInSeconds + " which exceeds the limit of: " + MinuteAndSecondsLookUpLimit);
				}

				TimeSpan timeSpan = TimeSpan.FromSeconds(totalInSeconds);
				// Minutes are not capped at 59 here: 3725 seconds gives 62 minutes and 5 seconds,
				// written "62:05".
				result = string.Format("{0:D1}:{1:D2}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
			}

			return result;
		}
		#endregion

		#region Private
		/// <summary>
		/// Fills up the look up tables
		/// </summary>
		private static void GenerateMaps()
		{
			_intLookUp = new string[IntLookUpLimit];

			for (int i = 0; i < IntLookUpLimit; ++i)
			{
				_intLookUp[i] = i.ToString();
			}

			_floatLUT = new Dictionary<float, string>(210);

			for (float i = 0; i <= FloatLookUpLimit; i += 0.1f)
			{
				// Rounding to two decimals absorbs the drift from adding 0.1f repeatedly, so a
				// running sum near 0.3000000119 becomes the key 0.3f.
				_floatLUT.Add((float)Math.Round(i * 100) / 100, i.ToString(FloatFormat));
			}

			_intToMinuteAndSecondsLUT = new string[MinuteAndSecondsLookUpLimit];
			DateTime minutesDT = DateTime.MinValue;
			TimeSpan oneSecond = TimeSpan.FromSeconds(1f);

			for (int i = 0; i < MinuteAndSecondsLookUpLimit; i++)
			{
				// Counting from DateTime.MinValue, i seconds format as m:ss, e.g. 75 gives "1:15";
				// the 600-entry limit keeps minutes below 60, where the m specifier would wrap.
				_intToMinuteAndSecondsLUT[i] = minutesDT.ToString("m\\:ss");
				minutesDT += oneSecond;
			}

			_isInitialized = true;
		}

		private static ISBMLog _logger;
		private static bool _isInitialized = false;
		private const int IntLookUpLimit = 10001;
		private const int MinuteAndSecondsLookUpLimit = 10 * 60;
		private const float FloatLookUpLimit = 21f;
		private static string[] _intLookUp;
		private static string[] _intToMinuteAndSecondsLUT;
		private static Dictionary<float, string> _floatLUT;
		private static readonly string NegativeSign = "-";
		private static readonly string FloatFormat = "N1";
		#endregion Private
	}
}
