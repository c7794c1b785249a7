/*
 * Checks CallbackDispatcher ordering and the two formatting and parsing helpers, with a
 * RecordingLogger capturing their log output. Dispatch only queues a callback, from any thread.
 * Update runs the queued callbacks once each, in order, on the thread that calls it. Callbacks
 * queued during an Update wait for the next one. An exception ends the Update and reaches the
 * caller, and the remaining callbacks run on later Updates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SYBEVAN.Dispatching;
using SYBEVAN.Utility;
using Xunit;

namespace SYBEVAN.Tests
{
	public sealed class UtilityTests
	{
		/// <summary>
		/// A fresh logger for each test, so the warning and error counts start at zero.
		/// </summary>
		private readonly RecordingLogger _logger = new RecordingLogger();

		[Fact]
		public void CallbacksFromOtherThreadsRunOnceOnTheThreadThatCallsUpdate()
		{
			var dispatcher = new CallbackDispatcher();
			var ranOn = new List<int>();

			// Waiting for both tasks ensures both callbacks are queued before the test checks that
			// none has run yet.
			Task.WaitAll(Task.Run(() => dispatcher.Dispatch(() => ranOn.Add(Thread.CurrentThread.ManagedThreadId))),
			             Task.Run(() => dispatcher.Dispatch(() => ranOn.Add(Thread.CurrentThread.ManagedThreadId))));
			Assert.Empty(ranOn);

			dispatcher.Update();
			Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.ManagedThreadId }, ranOn);

			// The queue was emptied by the previous Update, so nothing runs twice.
			dispatcher.Update();
			Assert.Equal(2, ranOn.Count);
		}

		[Fact]
		public void ACallbackDispatchedDuringUpdateWaitsForTheNextUpdate()
		{
			var dispatcher = new CallbackDispatcher();
			var ran = new List<string>();
			dispatcher.Dispatch(() =>
			{
				ran.Add("first");
				dispatcher.Dispatch(() => ran.Add("second"));
			});

			dispatcher.Update();
			Assert.Equal(new[] { "first" }, ran);

			dispatcher.Update();
			Assert.Equal(new[] { "first", "second" }, ran);
		}

		[Fact]
		public void CallbacksRunOnceInTheOrderDispatchedWhenOneThrows()
		{
			var dispatcher = new CallbackDispatcher();
			var ran = new List<string>();
			dispatcher.Dispatch(() => ran.Add("first"));
			dispatcher.Dispatch(() => throw new InvalidOperationException("broken"));
			dispatcher.Dispatch(() => ran.Add("third"));

			// The exception escapes Update after the first callback and before the third.
			Assert.Throws<InvalidOperationException>(() => dispatcher.Update());
			Assert.Equal(new[] { "first" }, ran);

			// This Update is not wrapped, so the test would fail if the throwing callback ran
			// again; only "third" is left to run.
			dispatcher.Update();
			dispatcher.Update();
			Assert.Equal(new[] { "first", "third" }, ran);
		}

		[Fact]
		public void LUTUtilityFormatsFromItsTablesAndPastThem()
		{
			LUTUtility.Init(_logger);

			Assert.Equal("42", LUTUtility.GetIntStringFromLUT(42));
			Assert.Equal("-7", LUTUtility.GetIntStringFromLUT(-7));
			Assert.Equal("2.3", LUTUtility.GetFloatStringFromLUT(2.3f));
			// 125 seconds comes out as 2 minutes and 05 seconds, with the seconds zero-padded.
			Assert.Equal("2:05", LUTUtility.GetMinuteAndSecondsString(125));
			Assert.Empty(_logger.Warnings);

			// Values past the tables are still formatted correctly, but each of these five calls
			// logs one warning.
			Assert.Equal("20000", LUTUtility.GetIntStringFromLUT(20000));
			Assert.Equal("-20000", LUTUtility.GetIntStringFromLUT(-20000));
			// 22.34 is cut to one decimal, giving "22.3".
			Assert.Equal("22.3", LUTUtility.GetFloatStringFromLUT(22.34f));
			Assert.Equal("10:00", LUTUtility.GetMinuteAndSecondsString(600));
			Assert.Equal("62:05", LUTUtility.GetMinuteAndSecondsString(3725));
			Assert.Equal(5, _logger.Warnings.Count);
		}

		[Fact]
		public void ParseUtilityParsesCommaDelimitedIntsAndLogsTheIndexOfABadEntry()
		{
			int[] parsed = null;
			ParseUtility.ParseCommaDelimitedIntString(_logger, "4,8,15", ref parsed);
			Assert.Equal(new[] { 4, 8, 15 }, parsed);

			var reused = parsed;
			ParseUtility.ParseCommaDelimitedIntString(_logger, "16,x,42", ref parsed);
			// An array of the same length is reused in place. The bad entry at index 1 becomes 0,
			// and its index is logged as an error.
			Assert.Same(reused, parsed);
			Assert.Equal(new[] { 16, 0, 42 }, parsed);
			Assert.Equal(new[] { "subString[1] : x could not be parsed!" }, _logger.Errors);
		}
	}
}
