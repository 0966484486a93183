using System;
using System.Diagnostics;

internal static partial class ResourceStrings
{
	[Flags]
	enum ProbeFlags
	{
		/// <summary>
		/// Each value is a separate bit, so the flags can be combined.
		/// </summary>
		RuntimeInvoke = 1,
		MySignature = 2,
		UnknownCaller = 4
	}
}

internal static class Clock
{
	internal static long GetTicks()
	{
		// Counts at Stopwatch.Frequency per second, not in TimeSpan ticks.
		return Stopwatch.GetTimestamp();
	}
}

internal static class zi
{
	/// <summary>
	/// Yields count consecutive numbers starting at Seed.
	/// </summary>
	internal sealed class NumberSequence : IItemEnumerable<int>
	{
		readonly int count;

		public NumberSequence(int count)
		{
			this.count = count;
		}

		public int Seed { get; set; }

		public IItemEnumerator<int> GetEnumerator()
		{
			// Seed is read here, so a later change affects only new enumerators. Seed 5 with count
			// 3 yields 5, 6, 7.
			return new Enumerator(Seed, count);
		}

		IRawEnumerator IRawEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		sealed class Enumerator : IItemEnumerator<int>
		{
			readonly int start;

			readonly int count;

			/// <summary>
			/// Starts before the first item, so call Advance before CurrentValue.
			/// </summary>
			int index = -1;

			public Enumerator(int start, int count)
			{
				this.start = start;
				this.count = count;
			}

			public bool Advance()
			{
				// A count of zero or less yields nothing.
				return ++index < count;
			}

			public int CurrentValue()
			{
				return start + index;
			}

			object IRawEnumerator.CurrentValue()
			{
				return CurrentValue();
			}

			public void ResetPosition()
			{
				index = -1;
			}

			public void Release()
			{
			}
		}
	}
}
