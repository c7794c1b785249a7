/*
 * Parses a comma-separated string of integers into outList, reusing the array when its length
 * already matches; each piece that fails to parse becomes 0 and is logged, so "1,x,3" yields
 * {1,0,3}.
 */
using SYBEVAN.Logging;

namespace SYBEVAN.Utility
{
	/// <summary>
	/// A utility for commonly used string parsing functions
	/// </summary>
	public static class ParseUtility
	{
		public static void ParseCommaDelimitedIntString(ISBMLog logger, string stringToParse, ref int[] outList)
		{
			string[] subString = stringToParse.Split(',');
			int count = subString.Length;

			if (outList == null || outList.Length != count)
			{
				outList = new int[count];
			}

			for (int i = 0; i < count; i++)
			{
				if (!int.TryParse(subString[i], out outList[i]))
				{
					logger.LogError(string.Format("{0}[{1}] : {2} could not be parsed!", nameof(subString), i, subString[i]));
				}
			}
		}
	}
}
