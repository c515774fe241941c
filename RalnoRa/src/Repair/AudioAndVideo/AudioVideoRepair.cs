/*
 * Checks and repairs the camera and voice stream behind each speaking instance, changing a file
 * only as far as its problems need. Backward timestamps are always removed first. The stream's
 * length is then compared with the instance's expected length, and only when they differ by more
 * than the tolerance are gaps collapsed. If the length is still off, the file is rebuilt to the
 * expected length, but only when that length comes from a real end time rather than from the
 * recording length used as a fallback. Each step writes a temporary file and repoints the same
 * RecordingFLVFile at it, so later checks read the repaired file.
 */
using System;
using System.Collections.Generic;
using QuanoNex;
using QuanoNex.FLVOperations;
using System.IO;

namespace RalnoRa.Repair.AudioAndVideo
{
    public class AudioVideoRepair
    {
        private bool _needsRepair = false;
        private Recording _recording = null;
        /// <summary>
        /// Largest allowed difference between the expected length, taken from speaking instance
        /// times, and RecordingFLVFile.Length; the two are compared directly.
        /// </summary>
        private int cameraVoipLengthTolerance = 4000;
        /// <summary>
        /// Passed to CollapseAllGapsFLV when gaps are found.
        /// </summary>
        private int gapToleranceInFile = 2000;

        public AudioVideoRepair(Recording recording)
        {
            _recording = recording;            
        }

        public void Repair()
        {
            _recording.WriteLogLine("Starting Audio/Video Repair...");
            List<RecordingFLVFile> filesReadyToWrite = new List<RecordingFLVFile>();
            _recording.WriteLogLine("Identifying all the required cameraVoip Files.");
            foreach (SpeakingInstance si in _recording.AllSpeakingInstances)
            {
                bool foundFile = false;
                _recording.WriteLogLine("Identified " + si.FileName);
                foreach (RecordingFLVFile flvFile in _recording.AllFLVFiles)
                {
                    // Exact, case-sensitive match on the name without extension; only the first
                    // matching file is repaired.
                    if (System.IO.Path.GetFileNameWithoutExtension(flvFile.FilePath).Equals(si.FileName))
                    {
                        foundFile = true;
                        _recording.WriteLogLine(si.FileName + " does exist in the files. Looking for any issues with it.");
                        filesReadyToWrite.Add(FixCameraVoipFLV(flvFile,si));
                        _recording.WriteLogLine("Done checking/fixing issues with " + si.FileName + ".");
                        break;
                    }
                }
                if (!foundFile)
                {
                    _recording.WriteLogLine("I can't locate " + si.FileName + " in this recording files. Recording may not get repaired.");
                    // The missing file is recorded as an error, and the loop goes on with the next
                    // speaking instance.
                    _recording.AddRepairError(new FileMissingRepairError("File : " + si.FileName + " is missing from the recording",si.FileName));
                }
            }

            _recording.WriteLogLine("Done with Audio/Video Repair.");
        }

