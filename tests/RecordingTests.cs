/*
 * Tests check that a Recording built from an archive and a workspace reads its indexstream into
 * users, speaking instances, layouts, length and creation date. They also check that it refuses
 * archives lacking an indexstream or made by an unknown server, zips its files back out, and
 * parses the indexstream again when that file is replaced. Archives and FLV tags come from
 * builders in the RecordingFiles base class, and each test works on its own extracted copy.
 */
using System.IO;
using System.Linq;
using RalnoRa;
using Xunit;

namespace Tests
{
    public class RecordingTests : RecordingFiles
    {
        [Fact]
        public void OpensArchiveAndReadsIndexstream()
        {
            // The camera file holds 10000 of video, which the recording places from 1000 to 11000
            // and credits to the first user.
            Recording recording = new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5"), "cameraVoip_1_1.flv", Videos(0, 10000, 100)), Workspace);

            Assert.Equal(new[] { "Ann", "Bob" }, recording.RecordingUsers.Select(u => u.Name));
            Assert.Equal(new[] { 1, 2 }, recording.RecordingUsers.Select(u => u.Id));
            SpeakingInstance instance = Assert.Single(recording.AllSpeakingInstances);
            Assert.Equal("cameraVoip_1_1", instance.FileName);
            Assert.Equal(1000, instance.StartTime);
            Assert.Equal(11000, instance.EndTime);
            Assert.Same(recording.RecordingUsers[0], instance.StreamPublisher);
            Assert.Equal(new[] { "L1", "L2" }, recording.AllLayouts.Select(l => l.LayoutId));
            Assert.Equal(5000, recording.AllLayouts[1].CreateTime);
            Assert.Equal(20000, recording.RecordingLength);
            Assert.Equal("Mon Aug 03 10:00:00 2026", recording.RecordingCreationDate);
            Assert.Equal(2, recording.AllFLVFiles.Count);

            // The same stream name is added at 12000 and removed at 15000, so a second speaking
            // instance appears beside the first instead of extending it.
            Recording spokenTwice = new Recording(Archive("twice", "indexstream.flv", Indexstream("FMS 3.5",
                PlayEvent(12000, "StreamManagerId_Mainstream", Str("streamAdded"), Stream("cameraVoip_1_1", 1)),
                PlayEvent(15000, "StreamManagerId_Mainstream", Str("streamRemoved"), Stream("cameraVoip_1_1", 1)))), Workspace);
            // The first instance keeps its end of 11000, and the second ends at its streamRemoved
            // time of 15000.
            Assert.Equal(new double[] { 11000, 15000 }, spokenTwice.AllSpeakingInstances.Select(s => s.EndTime));
        }

        [Fact]
        public void RefusesArchiveWithoutIndexstreamOrFromAnotherServer()
        {
            string noIndexstream = Archive("none", "mainstream.flv", Indexstream("FMS 3.5"));
            // Without a file named indexstream.flv the constructor throws, even though the other
            // file carries valid indexstream content.
            Assert.Throws<InvalidRecordingException>(() => new Recording(noIndexstream, Workspace));

            string otherServer = Archive("other", "indexstream.flv", Indexstream("Other 1.0"));
            InvalidRecordingException error = Assert.Throws<InvalidRecordingException>(() => new Recording(otherServer, Workspace));
            // The rejected creator name appears in the exception message.
            Assert.Contains("Other 1.0", error.Message);

            // An AMS creator is accepted as well as FMS.
            Assert.NotNull(new Recording(Archive("ams", "indexstream.flv", Indexstream("AMS 5.0")), Workspace).Indexstream);
        }

        [Fact]
        public void GenerateOutputZipsEveryFile()
        {
            Recording recording = new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 4.0"), "notes.xml", new byte[] { 60, 97, 47, 62 }), Workspace);
            string output = Path.Combine(Folder, "out.zip");

            recording.GenerateOutput(output);

            // Entry names are sorted first, so the check does not depend on zip entry order.
            Assert.Equal(new[] { "indexstream.flv", "notes.xml" }, ZipEntries(output).OrderBy(n => n));
        }

        [Fact]
        public void UpdateFileReplacesFileAndReadsIndexstreamAgain()
        {
            Recording recording = new Recording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5"), "notes.xml", new byte[] { 1 }), Workspace);
            // AllFiles holds full paths into the extracted folder, which is why the match is on
            // the suffix.
            string notes = recording.AllFiles.Single(f => f.EndsWith("notes.xml"));
            string newNotes = Path.Combine(Folder, "new.xml");
            File.WriteAllBytes(newNotes, new byte[] { 2, 3 });
            string newIndexstream = Path.Combine(Folder, "indexstream.flv");
            WriteFLV(newIndexstream, new[] { Data(0, "onMetaData", Ecma("createdby", Str("FMS 3.5"))), PlayEvent(0, "userCreated", Obj("fullName", Str("Cy"), "id", Num(3))), Data(9000, "playEvent", Str("__stop__"), Num(9000)) });

            recording.UpdateFile(notes, newNotes);
            // Replacing the indexstream makes the recording parse the new file: the __stop__ event
            // at 9000 sets the length, and Cy is then the only user.
            recording.UpdateFile(recording.Indexstream.FilePath, newIndexstream);

            Assert.Equal(new byte[] { 2, 3 }, File.ReadAllBytes(notes));
            Assert.Equal(9000, recording.RecordingLength);
            Assert.Equal("Cy", Assert.Single(recording.RecordingUsers).Name);
        }
    }
}
