/*
 * Removes layout events from the indexstream that would stall playback. A pod event is dropped
 * when its layoutId is absent from the recording's layouts, or when that layout was created at or
 * after the event's time. The scan walks every indexstream tag, reads the event name and time from
 * the first script-data value and the layoutId from the second, and collects offending tags. Only
 * when at least one tag is collected does it remove them, rewrite the indexstream and copy it over
 * the mainstream, so a recording with no such events is left unchanged.
 */
using System;
using System.Collections.Generic;
using QuanoNex;
using System.IO;

namespace RalnoRa.Repair.PlaybackFreeze
{
    public class PlaybackFreezeRepair
    {
        private Recording _recording;

        public PlaybackFreezeRepair(Recording recording)
        {
            _recording = recording;
        }
        public void Repair()
        {
            _recording.WriteLogLine("Starting PlaybackFreeze repair...");
            _recording.WriteLogLine(_recording.AllLayouts.Count.ToString() + " layouts found in recording.");
            _recording.WriteLogLine("Now identifying all problematic events.");
            List<QuanoNex.FLVTag> tagsToBeRemoved = new List<QuanoNex.FLVTag>();
            //Look for pod events whose layoutId is not a valid layout at the time of the event.
            //If the sequence is off, dump them all..
            foreach (FLVTag tag in _recording.Indexstream.FLVFile.FLVTags)
            {
                // Data tags without parsed script data are skipped before any cast.
                if (tag.TagType == "Data" && tag.ScriptData != null)
                {
                    QuanoNex.ScriptData.SCRIPTDATA scriptDataTag = tag.ScriptData;
                    //The tag data is in format scriptDataString(playEvent), scriptDataValue(Object)
                    //Object will contents objectProperties, which has attributes :
                    //Index 0 : id element, with data inside. Not important for us.
                    //Index 1 : name element with playEvent 
                    //Index 2 : time element with time .
                    string playEvent = ((QuanoNex.ScriptData.SCRIPTDATASTRING)scriptDataTag.Name.MyScriptDataValue).StringData;
                    if (playEvent == "playEvent")
                    {
                        // Only events whose first value is an object carry the id, name and time
                        // properties read below; other playEvent shapes are passed over.
                        if (scriptDataTag.Values[0].Type == QuanoNex.ScriptData.MYSCRIPTDATATYPE.SCRIPTDATAOBJECT)
                        {
                            // The time is taken by position as the third property, while the name
                            // below is found by property name, so this relies on time being third.
                            double time = ((QuanoNex.ScriptData.DOUBLE)((QuanoNex.ScriptData.SCRIPTDATAOBJECT)scriptDataTag.Values[0].MyScriptDataValue).ObjectProperties[2].PropertyData.MyScriptDataValue).Value;
                            List<QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY> props = ((QuanoNex.ScriptData.SCRIPTDATAOBJECT)scriptDataTag.Values[0].MyScriptDataValue).ObjectProperties;
                            foreach (QuanoNex.ScriptData.SCRIPTDATAOBJECTPROPERTY prop in props)
                            {
                                string propName = prop.PropertyName.StringData;
                                if (propName == "name")
                                {
                                    string name = ((QuanoNex.ScriptData.SCRIPTDATASTRING)prop.PropertyData.MyScriptDataValue).StringData;
                                    // Only these seven pod events are checked; other playEvent
                                    // names are never removed.
                                    if (name == "podDepthChanged" || name == "podSized" || name == "podMoved" || name == "podMaximized" || name == "podAdded" || name == "podRemoved" || name == "podSwitched")
                                    {
                                        string layoutId = ((QuanoNex.ScriptData.SCRIPTDATASTRING)scriptDataTag.Values[1].MyScriptDataValue).StringData;
                                        // With layout "L1" created at 5000, a podMoved at 6000 on
                                        // "L1" is kept, while one at 4000 or one on an unknown id
                                        // is collected for removal.
                                        if (!IsValidLayoutId(layoutId, time))
                                        {
                                            tagsToBeRemoved.Add(tag);
                                            _recording.WriteLogLine("Event : \"" + name + "\" at index " + tag.Index + " will be removed from indexstream, as layoutId : " + layoutId + " is not a valid layoutId at " + QuanoNex.FLVFile.GetTimeStamp(Convert.ToInt64(time)) + " time in recording");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (tagsToBeRemoved.Count > 0)
            {
                _recording.WriteLogLine("Now removing all problematic events. A total of " + tagsToBeRemoved.Count + " events identified.");
                // Tags are removed only after the scan finishes, so the collection walked by the
                // foreach above is not changed while it runs.
                foreach (QuanoNex.FLVTag tagToBeRemoved in tagsToBeRemoved) _recording.Indexstream.FLVFile.FLVTags.Remove(tagToBeRemoved);
                _recording.Indexstream.ReWriteFLVFile();
                // The mainstream is overwritten with the edited indexstream so both streams carry
                // the same events.
                _recording.ReplaceMainstreamWithIndexstream();
                _recording.WriteLogLine("PlaybackFreeze repair complete.");
            }
            else
            {
                _recording.WriteLogLine("No problematic event identified. Nothing will be changed in the recording");
            }
        }

        /// <summary>
        /// Only the first layout with a matching id is checked, so a later duplicate id with an
        /// earlier create time is ignored. The comparison is strict, so an event at exactly the
        /// layout's create time counts as invalid.
        /// </summary>
        private bool IsValidLayoutId(string layoutId, double time)
        {
            bool foundLayoutId = false;
            bool correctTime = false;
            foreach (Layout layout in _recording.AllLayouts)
            {
                if (layout.LayoutId == layoutId)
                {
                    foundLayoutId = true;
                    //Now check if layout's create time is less than time...
                    if (layout.CreateTime < time) correctTime = true;
                    break;
                }
            }
            //Return true only if both foundLayoutId and correctTime are true.
            if (foundLayoutId && correctTime) return true;
            else return false;
            

        }

        private void ReplaceMainstreamWithIndexstream()
        {
            string filenameMainstream = "mainstream.flv";
            string mainstreamPath = Path.Combine(Path.GetDirectoryName(_recording.Indexstream.FilePath), filenameMainstream);
            File.Copy(_recording.Indexstream.FilePath, mainstreamPath, true);

        }
    }
}
