/*
 * Shifts back by a fixed amount the timestamps of tags whose input timestamp lies in an inclusive
 * time window, and leaves tags outside the window unchanged.
 */
using QuanoNex.ScriptData;

namespace QuanoNex.FLVOperations
{
    public class CollapseGapFLV : CopyFLV
    {
        long startTime;
        long endTime;
        long gap;
        public CollapseGapFLV(string inputFile, string outputFile,
            long startTime, long endTime, long gap)
            : base(inputFile, outputFile)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.gap = gap;
        }

        public override FLVTag ProcessTag(FLVTag tag)
        {
            // The window test uses the timestamp before shifting: with window 1000 to 2000 and gap
            // 300, 1500 becomes 1200 and 2500 stays.
            if (tag.timeStamp >= startTime && tag.timeStamp <= endTime)
                tag.timeStamp -= gap;
            return tag;
        }
    }
}
