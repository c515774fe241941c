/*
 * Tests drive RepairAssistant over recordings built from archives. Constructing it runs a general
 * repair that adds missing files. Separate calls fix camera timestamps, rebuild streams from
 * pacing ticks, drop pod events for layouts not yet added, strip single pointers from large share
 * pod files, and merge an MP3 with a telephony event into the indexstream. Results are checked by
 * reading the repaired FLV files back with the library's gap, duration and tag readers, and by
 * inspecting the recording's repair errors. Several repairs leave mainstream.flv as a byte copy of
 * the indexstream.
 */
using System.IO;
using System.Linq;
using QuanoNex;
using QuanoNex.FLVOperations;
using QuanoNex.ScriptData;
using RalnoRa;
using RalnoRa.Repair;
using Xunit;

namespace Tests
{
    public class RepairTests : RecordingFiles
    {
        /// <summary>
        /// Repaired files are looked up by name inside the recording's extracted folder.
        /// </summary>
        private string FileOf(Recording recording, string name)
        {
            return Path.Combine(recording.ExtractedPath, name);
        }

        [Fact]
        public void GeneralRepairAddsSignatureAndMissingFiles()
        {
            Recording recording = new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5")), Workspace);

            // Construction alone runs the general repair; the instance itself is not kept.
            new RepairAssistant(recording);

            foreach (string name in new[] { "_signature.txt", "document-metadata.xml", "mainstream.flv" })
                Assert.Contains(FileOf(recording, name), recording.AllFiles);
            // The added mainstream.flv is a byte-for-byte copy of the indexstream.
            Assert.Equal(File.ReadAllBytes(recording.Indexstream.FilePath), File.ReadAllBytes(FileOf(recording, "mainstream.flv")));

            // When mainstream.flv and document-metadata.xml already exist, the general repair
            // leaves their contents untouched.
            Recording complete = new Recording(Archive("complete", "indexstream.flv", Indexstream("FMS 3.5"), "mainstream.flv", new byte[] { 7 }, "document-metadata.xml", new byte[] { 8 }), Workspace);
            new RepairAssistant(complete);
            Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(FileOf(complete, "mainstream.flv")));
            Assert.Equal(new byte[] { 8 }, File.ReadAllBytes(FileOf(complete, "document-metadata.xml")));
        }

