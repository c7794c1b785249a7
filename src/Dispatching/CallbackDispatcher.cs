using System;
using System.Collections.Generic;

namespace SYBEVAN.Dispatching
{
	/// <summary>
	/// Dispatches a delegate from one thread to the main thread
	/// </summary>
	public sealed class CallbackDispatcher : IDisposable
	{
		#region Public Methods
		/// <summary>
		/// Initializes the instance and allocates a new list of Actions
		/// </summary>
		public CallbackDispatcher()
		{
			_callbacks = new List<Action>();
		}

		/// <summary>
		/// Deallocates the list of delegates
		/// </summary>
		public void Dispose()
		{
			_callbacks.Clear();
			_callbacks = null;
		}

		/// <summary>
		/// Runs through the delegates in the list in the order they were dispatched, removing each before invoking it
		/// </summary>
		public void Update()
		{
			lock (_lockObject)
			{
				if (_callbacks.Count > 0)
				{
					// The count is taken before the loop starts. Callbacks dispatched while it
					// runs, including from a callback on this thread since the lock is reentrant,
					// wait for the next Update.
					int callbackCount = _callbacks.Count;
					for (int i = 0; i < callbackCount; ++i)
					{
						Action callback = _callbacks[0];
						_callbacks.RemoveAt(0);
						// A null callback can be dispatched; it is removed here and skipped.
						callback?.Invoke();
					}
				}
			}
		}

		/// <summary>
		/// Adds a callback to the list to be called on the main thread
		/// </summary>
		/// <param name="callback"></param>
		public void Dispatch(Action callback)
		{
			lock (_lockObject)
			{
				_callbacks.Add(callback);
			}
		}
		#endregion Public Methods

		#region Private Fields
		/// <summary>
		/// Static, so every dispatcher instance shares this one lock.
		/// </summary>
		private static object _lockObject = new object();
		private List<Action> _callbacks;
		#endregion Private Fields
	}
}
