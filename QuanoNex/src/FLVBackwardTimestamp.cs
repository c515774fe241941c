/*
 * Holds two millisecond times where the first must exceed the second, and formats each one and
 * their difference as HH:MM:SS:mmm strings through FLVFile.GetTimeStamp.
 */
using System;

namespace QuanoNex
{
	/// <summary>
	/// Class that represents a Backward Timestamp i.e. present timestamp is less than the previous timestamp
	/// </summary>
	public class FLVBackwardTimestamp
	{
		internal long difference
		{
			get
			{
				// The result is positive for any instance built by the constructor. For example,
				// start 5000 and end 3000 give 2000, shown as 00:00:02:000.
				return startTime - endTime;
			}
		}

		internal long startTime = 0;
		internal long endTime = 0;


		public FLVBackwardTimestamp(long startTime, long endTime)
		{
			// Equal times are rejected as well, so a newly built instance always has a difference
			// above zero.
			if (startTime <= endTime) throw new InvalidOperationException("The startTime should be greater than endTime proving it's a backward timestamp");
			this.startTime = startTime;
			this.endTime = endTime;
		}

		public string StartTimestamp
		{
			get
			{
				return FLVFile.GetTimeStamp(this.startTime);
			}
		}

		public string EndTimestamp
		{
			get
			{
				return FLVFile.GetTimeStamp(this.endTime);
			}
		}

		public string DifferenceTimestamp
		{
			get
			{
				return FLVFile.GetTimeStamp(this.difference);
			}
		}
	}
}
