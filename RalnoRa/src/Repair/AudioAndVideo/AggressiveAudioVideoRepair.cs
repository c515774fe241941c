/*
 * Rebuilds every camera and UVAudio stream named by the recording's speaking instances without
 * first checking whether it is damaged. For each instance the matching FLV is found by file name,
 * rebuilt, has its gaps above the tolerance collapsed, and gets its duration fixed. Instances with
 * no matching file are logged and recorded as FileMissingRepairError. Each step writes a new file
 * under a temporary name and then points the same RecordingFLVFile at it, so later steps read the
 * output of earlier ones.
 */
using System;
using System.Collections.Generic;

namespace RalnoRa.Repair.AudioAndVideo
{
    public class AggressiveAudioVideoRepair
    {
        private Recording _recording;        
        /// <summary>
        /// Passed to CollapseAllGapsFLV as its gap tolerance; the non-aggressive repair uses the
        /// same 2000.
        /// </summary>
        private int gapToleranceInFile = 2000;

        public AggressiveAudioVideoRepair(Recording recording)
        {
            _recording = recording;
        }

        public void Repair()
        {
            _recording.WriteLogLine("Starting Aggressive Audio/Video Repair...");
            List<RecordingFLVFile> filesReadyToWrite = new List<RecordingFLVFile>();
            _recording.WriteLogLine("Identifying all the required cameraVoip Files.");
            foreach (SpeakingInstance si in _recording.AllSpeakingInstances)
            {
                bool foundFile = false;
                _recording.WriteLogLine("Identified " + si.FileName);
                foreach (RecordingFLVFile flvFile in _recording.AllFLVFiles)
                {
                    // The match is exact and case-sensitive on the name without extension, and the
                    // break below means only the first matching file is processed.
                    if (System.IO.Path.GetFileNameWithoutExtension(flvFile.FilePath).Equals(si.FileName))
                    {
                        foundFile = true;
                        _recording.WriteLogLine(si.FileName + " does exist in the files. Looking for any issues with it.");
                        filesReadyToWrite.Add(FixCameraVoipFLV(flvFile));
                        _recording.WriteLogLine("Done checking/fixing issues with " + si.FileName + ".");
                        break;
                    }
                }
                if (!foundFile)
                {
                    _recording.WriteLogLine("I can't locate " + si.FileName + " in this recording files. Recording may not get repaired.");
                    // A missing file does not stop the loop; the remaining speaking instances are
                    // still processed.
                    _recording.AddRepairError(new FileMissingRepairError("File : " + si.FileName + " is missing from the recording", si.FileName));
                }
            }
            _recording.WriteLogLine("Finished Aggressive Audio/Video Repair...");

        }

        

        private RecordingFLVFile FixCameraVoipFLV(RecordingFLVFile recordingFLVFile)
        {
            // The prefix test is case-sensitive, so any other file matched by a speaking instance
            // is logged and returned untouched.
            if (recordingFLVFile.FileName.StartsWith("camera") || recordingFLVFile.FileName.StartsWith("UVAudio"))
            {
                _recording.WriteLogLine("Rebuilding " + recordingFLVFile.FileName);
                // Gaps are collapsed in the rebuilt file, not the original, and the duration is
                // fixed only after both rewrites.
                recordingFLVFile = RebuildFLVFile(recordingFLVFile);
                recordingFLVFile = CollapseAllGaps(recordingFLVFile);
                _recording.WriteLogLine("Finished Rebuilding " + recordingFLVFile.FileName);
                _recording.WriteLogLine("Fixing the Duration of " + recordingFLVFile.FileName);
                recordingFLVFile.FixFLVDuration();
                _recording.WriteLogLine("Done fixing the Duration of " + recordingFLVFile.FileName);
            }
            else
            {
                _recording.WriteLogLine("Skipping Rebuild of " + recordingFLVFile.FileName + "  as this is not a cameraVoip or UVAudio file.");
            }
            return recordingFLVFile;
        }


        private RecordingFLVFile RebuildFLVFile(RecordingFLVFile recordingFLVFile)
        {
            string newFileName = _recording.GetTempNameForUpdatingFile(recordingFLVFile.FilePath);
            (new QuanoNex.FLVOperations.RebuildFLV1(recordingFLVFile.FilePath, newFileName)).PerformTask();
            recordingFLVFile.UpdateFLVFile(newFileName);
            return recordingFLVFile;
        }

        private RecordingFLVFile CollapseAllGaps(RecordingFLVFile recordingFLVFile)
        {
            string newFileName = _recording.GetTempNameForUpdatingFile(recordingFLVFile.FilePath);
            (new QuanoNex.FLVOperations.CollapseAllGapsFLV(recordingFLVFile.FilePath, newFileName, gapToleranceInFile)).PerformTask();
            recordingFLVFile.UpdateFLVFile(newFileName);
            return recordingFLVFile;
        }
    }
}
