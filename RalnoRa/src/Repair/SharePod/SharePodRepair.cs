/*
 * Strips pointer updates from share-pod content streams. Every ftcontent FLV above a size
 * threshold is loaded, its script-data tags calling setPointerSo with a one-element strict array
 * are collected and removed, and the stream is rewritten. Files at or below the threshold are
 * logged and left untouched.
 */
using System.Collections.Generic;
using System.IO;
using QuanoNex;
using QuanoNex.ScriptData;

namespace RalnoRa.Repair.SharePod
{
    public class SharePodRepair
    {
        private Recording _recording;
        public SharePodRepair(Recording recording)
        {
            _recording = recording;
        }

        public void RemovePointersFromSharePods()
        {
            //Remove all the code related to pointers in share pod.
            _recording.WriteLogLine("Starting Share pod pointer removal.....");
            _recording.WriteLogLine("Identifying all ftcontent files");
            // FileInfo.Length is in bytes, so a file of exactly 100000 bytes is skipped and one of
            // 100001 bytes is processed.
            int minimumFileLength = 100000;
            foreach (RecordingFLVFile ftcontentFile in _recording.AllFtcontentFiles)
            {
                _recording.WriteLogLine("Identified " + ftcontentFile.FileName);
                System.IO.FileInfo info = new FileInfo(ftcontentFile.FilePath);
                if (info.Length > minimumFileLength)
                {
                    RemovePointerFromFtContent(ftcontentFile);
                }
                else _recording.WriteLogLine("This file is too small for pointer removal operation. Skipping this one.");
            }
        }

        private void RemovePointerFromFtContent(RecordingFLVFile ftcontentFile)
        {
            _recording.WriteLogLine("Identifying all tags to be removed...");
            ftcontentFile.LoadFLV();
            List<FLVTag> tagsToBeRemoved = new List<FLVTag>();

            foreach (FLVTag tag in ftcontentFile.FLVFile.FLVTags)
            {
                if (tag.TagType == "Data")
                {
                    try
                    {
                        SCRIPTDATA scriptdata = tag.ScriptData;
                        // Values[1] must be a string naming the call and Values[2] a strict array.
                        // A tag with fewer values or other types throws, and the empty catch
                        // leaves that tag in place.
                        SCRIPTDATAVALUE namevalue = scriptdata.Values[1];
                        string name = ((SCRIPTDATASTRING)namevalue.MyScriptDataValue).StringData;
                        if (name == "setPointerSo")
                        {
                            SCRIPTDATAVALUE arrayvalue = scriptdata.Values[2];
                            SCRIPTDATASTRICTARRAY array = (SCRIPTDATASTRICTARRAY)(arrayvalue.MyScriptDataValue);
                            // Only calls with exactly one array element are removed; setPointerSo
                            // calls with other lengths stay in the stream.
                            if (array.StrictArrayLength == 1)
                            {
                                tagsToBeRemoved.Add(tag);
                            }
                        }
                    }
                    catch { }
                }
            }
            _recording.WriteLogLine("Found " + tagsToBeRemoved.Count + " tags that need to removed. Removing them all...");
            // Collecting first and removing afterwards keeps the tag collection unchanged while
            // the foreach above walks it.
            foreach (FLVTag tagToRemove in tagsToBeRemoved)
            {
                ftcontentFile.FLVFile.FLVTags.Remove(tagToRemove);
            }
            // Rewrites even when no tag was found, so every processed file is written again.
            ftcontentFile.ReWriteFLVFile();

        }
    }
}
