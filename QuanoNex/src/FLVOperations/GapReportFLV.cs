/*
 * Reads an FLV file without writing anything and reports timestamp faults: each drop below the
 * previous tag's timestamp, and each forward jump larger than the tolerance, with the indexes of
 * both tags. ReadFLV.PerformTask passes the tags in order to ProcessTag, which compares each one
 * with the previous timestamp and index kept in fields. The lists are read through the properties
 * after PerformTask returns.
 */
using System.Collections.Generic;
using QuanoNex.ScriptData;


namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for GapReportFLV.
	/// </summary>
	public class GapReportFLV : ReadFLV
	{
		private long lastTimeStamp = 0;
		private long lastIndex = 0;
		private long gapTolerance = 1200; //ms
		private List<FLVGap> allGaps = new List<FLVGap>();
		private List<FLVBackwardTimestamp> allBackwardTimestamps = new List<FLVBackwardTimestamp>();

		public GapReportFLV(string inputFileName) : base(inputFileName)
		{
			
		}

		public override FLVHeader ProcessHeader(FLVHeader header)
		{
			return header;
		}
	
		public override FLVTag ProcessTag(FLVTag tag)
		{
			// The previous timestamp and index both start at 0, so a first tag stamped 1500 ms is
			// reported as a gap from index 0.
			long timeDiff = tag.timeStamp - lastTimeStamp;
			if (timeDiff < 0) // check for backward timestamp
			{
				FLVBackwardTimestamp reportEntry = new FLVBackwardTimestamp(lastTimeStamp, tag.timeStamp);
				allBackwardTimestamps.Add(reportEntry);
			}

			if (timeDiff > gapTolerance) // check for gap
			{
				FLVGap reportEntry = new FLVGap(lastTimeStamp,tag.timeStamp,lastIndex,tag.index);
				allGaps.Add(reportEntry);
			}

			lastTimeStamp = tag.timeStamp;
			lastIndex = tag.index;
			return tag;
		}

		public List<FLVGap> AllGaps
		{
			get
			{
				return allGaps;
			}
		}

		public List<FLVBackwardTimestamp> AllBackwardTimestamps
		{
			get
			{
				return allBackwardTimestamps;
			}
		}
	}
}
