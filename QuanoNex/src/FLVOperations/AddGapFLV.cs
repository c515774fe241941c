/*
 * Shifts the timestamps of tags whose index lies in an inclusive range forward by a fixed amount,
 * and leaves every other tag unchanged.
 */
using QuanoNex.ScriptData;

namespace QuanoNex.FLVOperations
{
    public class AddGapFLV : CopyFLV
    {
        long startIndex;
        long endIndex;
        long gap;

        public AddGapFLV(string inputFile, string outputFile, long startIndex, long endIndex, long gap) : base(inputFile, outputFile)
        {
            this.startIndex = startIndex;
            this.endIndex = endIndex;
            this.gap = gap;
        }

        public override FLVTag ProcessTag(FLVTag tag)
        {
            // Both ends are inclusive: with range 5..7 and gap 100, tags 5, 6 and 7 each gain 100.
            if (tag.index >= startIndex && tag.index <= endIndex)
                tag.timeStamp += gap;
            return tag;
        }
    }
}
