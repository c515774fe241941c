/*
 * Fills in what a damaged archive lacks before other repairs run: a signature text file marking it
 * as repaired, a default document-metadata.xml when none exists, and a mainstream.flv copied from
 * the indexstream when none exists. Each new file is written to disk and then registered through
 * IncludeFile so the Recording treats it as part of the archive. The methods share only the
 * Recording passed to the constructor and can run in any order. FixMainstream also needs
 * Indexstream to point at an existing file.
 */
using System;

namespace RalnoRa.Repair
{
    public class GeneralRepair
    {
        private Recording _recording = null;

        public GeneralRepair(Recording recording)
        {
            _recording = recording;
        }

        public void SignRecording()
        {
            //To sign the recording, we will add a new file name the signature file.
            
            string signatureFileName = "_signature.txt";
            // The text carries the current local date and time and the executing assembly's full
            // name, so each run leaves a fresh stamp.
            string textToWrite = "Fixed on " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + Environment.NewLine + " By : Peldarel's Recording Repair Assistant." + Environment.NewLine + "Assembly Info : " + System.Reflection.Assembly.GetExecutingAssembly().FullName;
            string signatureFilePath = System.IO.Path.Combine(_recording.ExtractedPath,signatureFileName);
            // FileMode.Create overwrites an earlier signature file, so repeated runs keep only the
            // latest stamp.
            System.IO.FileStream fs = new System.IO.FileStream(signatureFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);

            System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
            writer.Write(textToWrite);
            writer.Flush();
            writer.Close();
            fs.Close();

            _recording.IncludeFile(signatureFilePath);
        }

        public void FixDocumentMetadata()
        {
            string filenameDocMetadata = "document-metadata.xml";
            bool exists = false;
            //Check if a document-metadata file is present.
            foreach (string filePath in _recording.AllFiles)
            {
                // The match is case-insensitive and runs on the whole path, so a file in any
                // subfolder whose path contains the name counts as present.
                if (filePath.ToLower().Contains(filenameDocMetadata))
                {
                    exists = true;
                    break;
                }
            }
            
            if(!exists)
            {
                //Need to create this file.
                _recording.WriteLogLine("Missing document-metadata.xml file. Fixing it.");
                string newFilePath = System.IO.Path.Combine(_recording.ExtractedPath, filenameDocMetadata);
                System.IO.FileStream fs = new System.IO.FileStream(newFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
                string defaultMetadata = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><document-metadata version=\"1.0\">" +
                                         "  <document-info>" +
                                         "    <view-link param=\"archiveOffset={position}\" />" +
                                         "  </document-info>" +
                                         "  <connect-version>8</connect-version>" +
                                         "</document-metadata>";
                writer.Write(defaultMetadata);
                writer.Flush();
                writer.Close();
                fs.Close();
                _recording.IncludeFile(newFilePath);

            }
        }

        public void FixMainstream()
        {
            string filenameMainstream = "mainstream.flv";

            bool exists = false;
            //Check if a mainstream file is present.
            foreach (string filePath in _recording.AllFiles)
            {
                // Unlike the metadata check, this compares only the file name and is
                // case-sensitive, so "Mainstream.flv" would not count as present.
                if (System.IO.Path.GetFileName(filePath).Equals(filenameMainstream))
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                //Need to create this file.
                _recording.WriteLogLine("Missing mainstream file. Fixing it.");
                // The copy goes next to the indexstream rather than into ExtractedPath, so both
                // streams share a folder. File.Copy without overwrite throws if a file already
                // sits at that path.
                string newFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_recording.Indexstream.FilePath), filenameMainstream);
                System.IO.File.Copy(_recording.Indexstream.FilePath, newFilePath);
                _recording.IncludeFile(newFilePath);
            }
            
        }
    }
}
