/*
 * Pulls tag timestamps back to close gaps, in one of two modes chosen by the constructor used. One
 * mode follows a gap report in tag-index order. The other detects, as tags arrive, any jump
 * between consecutive input timestamps that is larger than a tolerance. Both modes keep running
 * totals across ProcessTag calls, so one instance serves a single ordered pass over the tags.
 */
using QuanoNex.ScriptData;

namespace QuanoNex.FLVOperations
{
    public class CollapseAllGapsFLV : CopyFLV
    {
        long startIndex;
        long endIndex;
        GapReportFLV gapReport;

        FLVGap firstGap;
        long gapToAdd = 0;

        int currentGapIndex = 0;

        /// <summary>
        /// -1 marks report mode, so this value cannot serve as a real tolerance.
        /// </summary>
        private long gapTolerance = -1;
        private long lastTimeStamp = 0;
        private long gapToCollapse = 0;


        public CollapseAllGapsFLV(string inputFile, string outputFile,
            long startIndex, long endIndex, GapReportFLV gapReport)
            : base(inputFile, outputFile)
        {
            this.startIndex = startIndex;
            this.endIndex = endIndex;
            this.gapReport = gapReport;

            // With an empty report gapToAdd stays 0, so report mode leaves every timestamp as it
            // was.
            if (gapReport.AllGaps.Count > currentGapIndex)
            {
                firstGap = gapReport.AllGaps[currentGapIndex];
                gapToAdd += firstGap.TotalGap;
            }
            else
            {
                firstGap = new FLVGap(-1, -1, -1, -1);
            }
        }


        public CollapseAllGapsFLV(string inputFile, string outputFile, long gapTolerance)
            : base(inputFile, outputFile)
        {
            this.gapTolerance = gapTolerance;
        }

        public override FLVTag ProcessTag(FLVTag tag)
        {
            if (gapTolerance == -1)
                return CollapseReportedGaps(tag);
            else
                return CollapseGapsAboveTolerance(tag);
        }

        /// <summary>
        /// Example with gaps starting at index 10 (total 500) and 20 (total 300): tags up to 10
        /// keep their time, tags 11 to 20 lose 500, and tags from 21 on lose 800. The tag whose
        /// index equals a gap's StartIndex is shifted by the old total, and the total grows only
        /// after it. A later gap is taken up only on an exact index match.
        /// </summary>
        private FLVTag CollapseReportedGaps(FLVTag tag)
        {
            if (tag.index > firstGap.StartIndex)
            {
                tag.timeStamp -= gapToAdd;

                if (gapReport.AllGaps.Count > currentGapIndex + 1)
                {
                    if (tag.index == gapReport.AllGaps[currentGapIndex + 1].StartIndex)
                    {
                        currentGapIndex++;
                        gapToAdd += gapReport.AllGaps[currentGapIndex].TotalGap;
                    }
                }
            }

            return tag;
        }

        /// <summary>
        /// lastTimeStamp keeps the input time, so each jump is measured between original stamps and
        /// is removed whole. With tolerance 1000, inputs 40 then 5040 both come out as 40.
        /// </summary>
        private FLVTag CollapseGapsAboveTolerance(FLVTag tag)
        {
            long gap = tag.timeStamp - lastTimeStamp;
            if (gap > gapTolerance)
            {
                gapToCollapse += gap;
            }
            lastTimeStamp = tag.timeStamp;

            tag.timeStamp -= gapToCollapse;
            return tag;
        }
    }
}
