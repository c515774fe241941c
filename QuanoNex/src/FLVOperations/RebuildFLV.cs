/*
 * Copies an FLV file while replacing every tag timestamp with an evenly spaced one, spreading the
 * given time length over the given tag count.
 */
namespace QuanoNex.FLVOperations
{
	/// <summary>
	/// Summary description for RebuildFLV.
	/// </summary>
	public class RebuildFLV:CopyFLV
	{
		long totalTags;
		long timeLength; // in milliseconds
		double averageGap;
		double nextTimestamp = 0;

		public RebuildFLV(string inputFile, string outputFile, long totalTags, long timeLength) : base(inputFile, outputFile)
		{
			this.totalTags = totalTags;
			this.timeLength = timeLength;
			// For example, 3000 ms over 4 tags gives 750 ms steps, so the tags are stamped 0, 750,
			// 1500 and 2250.
			averageGap = (double)timeLength / totalTags;
		}

		public override FLVTag ProcessTag(FLVTag tag)
		{
			tag.timeStamp = (long) nextTimestamp;
			nextTimestamp = nextTimestamp + averageGap;
			return tag;
		}

	}
}
