/*
 * Base class that builds recording files for the tests, each instance working in a fresh folder
 * under the temporary path that Dispose deletes. Str, Num, Obj, Ecma and Arr build AMF0 values.
 * Data serializes a name and values into a script tag (type 18), Video makes a zero-filled video
 * tag (type 9), and Indexstream strings them into a small meeting. WriteFLV puts tags behind an
 * FLV header, ReadTags and EventNames read them back, and Archive zips a folder of written files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using QuanoNex;
using QuanoNex.ScriptData;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Writes FLV files (header, tags, AMF0 script data through ScriptDataOperator) and zips them
    /// into recording archives, each test in a folder of its own.
    /// </summary>
    public class RecordingFiles : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder; nothing here
        /// creates it, so a test that never creates it makes Dispose throw
        /// DirectoryNotFoundException.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "jalnolix-tests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        protected string Workspace { get { return Path.Combine(Folder, "workspace"); } }

        #region Script data
        public static SCRIPTDATAVALUE Str(string text)
        {
            return new SCRIPTDATAVALUE(MYSCRIPTDATATYPE.SCRIPTDATASTRING, new SCRIPTDATASTRING(text));
        }

        public static SCRIPTDATAVALUE Num(double value)
        {
            return new SCRIPTDATAVALUE(MYSCRIPTDATATYPE.DOUBLE, new DOUBLE(value));
        }

        /// <summary>An object from alternating property names and values.</summary>
        public static SCRIPTDATAVALUE Obj(params object[] namesAndValues)
        {
            return new SCRIPTDATAVALUE(MYSCRIPTDATATYPE.SCRIPTDATAOBJECT, new SCRIPTDATAOBJECT(Properties(namesAndValues), new SCRIPTDATAOBJECTEND()));
        }

        public static SCRIPTDATAVALUE Ecma(params object[] namesAndValues)
        {
            return new SCRIPTDATAVALUE(MYSCRIPTDATATYPE.SCRIPTDATAECMAARRAY, new SCRIPTDATAECMAARRAY(Properties(namesAndValues)));
        }

        public static SCRIPTDATAVALUE Arr(params SCRIPTDATAVALUE[] values)
        {
            return new SCRIPTDATAVALUE(MYSCRIPTDATATYPE.SCRIPTDATASTRICTARRAY, new SCRIPTDATASTRICTARRAY((uint)values.Length, values));
        }

        /// <summary>
        /// Names and values alternate, so an odd count throws IndexOutOfRangeException at the last
        /// name. The pairs keep their order, which EventNames relies on.
        /// </summary>
        private static List<SCRIPTDATAOBJECTPROPERTY> Properties(object[] namesAndValues)
        {
            List<SCRIPTDATAOBJECTPROPERTY> properties = new List<SCRIPTDATAOBJECTPROPERTY>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                properties.Add(new SCRIPTDATAOBJECTPROPERTY(new SCRIPTDATASTRING((string)namesAndValues[i]), (SCRIPTDATAVALUE)namesAndValues[i + 1]));
            return properties;
        }
        #endregion

        #region Tags
        public static FLVTag Data(long time, string name, params SCRIPTDATAVALUE[] values)
        {
            byte[] data = new ScriptDataOperator().WriteScriptData(new SCRIPTDATA(Str(name), values.ToList()));
            return FLVFileOperation.CreateFLVTag(18, time, data, 0);
        }

        /// <summary>A playEvent whose first value is the event object {id, name, time}.</summary>
        public static FLVTag PlayEvent(long time, string eventName, params SCRIPTDATAVALUE[] values)
        {
            // The event object's properties are id, name and time in this order, and EventNames
            // reads property 1 to get the name back; id is 1 and time repeats the tag time.
            return Data(time, "playEvent", new[] { Obj("id", Num(1), "name", Str(eventName), "time", Num(time)) }.Concat(values).ToArray());
        }

        public static FLVTag Video(long time, int size = 4)
        {
            return FLVFileOperation.CreateFLVTag(9, time, new byte[size], 0);
        }

        public static IEnumerable<FLVTag> Videos(long from, long to, long step)
        {
            // Both ends are included: Videos(0, 2000, 100) gives 21 tags, at 0, 100, ..., 2000. A
            // step of zero or less never ends.
            for (long time = from; time <= to; time += step) yield return Video(time);
        }

        public static SCRIPTDATAVALUE Stream(string name, int publisherId)
        {
            return Arr(Obj("streamId", Str("s" + publisherId), "streamName", Str("/" + name), "streamPublisherID", Num(publisherId)));
        }

        /// <summary>
        /// An indexstream with two users, two layouts (L1 at 0, L2 at 5000), cameraVoip_1_1 spoken by
        /// user 1 from 1000 to 11000 and a stop at 20000, followed by the given tags.
        /// </summary>
        public static IEnumerable<FLVTag> Indexstream(string createdBy, params FLVTag[] more)
        {
            // Tags in more go after the 11000 removal and before the stop, in the given order and
            // whatever their times, so a PlayEvent at 4000 follows the one at 11000. The stop
            // tag's first value is a string, so EventNames skips it, as it skips onMetaData.
            return new[]
            {
                Data(0, "onMetaData", Ecma("createdby", Str(createdBy), "creationdate", Str("Mon Aug 03 10:00:00 2026"))),
                PlayEvent(0, "userManagerSerialized", Obj("users", Obj("u1", Obj("fullName", Str("Ann"), "role", Str("owner"), "id", Num(1))))),
                PlayEvent(0, "layoutManagerSerialized", Obj("layouts", Obj("L1", Obj("index", Num(0), "name", Str("Sharing"))))),
                PlayEvent(500, "userCreated", Obj("fullName", Str("Bob"), "role", Str("viewer"), "id", Num(2))),
                PlayEvent(1000, "StreamManagerId_Mainstream", Str("streamAdded"), Stream("cameraVoip_1_1", 1)),
                PlayEvent(5000, "layoutAdded", Str("L2"), Obj("index", Num(1), "name", Str("Discussion"))),
                PlayEvent(11000, "StreamManagerId_Mainstream", Str("streamRemoved"), Stream("cameraVoip_1_1", 1)),
            }.Concat(more).Concat(new[] { Data(20000, "playEvent", Str("__stop__"), Num(20000)) });
        }
        #endregion

        #region Files
        public static void WriteFLV(string path, IEnumerable<FLVTag> tags)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // FLV header: signature FLV, version 1, flags 5 (audio and video present), header
                // size 9, then the 4-byte previous tag size of 0 that comes before the first tag.
                writer.Write(new byte[] { (byte)'F', (byte)'L', (byte)'V', 1, 5, 0, 0, 0, 9, 0, 0, 0, 0 });
                foreach (FLVTag tag in tags) FLVFileOperation.WriteTag(writer, tag);
            }
        }

        public static List<FLVTag> ReadTags(string path)
        {
            return FLVFileOperation.ReadFLVFile(path).FLVTags;
        }

        /// <summary>The names of the playEvents in an FLV file, in order.</summary>
        public static List<string> EventNames(string path)
        {
            // Only tags whose first value is an object count. Their second property is cast to a
            // string, so it must be the name that PlayEvent writes there.
            return ReadTags(path).Where(t => t.ScriptData != null && t.ScriptData.Values.Count > 0 && t.ScriptData.Values[0].MyScriptDataValue is SCRIPTDATAOBJECT)
                .Select(t => ((SCRIPTDATASTRING)((SCRIPTDATAOBJECT)t.ScriptData.Values[0].MyScriptDataValue).ObjectProperties[1].PropertyData.MyScriptDataValue).StringData).ToList();
        }

        /// <summary>
        /// Zips files given as alternating names and contents (tags for an FLV file, else bytes)
        /// into {Folder}/{name}.zip.
        /// </summary>
        protected string Archive(string name, params object[] namesAndContents)
        {
            string folder = Path.Combine(Folder, "files-" + name);
            Directory.CreateDirectory(folder);
            for (int i = 0; i < namesAndContents.Length; i += 2)
            {
                string path = Path.Combine(folder, (string)namesAndContents[i]);
                // A byte array is written as it is; anything else must be a sequence of tags and
                // becomes an FLV file.
                if (namesAndContents[i + 1] is byte[]) File.WriteAllBytes(path, (byte[])namesAndContents[i + 1]);
                else WriteFLV(path, (IEnumerable<FLVTag>)namesAndContents[i + 1]);
            }
            string zip = Path.Combine(Folder, name + ".zip");
            // Not recursive and with no filter, so every file directly in the folder becomes a
            // top-level entry named after the file.
            new FastZip().CreateZip(zip, folder, false, null);
            return zip;
        }

        public static List<string> ZipEntries(string zip)
        {
            using (ZipFile zipFile = new ZipFile(zip))
                return zipFile.Cast<ZipEntry>().Select(e => e.Name).ToList();
        }
        #endregion
    }
}
