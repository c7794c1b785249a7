using System;

namespace SYBEVAN.Tuples
{
	/// <summary>
	/// Tuple which holds two values, first and second.
	/// </summary>
	public class Tuple<T, F>
	{
		public T First
		{
			get
			{
				return _first;
			}
			set
			{
				_first = value;
			}
		}
		public F Second
		{
			get
			{
				return _second;
			}
			set
			{
				_second = value;
			}
		}

		/// <summary>
		/// Both values start at their type defaults: null for reference types, zero or false for
		/// value types.
		/// </summary>
		public Tuple() : this(default(T), default(F))
		{}
		public Tuple(T first, F second)
		{
			_first = first;
			_second = second;
		}

		private T _first;
		private F _second;
	}

	/// <summary>
	/// Tuple which has a third value of a specific type.
	/// </summary>
	public class Tuple<T, F, J> : Tuple<T, F>
	{
		public J Third
		{
			get 
			{
				return _third;
			} 
			set
			{
				_third = value;
			}
		}

		/// <summary>
		/// This is the only constructor, so the three-value form has no parameterless creation.
		/// </summary>
		public Tuple(T first, F second, J third) : base(first, second)
		{
			_third = third;
		}

		private J _third;
	}
}
