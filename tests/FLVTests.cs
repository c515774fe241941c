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
            Assert.Equal(new long[] { 0, 600, 5500, 5100, 9000 }, Times(output));

            new CollapseGapFLV(input, output, 5000, 5100, 4000).PerformTask();
            Assert.Equal(new long[] { 0, 100, 1000, 1100, 9000 }, Times(output));

            GapReportFLV report = new GapReportFLV(input);
            report.PerformTask();
            Assert.Equal(new long[] { 4900, 3900 }, report.AllGaps.Select(g => g.TotalGap));
            new CollapseAllGapsFLV(input, output, 0, 0, report).PerformTask();
            Assert.Equal(new long[] { 0, 100, 100, 200, 200 }, Times(output));

            FLVFile light = FLVFileOperation.ReadFLVFileLight(input);
            Assert.Null(light.GetTag(1).TagData);
            Assert.Equal("onCuePoint", ((QuanoNex.ScriptData.SCRIPTDATASTRING)light.GetTag(4).ScriptData.Name.MyScriptDataValue).StringData);
            Assert.NotEmpty(light.GetTag(4).TagData);

            FLVTag tag = light.GetTag(4);
            tag.SetRawTagData(new byte[] { 1, 2, 3 });
            Assert.Null(tag.ScriptData);
            Assert.Equal(new byte[] { 1, 2, 3 }, tag.TagData);
            Assert.Equal("3", tag.TagLength);
        }
    }
}