        [Fact]
        public void AudioVideoRepairRemovesBackwardTimestampsAndCollapsesGaps()
        {
            // 10000 expected from 1000 to 11000; the file runs 30000 with a 20000 gap and a backward timestamp.
            FLVTag[] tags = Videos(0, 5000, 100).Concat(new[] { Video(4000) }).Concat(Videos(25000, 30000, 100)).ToArray();
            RepairAssistant assistant = new RepairAssistant(new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5"), "cameraVoip_1_1.flv", tags), Workspace));

            assistant.PerformAudioVideoRepair();

            string camera = FileOf(assistant.Recording, "cameraVoip_1_1.flv");
            GapReportFLV report = new GapReportFLV(camera);
            report.PerformTask();
            Assert.Empty(report.AllBackwardTimestamps);
            Assert.Empty(report.AllGaps);
            // Dropping the backward tag at 4000 and closing the 20000 gap leaves 5000 of video
            // before and 5000 after, so the last tag lands at 10000, the expected length.
            Assert.Equal(10000, ReadTags(camera).Last().TimeStampLong);
            // A stream that could be repaired produces no repair error.
            Assert.Empty(assistant.Recording.AllRepairErrors);
        }

        [Fact]
        public void AudioVideoRepairRebuildsShortStreamAndReportsMissingAndUnknownEnds()
        {
            // cameraVoip_1_1 runs 2000 of its 10000; cameraVoip_2_2 has no end and cameraVoip_3_3 no file.
            string indexstream = "indexstream.flv";
            Recording recording = new Recording(Archive("rec",
                indexstream, Indexstream("FMS 3.5",
                    PlayEvent(12000, "StreamManagerId_Mainstream", Str("streamAdded"), Stream("cameraVoip_2_2", 2)),
                    PlayEvent(13000, "StreamManagerId_Mainstream", Str("streamAdded"), Stream("cameraVoip_3_3", 2))),
                "cameraVoip_1_1.flv", Videos(0, 2000, 100),
                "cameraVoip_2_2.flv", Videos(0, 1000, 100)), Workspace);

            new RepairAssistant(recording).PerformAudioVideoRepair();

            // The short stream's last tag moves from 2000 to 9523, toward its expected 10000.
            Assert.Equal(9523, ReadTags(FileOf(recording, "cameraVoip_1_1.flv")).Last().TimeStampLong);
            // cameraVoip_2_2 has no known end, so its tags are left as written and the stream is
            // reported instead.
            Assert.Equal(1000, ReadTags(FileOf(recording, "cameraVoip_2_2.flv")).Last().TimeStampLong);
            // Errors come in order: first a warning naming the stream without an end, then a
            // missing-file error for the stream that has no file.
            Assert.Equal(2, recording.AllRepairErrors.Count);
            Assert.Equal(ErrorType.Warning, recording.AllRepairErrors[0].ErrorType);
            Assert.Contains("cameraVoip_2_2", recording.AllRepairErrors[0].Message);
            FileMissingRepairError missing = Assert.IsType<FileMissingRepairError>(recording.AllRepairErrors[1]);
            Assert.Equal("cameraVoip_3_3", missing.FileName);
        }

        [Fact]
        public void AggressiveRepairRebuildsOnPacingTicksAndFixesDuration()
        {
            // The video timestamps do not follow the ticks; only the pacingTick values should set
            // the rebuilt times, and the metadata duration of 0 should be rewritten.
            FLVTag[] tags =
            {
                Data(0, "onMetaData", Ecma("duration", Num(0))), Video(50000), Data(0, "pacingTick", Num(1000)),
                Video(7), Video(90000), Data(0, "pacingTick", Num(2000)),
                Video(3), Video(3), Data(0, "pacingTick", Num(9000)), Video(1), Video(1)
            };
            RepairAssistant assistant = new RepairAssistant(new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5"), "cameraVoip_1_1.flv", tags), Workspace));

            assistant.PerformAggressiveAudioVideoRepair();

            string camera = FileOf(assistant.Recording, "cameraVoip_1_1.flv");
            long[] times = ReadTags(camera).Select(t => t.TimeStampLong).ToArray();
            // Tags up to the 1000 tick take 1000, and the three tags from there up to the 2000
            // tick are spread a third apart at 1333, 1666 and 1999. Tags after that stay at 1999
            // through the 9000 tick, and the last two take 2000.
            Assert.Equal(new long[] { 1000, 1000, 1000, 1333, 1666, 1999, 1999, 1999, 1999, 2000, 2000 }, times);
            ReadFLVDuration duration = new ReadFLVDuration(camera);
            duration.PerformTask();
            // The metadata duration now reads 2 seconds, matching the last tag at 2000.
            Assert.Equal(2.0, duration.Duration);

            string input = Path.Combine(Folder, "ticks.flv");
            string output = Path.Combine(Folder, "rebuilt.flv");
            WriteFLV(input, new[] { Data(0, "pacingTick", Num(1000)), Video(5), Data(0, "pacingTick", Num(2000)), Video(9) });
            // The single tag between ticks 1000 and 2000 lands halfway, at 1500, and the trailing
            // tag takes the last tick time.
            new RebuildFLV1(input, output).PerformTask();
            Assert.Equal(new long[] { 1000, 1500, 2000, 2000 }, ReadTags(output).Select(t => t.TimeStampLong));
        }

        [Fact]
        public void PlaybackFreezeRepairRemovesPodEventsOfLayoutsNotThereYet()
        {
            // podMoved and podSized on L2 come before its podAdded at 6000, and podRemoved names
            // L9, which is never added. The chatMessage is not a pod event and must survive.
            Recording recording = new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5",
                PlayEvent(4000, "podMoved", Str("L2")),
                PlayEvent(5000, "podSized", Str("L2")),
                PlayEvent(6000, "podAdded", Str("L2")),
                PlayEvent(6500, "podRemoved", Str("L9")),
                PlayEvent(7000, "chatMessage", Str("L9")))), Workspace);
            RepairAssistant assistant = new RepairAssistant(recording);

            assistant.PerformPlaybackFreezeRepair();

