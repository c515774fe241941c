/*
 * Embeds an external MP3 as a telephony recording in the archive. The MP3 is included in the
 * archive, older telephonyRecordingStarted and telephonyRecordingStopped events can be stripped
 * from the indexstream, and a new playEvent tag naming the MP3 is inserted before the first tag
 * later than the chosen time. The indexstream is then rewritten and copied over the mainstream.
 * GetTelephonyTag builds that tag's script data, with the MP3's file name in both the download
 * address and the fileName property, and serializes it into an FLV script-data tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuanoNex.ScriptData;
using QuanoNex;

namespace RalnoRa.Repair.AudioIntegration
{
    public class AudioIntegrator
    {
        private Recording _recording;
       
        public AudioIntegrator(Recording recording)
        {
            _recording = recording;
        }

        public void IntegrateMP3Audio(string mp3AudioFile, double timeToEmbedAt, bool removeExistingEntries)
        {
            //File will be copied in original archive directory.
            //1. Include it in the main archive folder.
            _recording.IncludeFile(mp3AudioFile);
            // Only the bare file name, without its folder, is written into the new tag.
            string audioFileName = Path.GetFileName(mp3AudioFile);
            //Search the insertion point in indexstream.
            RecordingFLVFile indexstream = _recording.Indexstream;
            // Loading only when needed avoids reading an indexstream that is already loaded again.
            if (!indexstream.IsFileLoaded) indexstream.LoadFLV();
            //This file can be enormous.
            //2. Remove existing telephony recording events from the indexstream.
            if (removeExistingEntries)
            {
                List<FLVTag> alltagsToRemove = new List<FLVTag>();
                foreach (FLVTag tag in indexstream.FLVFile.FLVTags)
                {
                    if (tag.TagType == "Data" && tag.ScriptData != null)
                    {
                        try
                        {
                            string name = ((SCRIPTDATASTRING)tag.ScriptData.Name.MyScriptDataValue).StringData;
                            if (name == "playEvent")
                            {
                                // The player name is read by position, from the second property of
                                // the first value. Tags that are not shaped this way throw, and
                                // the empty catch keeps them.
                                string playerName = ((SCRIPTDATASTRING)(tag.ScriptData.Values[0].MyScriptDataValue as SCRIPTDATAOBJECT).ObjectProperties[1].PropertyData.MyScriptDataValue).StringData;
                                if (playerName == "telephonyRecordingStarted" || playerName == "telephonyRecordingStopped")
                                {
                                    alltagsToRemove.Add(tag);
                                }
                            }
                        }
                        catch { }
                    }
                }

                // Matching tags are removed after the scan so the collection is not changed while
                // it is being enumerated.
                foreach (FLVTag tag in alltagsToRemove)
                {
                    indexstream.FLVFile.FLVTags.Remove(tag);
                }
            }
            //New tag is inserted before the first tag that comes after timeToEmbedAt.
            int i=0;
            foreach (FLVTag tag in indexstream.FLVFile.FLVTags)
            {
                // The test is strict. With tags at 0, 1000 and 2000 and timeToEmbedAt 1000, i
                // reaches 2 and the new tag goes before the 2000 tag.
                if (tag.TimeStampLong > timeToEmbedAt)
                {
                    //Need to make this location index. So Insert the FLVTag in the FLVTags collection of FLVFile
                    FLVTag otag = GetTelephonyTag(audioFileName, timeToEmbedAt, i);
                    // The index i is passed both into the tag and as the insertion point, so the
                    // new tag takes over the position of the first later tag.
                    indexstream.FLVFile.InsertTag(otag, i);
                    break;
                }
                i++;
            }
            // If no tag is later than timeToEmbedAt, the new tag goes after the last one.
            if (i == indexstream.FLVFile.FLVTags.Count)
                indexstream.FLVFile.InsertTag(GetTelephonyTag(audioFileName, timeToEmbedAt, i), i);
            // The edited tags reach disk here, and the mainstream is then replaced by the
            // indexstream so both streams match.
            indexstream.ReWriteFLVFile();
            _recording.ReplaceMainstreamWithIndexstream();
            
        }

        /// <summary>
        /// Builds the script data as the string "playEvent" followed by two objects, the first
        /// describing the event and the second where to fetch the audio. It then serializes them
        /// with ScriptDataOperator into the body of a new FLV tag.
        /// </summary>
        private QuanoNex.FLVTag GetTelephonyTag(string audioFileName, double timeToStart, long index)
        {
            QuanoNex.ScriptData.SCRIPTDATASTRING playEvent = new QuanoNex.ScriptData.SCRIPTDATASTRING("playEvent");

            //Objects Inside It.... First Object
            //Now get the objects inside first object....
            QuanoNex.ScriptData.SCRIPTDATAOBJECT obj0;
            // The event object keeps the property order id, name, time, which is the order
            // PlaybackFreezeRepair and the removal step above read by position.
            QuanoNex.ScriptData.DOUBLE id = new QuanoNex.ScriptData.DOUBLE(5000);
            QuanoNex.ScriptData.SCRIPTDATASTRING playerName = new QuanoNex.ScriptData.SCRIPTDATASTRING("telephonyRecordingStarted");
            // The event's inner time is 12 more than the tag's own timestamp: for timeToStart
            // 60000 the tag is stamped 60000 and the event time is 60012.
            QuanoNex.ScriptData.DOUBLE ptime = new QuanoNex.ScriptData.DOUBLE(timeToStart + 12);
            List<QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY> properties0 = new List<QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY>();
            properties0.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("id"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.DOUBLE, id)));
            properties0.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("name"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATASTRING, playerName)));
            properties0.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("time"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.DOUBLE, ptime)));
            obj0 = new QuanoNex.ScriptData.SCRIPTDATAOBJECT(properties0, new QuanoNex.ScriptData.SCRIPTDATAOBJECTEND());

            //Second object....
            QuanoNex.ScriptData.SCRIPTDATAOBJECT obj2;
            // The second object lists adaptorId, downloadHeader, downloadUrl and fileName. All are
            // fixed strings apart from the MP3 file name, which is appended to the download
            // address and also used as fileName.
            QuanoNex.ScriptData.SCRIPTDATASTRING adaptorId = new QuanoNex.ScriptData.SCRIPTDATASTRING("premiere-adaptor");
            QuanoNex.ScriptData.SCRIPTDATASTRING downloadHeader = new QuanoNex.ScriptData.SCRIPTDATASTRING("Authorization=Basic <BASE64_CREDENTIALS>");
            QuanoNex.ScriptData.SCRIPTDATASTRING downloadUrl = new QuanoNex.ScriptData.SCRIPTDATASTRING("https://audio.conferencing.example/audio/"+audioFileName);
            QuanoNex.ScriptData.SCRIPTDATASTRING fileName = new QuanoNex.ScriptData.SCRIPTDATASTRING(audioFileName);
            List<QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY> properties2 = new List<QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY>();
            properties2.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("adaptorId"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATASTRING, adaptorId)));
            properties2.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("downloadHeader"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATASTRING, downloadHeader)));
            properties2.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("downloadUrl"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATASTRING, downloadUrl)));
            properties2.Add(new QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY(new QuanoNex.ScriptData.SCRIPTDATASTRING("fileName"), new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATASTRING, fileName)));
            obj2 = new QuanoNex.ScriptData.SCRIPTDATAOBJECT(properties2, new QuanoNex.ScriptData.SCRIPTDATAOBJECTEND());

                        //All the scriptDataValues inside scriptData
            List<QuanoNex.ScriptData.SCRIPTDATAVALUE> values = new List<QuanoNex.ScriptData.SCRIPTDATAVALUE>();
            values.Add(new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATAOBJECT, obj0));
            values.Add(new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATAOBJECT, obj2));

            // The tag is later created with type 18, script data. Its timestamp is timeToStart
            // cast to long, which drops any fraction, so 1500.9 becomes 1500.
            QuanoNex.ScriptData.SCRIPTDATA scriptData = new SCRIPTDATA(new QuanoNex.ScriptData.SCRIPTDATAVALUE(QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATASTRING, playEvent),values );
            //Now we have the script data object. Convert it into byte array using ScriptDataoperator...
            byte[] data = new ScriptDataOperator().WriteScriptData(scriptData);

            //18 is the FLV tag type for script data.
            return FLVFileOperation.CreateFLVTag(18, (long)timeToStart, data, index);

        }

    }
}
