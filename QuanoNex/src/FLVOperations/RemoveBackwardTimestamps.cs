/*
 * Copies an FLV file while repairing timestamps that go backwards, remembering the last two tags
 * so the earlier one can still be adjusted.
 */
namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for RemoveBackwardTimestamps.
	/// </summary>
	public class RemoveBackwardTimestamps : CopyFLV
	{
		private long lastIndex = 0;
		private long lastTimestamp = 0;
		private FLVTag lastTag = null;
		private FLVTag lastToLastTag = null;

		public RemoveBackwardTimestamps(string inputFile, string outputFile) : base(inputFile, outputFile)
		{
		}

		public override FLVTag ProcessTag(FLVTag tag)
		{
			long timeDiff = tag.timeStamp - lastTimestamp;
			
			if (timeDiff < 0) // if its a backward timestamp
			{
				long gap = lastToLastTag != null ? tag.timeStamp - lastToLastTag.timeStamp : -1;
				// The previous tag is not yet written, because CopyFLV writes tags three steps
				// late, so lowering it to the time of the tag two back still reaches the output;
				// otherwise the new tag is raised to the previous time.
				if (gap >= 0) lastTag.timeStamp = lastToLastTag.timeStamp;
				else tag.timeStamp = lastTimestamp;
			}
			
			lastIndex = tag.index;
			lastTimestamp = tag.timeStamp;

			lastToLastTag = lastTag;
			lastTag = tag;
			return tag; 
		}
	}
}
