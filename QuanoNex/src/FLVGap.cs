namespace QuanoNex
{
	/// <summary>
	/// Class that represents a timestamp gap between two tags i.e. difference between 2 tags too big
	/// </summary>
	public struct FLVGap
	{
		private long startTime;
		private long endTime;
		private long startIndex;
		private long endIndex;


		public FLVGap(long startTime, long endTime, long startIndex, long endIndex)
		{
			this.startTime = startTime;
			this.endTime = endTime;
			this.startIndex = startIndex;
			this.endIndex = endIndex;
		}

		public long StartTime { get { return this.startTime; } }
		public long EndTime { get { return this.endTime; } }

		public long TotalGap { get { return endTime - startTime; } }

		public string StartTimeStamp { get { return FLVFile.GetTimeStamp(this.StartTime); } }

		public string EndTimeStamp { get { return FLVFile.GetTimeStamp(this.EndTime); } }

		public string TotalGapTimeStamp { get { return FLVFile.GetTimeStamp(this.TotalGap); } }

		/// <summary>
		/// 1 based index represented by the gap
		/// </summary>
		public long StartIndex
		{
			get { return this.startIndex; }
		}

		/// <summary>
		/// 1 based index represented by the gap
		/// </summary>
		public long EndIndex
		{
			get { return this.endIndex; }
		}
	}
}
