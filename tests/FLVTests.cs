/*
 * Runs the FLV timestamp editors on a five-tag file (videos at 0, 100, 5000 and 9000, an
 * onCuePoint script tag at 5100) and checks the times each one writes. It then reads that file
 * with the light reader and replaces one tag's data. A second test rewrites the duration of an
 * onMetaData tag that holds non-ASCII string bytes and expects the tag bytes back unchanged.
 */
using System.IO;
using System.Linq;
using QuanoNex;
using QuanoNex.FLVOperations;
using Xunit;

namespace Tests
{
    public class FLVTests : RecordingFiles
    {
        private long[] Times(string path)
        {
            return ReadTags(path).Select(t => t.TimeStampLong).ToArray();
        }

        [Fact]
        public void EditsTimestampsReadsLightAndSetsRawData()
        {
            Directory.CreateDirectory(Folder);
            string input = Path.Combine(Folder, "in.flv");
            string output = Path.Combine(Folder, "out.flv");
            WriteFLV(input, new[] { Video(0), Video(100), Video(5000), Data(5100, "onCuePoint", Num(1)), Video(9000) });

            new AddGapFLV(input, output, 2, 3, 500).PerformTask();
            // Only the second and third tags move, by 500 each: 100 becomes 600 and 5000 becomes
            // 5500. The script tag keeps 5100, so it ends up earlier than the tag before it.
            Assert.Equal(new long[] { 0, 600, 5500, 5100, 9000 }, Times(output));

            new CollapseGapFLV(input, output, 5000, 5100, 4000).PerformTask();
            // Tags from 5000 to 5100 move back by 4000 (5000 to 1000, 5100 to 1100); 9000 lies
            // outside that range and keeps its time.
            Assert.Equal(new long[] { 0, 100, 1000, 1100, 9000 }, Times(output));

            GapReportFLV report = new GapReportFLV(input);
            report.PerformTask();
            // The gaps are 5000 - 100 = 4900 and 9000 - 5100 = 3900.
            Assert.Equal(new long[] { 4900, 3900 }, report.AllGaps.Select(g => g.TotalGap));
            new CollapseAllGapsFLV(input, output, 0, 0, report).PerformTask();
            // Closing every gap moves each tag back by the sum of the gaps before it: 5000 - 4900
            // = 100, 5100 - 4900 = 200, 9000 - 4900 - 3900 = 200.
            Assert.Equal(new long[] { 0, 100, 100, 200, 200 }, Times(output));

            FLVFile light = FLVFileOperation.ReadFLVFileLight(input);
            // GetTag counts from 1 here, so tag 4 is the onCuePoint tag; the light read leaves the
            // video tag's data null but keeps both parsed data and bytes for the script tag.
            Assert.Null(light.GetTag(1).TagData);
            Assert.Equal("onCuePoint", ((QuanoNex.ScriptData.SCRIPTDATASTRING)light.GetTag(4).ScriptData.Name.MyScriptDataValue).StringData);
            Assert.NotEmpty(light.GetTag(4).TagData);

            FLVTag tag = light.GetTag(4);
            tag.SetRawTagData(new byte[] { 1, 2, 3 });
            Assert.Null(tag.ScriptData);
            Assert.Equal(new byte[] { 1, 2, 3 }, tag.TagData);
            Assert.Equal("3", tag.TagLength);
        }

        [Fact]
        public void ModifyingDurationKeepsStringBytesAbove127()
        {
            Directory.CreateDirectory(Folder);
            string input = Path.Combine(Folder, "in.flv");
            string output = Path.Combine(Folder, "out.flv");
            // onMetaData { duration: 2.0, title: "Jos" + UTF-8 e-acute, notes: long string of it }
            byte[] metaData =
            {
                2, 0, 10, 0x6F, 0x6E, 0x4D, 0x65, 0x74, 0x61, 0x44, 0x61, 0x74, 0x61, 8, 0, 0, 0, 3,
                0, 8, 0x64, 0x75, 0x72, 0x61, 0x74, 0x69, 0x6F, 0x6E, 0, 0x40, 0, 0, 0, 0, 0, 0, 0,
                0, 5, 0x74, 0x69, 0x74, 0x6C, 0x65, 2, 0, 5, 0x4A, 0x6F, 0x73, 0xC3, 0xA9,
                0, 5, 0x6E, 0x6F, 0x74, 0x65, 0x73, 12, 0, 0, 0, 2, 0xC3, 0xA9, 0, 0, 9
            };
            WriteFLV(input, new[] { FLVFileOperation.CreateFLVTag(18, 0, metaData, 0), Video(0), Video(100), Video(200) });

            new ModifyFLVDuration(input, output, 2000).PerformTask();

            // The expected output is the input byte for byte, so any change to the two-byte
            // characters in title or notes, or to the stored duration, fails the comparison.
            Assert.Equal(metaData, ReadTags(output)[0].TagData);
        }
    }
}