            string indexstream = recording.Indexstream.FilePath;
            Assert.DoesNotContain("podMoved", EventNames(indexstream));
            Assert.DoesNotContain("podSized", EventNames(indexstream));
            Assert.DoesNotContain("podRemoved", EventNames(indexstream));
            Assert.Contains("podAdded", EventNames(indexstream));
            Assert.Contains("chatMessage", EventNames(indexstream));
            // After the repair, the mainstream copy matches the edited indexstream.
            Assert.Equal(File.ReadAllBytes(indexstream), File.ReadAllBytes(FileOf(recording, "mainstream.flv")));
        }

        [Fact]
        public void SharePodRepairRemovesSinglePointersFromLargeFtcontentFiles()
        {
            // ftcontent1 is the large file, and ftcontent2 is a small file carrying the same
            // single-pointer message.
            FLVTag[] tags =
            {
                Video(0, 100000),
                Data(100, "onMessage", Num(1), Str("setPointerSo"), Arr(Num(5))),
                Data(200, "onMessage", Num(1), Str("setPointerSo"), Arr(Num(5), Num(6))),
                Data(300, "onMessage", Num(1), Str("setZoomSo"), Arr(Num(5)))
            };
            FLVTag[] smallTags = { Video(0), Data(100, "onMessage", Num(1), Str("setPointerSo"), Arr(Num(5))), Video(200) };
            RepairAssistant assistant = new RepairAssistant(new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5"), "ftcontent1.flv", tags, "ftcontent2.flv", smallTags), Workspace));

            assistant.RemovePointerFromSharePods();

            // Only the setPointerSo with one pointer, at 100, is removed; the two-pointer message
            // at 200 and the setZoomSo at 300 stay.
            Assert.Equal(new long[] { 0, 200, 300 }, ReadTags(FileOf(assistant.Recording, "ftcontent1.flv")).Select(t => t.TimeStampLong));
            // The small file keeps all three of its tags.
            Assert.Equal(3, ReadTags(FileOf(assistant.Recording, "ftcontent2.flv")).Count);
        }

        [Fact]
        public void AudioIntegrationAddsMP3AndTelephonyEvent()
        {
            string mp3 = Path.Combine(Folder, "call.mp3");
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(mp3, new byte[] { 0xFF, 0xFB });
            FLVTag[] telephony = { PlayEvent(2000, "telephonyRecordingStarted"), PlayEvent(2500, "telephonyRecordingStopped"), PlayEvent(4000, "chatMessage") };
            RepairAssistant assistant = new RepairAssistant(new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5", telephony)), Workspace));

            // Passing true removes the existing telephony start and stop events while the MP3 is
            // added at 4500.
            assistant.PerformAudioIntegration(mp3, 4500, true);

            Recording recording = assistant.Recording;
            string output = Path.Combine(Folder, "out.zip");
            recording.GenerateOutput(output);
            // The MP3 is packaged into the output archive under its own file name.
            Assert.Contains("call.mp3", ZipEntries(output));
            FLVTag[] tags = ReadTags(recording.Indexstream.FilePath).ToArray();
            int added = tags.ToList().FindIndex(t => t.TimeStampLong == 4500);
            // The new tag is inserted in time order, so the tag following the one at 4500 is at
            // 5000 instead of it being appended at the end.
            Assert.Equal(5000, tags[added + 1].TimeStampLong);
            // The inserted tag's second script value is an object whose fourth property names the
            // MP3 file.
            SCRIPTDATAOBJECT download = (SCRIPTDATAOBJECT)tags[added].ScriptData.Values[1].MyScriptDataValue;
            Assert.Equal("call.mp3", ((SCRIPTDATASTRING)download.ObjectProperties[3].PropertyData.MyScriptDataValue).StringData);
            // With removal on, the only telephony event left is the added
            // telephonyRecordingStarted.
            Assert.Equal(new[] { "telephonyRecordingStarted" }, EventNames(recording.Indexstream.FilePath).Where(n => n.StartsWith("telephony")));
            Assert.Equal(File.ReadAllBytes(recording.Indexstream.FilePath), File.ReadAllBytes(Path.Combine(recording.ExtractedPath, "mainstream.flv")));

            RepairAssistant keeping = new RepairAssistant(new Recording(Archive("keep", "indexstream.flv", Indexstream("FMS 3.5", telephony)), Workspace));
            keeping.PerformAudioIntegration(mp3, 4500, false);
            // With removal off, the original start and stop events stay beside the added one,
            // giving three.
            Assert.Equal(3, EventNames(keeping.Recording.Indexstream.FilePath).Count(n => n.StartsWith("telephony")));

            RepairAssistant atEnd = new RepairAssistant(new Recording(Archive("end", "indexstream.flv", Indexstream("FMS 3.5")), Workspace));
            atEnd.PerformAudioIntegration(mp3, 20000, false);
            // At time 20000 the added telephonyRecordingStarted ends up as the last event.
            Assert.Equal("telephonyRecordingStarted", EventNames(atEnd.Recording.Indexstream.FilePath).Last());
        }
    }
}