        private RecordingFLVFile FixCameraVoipFLV(RecordingFLVFile recordingFLVFile,SpeakingInstance speakingInstance)
        {
            //First we need to find out the legit length of this file. If duration of file is smaller than expected, there will be issues.
            
            bool expectedDurationConfirmed = true;
            _recording.WriteLogLine("Checking for backward timestamps");
            // The gap report also lists backward timestamps. It is loaded here and reused by the
            // gap check below while it stays loaded.
            if (!recordingFLVFile.IsGapReportLoaded) recordingFLVFile.LoadGapReport();
            if (recordingFLVFile.GapReport.AllBackwardTimestamps.Count > 0)
            {
                _recording.WriteLogLine("Looks like there are " + recordingFLVFile.GapReport.AllBackwardTimestamps.Count.ToString() + " backward timestamps. Removing them all...");
                recordingFLVFile = FixBackwardTimestamps(recordingFLVFile);
            }
            
            _recording.WriteLogLine("Now trying to identify the expected timelength for this file.");

            long expectedFileLength = 0;
            // An end time earlier than the start marks an unknown end, so the recording length is
            // used instead. Start 10000 and recording length 70000 give an expected 60000, and
            // expectedDurationConfirmed turns false so no rebuild follows.
            if (speakingInstance.EndTime < speakingInstance.StartTime)
            {
                _recording.WriteLogLine("Looks like I can't figure out the end time of this file. Assuming the recording end time to be the end time of this file.");
                string warning = "I can't figure out the expected end time for the file : " + speakingInstance.FileName + ". So, I can't confirm the fix for this file. Assuming it's end time to be the end time of the recording : " + FLVFile.GetTimeStamp(Convert.ToInt64(_recording.RecordingLength));
                _recording.AddRepairError(new RepairError(warning, ErrorType.Warning));
                expectedFileLength = Convert.ToInt64(_recording.RecordingLength - speakingInstance.StartTime);
                expectedDurationConfirmed = false;
            }
            else
            {
                // Start 2000 and end 62000 give an expected length of 60000.
                expectedFileLength = Convert.ToInt64(speakingInstance.EndTime - speakingInstance.StartTime);
            }
            _recording.WriteLogLine("Expected length of this file is : " + expectedFileLength.ToString() + ". Checking to see if the actual length of this file matches with it.");

            // Gaps are collapsed only when the length is off, so a file of the right length keeps
            // its gaps.
            if (!IsLengthFine(recordingFLVFile, expectedFileLength))
            {
                _recording.WriteLogLine("Length is not fine. There's an unacceptable difference between the expected and actual length.");
                
                _recording.WriteLogLine("Checking for gaps..");
                if (!recordingFLVFile.IsGapReportLoaded) recordingFLVFile.LoadGapReport();
                if (recordingFLVFile.GapReport.AllGaps.Count > 0)
                {
                    _recording.WriteLogLine("Some unacceptable gaps are present. Removing them..");
                    recordingFLVFile = FixGaps(recordingFLVFile);                   
                }
                _recording.WriteLogLine("Comparing the actual length with the expected length again.");
                // The length is measured again on the file left by FixGaps, or on the unchanged
                // file when there were no gaps.
                if (!IsLengthFine(recordingFLVFile, expectedFileLength))
                {
                    _recording.WriteLogLine("The length is still not fine. The difference of actual vs expected length is not acceptable. I have no choice but to rebuild this file.");
                    // Without a confirmed end time the file is left as it is and only the log
                    // records it.
                    if (expectedDurationConfirmed)
                    {
                        _recording.WriteLogLine("Rebuilding..");
                        recordingFLVFile = RebuildFLV(recordingFLVFile, expectedFileLength);
                    }
                    else
                    {
                        _recording.WriteLogLine("I won't rebuild this file, as the end time of this file is not confirmed. I just have an assumption of the length of this file, which may not be right.");
                        _recording.WriteLogLine("Cancelling rebuild..... This FLV file can't be confirmed as fixed.");
                    }
                }
              
            }
            return recordingFLVFile;
        }

        /// <summary>
        /// Compares the absolute difference against the tolerance. With expected 60000, an actual
        /// 57000 differs by 3000 and passes, while 55000 differs by 5000 and fails. A difference of
        /// exactly 4000 passes.
        /// </summary>
        private bool IsLengthFine(RecordingFLVFile recordingFLVFile, long expectedLength)
        {
            // Length is read from the loaded file, so the FLV is loaded first if needed.
            if (!recordingFLVFile.IsFileLoaded) recordingFLVFile.LoadFLV();
            long actualLength = recordingFLVFile.Length;
            long difference = 0;
            if(expectedLength > actualLength)
                difference = expectedLength - actualLength;
            else 
                difference = actualLength - expectedLength;
            if (difference > cameraVoipLengthTolerance) return false;
            else return true;
        }

        /// <summary>
        /// Writes the stream without backward timestamps to a temporary name, repoints the same
        /// object at it and returns that object.
        /// </summary>
        private RecordingFLVFile FixBackwardTimestamps(RecordingFLVFile recordingFLVFile)
        {
            string newFileName = _recording.GetTempNameForUpdatingFile(recordingFLVFile.FilePath);
            (new RemoveBackwardTimestamps(recordingFLVFile.FilePath, newFileName)).PerformTask();
            recordingFLVFile.UpdateFLVFile(newFileName);
            return recordingFLVFile;
        }


        private RecordingFLVFile FixGaps(RecordingFLVFile recordingFLVFile)
        {
            string newFileName = _recording.GetTempNameForUpdatingFile(recordingFLVFile.FilePath);
            (new CollapseAllGapsFLV(recordingFLVFile.FilePath, newFileName, gapToleranceInFile)).PerformTask();
            recordingFLVFile.UpdateFLVFile(newFileName);
            return recordingFLVFile;
        }


        /// <summary>
        /// Passes the current tag count and the expected length to RebuildFLV, which writes the
        /// rebuilt stream under a temporary name before the object is repointed at it.
        /// </summary>
        private RecordingFLVFile RebuildFLV(RecordingFLVFile recordingFLVFile, long newLength)
        {
            if (!recordingFLVFile.IsFileLoaded) recordingFLVFile.LoadFLV();
            string newFileName = _recording.GetTempNameForUpdatingFile(recordingFLVFile.FilePath);
            (new RebuildFLV(recordingFLVFile.FilePath, newFileName, recordingFLVFile.FLVFile.FLVTags.Count, newLength)).PerformTask();
            recordingFLVFile.UpdateFLVFile(newFileName);
            return recordingFLVFile;
        }


    }
    
    
}
