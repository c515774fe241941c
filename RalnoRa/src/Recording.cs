using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using QuanoNex;
using QuanoNex.ScriptData;
using System.Diagnostics;

namespace RalnoRa
{
    #region Recording Class
    /// <summary>
    /// This class encapsulates specific properties of a Recording and offers way to characterize and operate on the Recording
    /// <remarks>Some exceptions may be thrown by various methods of this class</remarks>
    /// </summary>
    /// <value>If the recording is NOT CORRUPT, all the information of the recording can be extracted
    /// from the later FMS versions (>=8)</value>
    public class Recording
    {

        /// <summary> A collection of all the files of the Recording </summary>
        /// <value>This property provides the Reader with the list of all the files in the recording</value>
        public List<string> AllFiles
        {
            get
            {
                return _allFiles;
            }
        }

        /// <summary> A collection of all the FLV Files in the Recording </summary>
        /// <value>This property provides the list of all the FLV files in the recording</value>
        public List<RecordingFLVFile> AllFLVFiles
        {
            get
            {
                return _allFLVFiles;
            }
        }

        /// <summary> A collection of all the XML Files in the Recording </summary>
        /// <value>This property provides the list of all the XML files in the recording</value>
        public List<string> AllXMLFiles
        {
            get
            {
                return _allXMLFiles;
            }
        }

        public List<RecordingFLVFile> AllFtcontentFiles
        {
            get
            {
                return _allFtcontentFiles;
            }
        }

        /// <summary> The indexstream.flv file from the recording </summary>
        /// <value> This property provides the indexstream.flv in the recording. This is available all the time </value>
        public RecordingFLVFile Indexstream
        {
            get
            {
                return _indexstream;
            }
        }   

        /// <summary> The length of the Recording in milliseconds </summary>
        /// <value>This property provides the the total length of Recording in milliseconds.
        /// This will be 0 if no stop event was found in the event log</value>
        public double RecordingLength
        {
            get
            {
                return _recordingEndTime;
            }   
        }

        double _recordingEndTime = 0;
        string _recordingCreationDate = "Unknown";

        public string RecordingCreationDate
        {
            get
            {
                return _recordingCreationDate;
            }
        }

        /// <summary> A collection of all the users in the Recording </summary>
        /// <value>This property provides a list of all the users who are in this Recording. The list is ordered chronologically.
        /// This list also contains all the SpeakingInstances that are known. For each speaking instance there will be a different RecordingFile,
        /// The StreamName of the RecordingFile to which this speakingInstance is associated will be the fileName.</value>
        /// <exception cref="SpeakingInstance"> Speaking instances of a Recording user can be viewed from here. </exception>
        /// <exception cref="RecordingUser"> All the RecordingUsers can be viewed from here. </exception>
        public List<RecordingUser> RecordingUsers
        {
            get
            {
                return _recordingUsers;
            }
        }

        List<RecordingUser> _recordingUsers = new List<RecordingUser>();
        List<SpeakingInstance> _allSpeakingInstances = new List<SpeakingInstance>();

        public List<SpeakingInstance> AllSpeakingInstances
        {
            get
            {
                return _allSpeakingInstances;
            }
        }

        List<Layout> _allLayouts = new List<Layout>();
        public List<Layout> AllLayouts
        {
            get
            {
                return _allLayouts;
            }
        }

        string _fmsVersion = "Unknown";

        /// <summary>
        /// Constructor to the Recording class that extracts information from the Recording
        /// </summary>
        /// <param name="recordingPath"> Path to the recording that's going to be examined</param>
        [Obsolete("This constructor is now obsolete. Use the other constructor instead.", true)]
        public Recording(string recordingPath)
        {         

            _allFLVFiles = new List<RecordingFLVFile>();
            _allXMLFiles = new List<string>();

            foreach (string file in _allFiles)
            {
                if (file.ToLower().EndsWith(".flv"))
                {
                    RecordingFLVFile flvFile = new RecordingFLVFile(file,this);
                    if (flvFile.FileName.ToLower() == "indexstream.flv")
                    {
                        flvFile.LoadFLV();
                        _indexstream = flvFile;                       
                    }
                    _allFLVFiles.Add(flvFile);
                }
                if (file.ToLower().EndsWith(".xml"))
                {
                    _allXMLFiles.Add(file);
                }
            }

            if (_indexstream == null) throw new InvalidRecordingException("No indexstream.flv file found in the recording.");

            ScanIndexStreamFile(_indexstream);                                  
        }

        string _zipFilePath;
        string _extractedPath;
        string _outputPath;
        string _workspacePath;

        public string ExtractedPath
        {
            get
            {
                return _extractedPath;
            }
        }

        /// <summary>
        /// Constructor to the Recording class that extracts information from the Recording contained in the recordingZipFilePath
        /// </summary>
        /// <param name="recordingZipFilePath"> Path to the ZIP file recording that's going to be examined</param>
        public Recording(String recordingZipFilePath, string workspacePath)
        {
            _zipFilePath = recordingZipFilePath;
            _workspacePath = workspacePath;
            string extractTo = Path.Combine(workspacePath, Path.GetFileNameWithoutExtension(_zipFilePath));
            _extractedPath = extractTo;

            InitializeLogging(workspacePath, Path.GetFileNameWithoutExtension(_zipFilePath));

            int i = 1;
            while (Directory.Exists(_extractedPath) || Directory.Exists(_outputPath))
            {
                _extractedPath = extractTo + i.ToString();
                _outputPath = _extractedPath + "-output";
                i++;
            }
            WriteLogLine("Extracting recording to " + _extractedPath);
            this.ExtractZipFile(_zipFilePath, "", _extractedPath);
            string[] fileNames = Directory.GetFiles(_extractedPath);
            WriteLogLine("Extracted " + fileNames.Length + " files");
            _allFLVFiles = new List<RecordingFLVFile>();
            _allXMLFiles = new List<string>();
            _allFiles = new List<string>();
            _allFtcontentFiles = new List<RecordingFLVFile>();
            foreach (string file in fileNames)
            {
                _allFiles.Add(file);
                if (file.ToLower().EndsWith(".flv"))
                {
                    RecordingFLVFile flvFile = new RecordingFLVFile(file, this);
                    if (flvFile.FileName.ToLower() == "indexstream.flv")
                    {
                        flvFile.LoadFLV();
                        _indexstream = flvFile;
                    }
                    if (flvFile.FileName.ToLower().StartsWith("ftcontent"))
                    {
                        _allFtcontentFiles.Add(flvFile);
                    }
                    _allFLVFiles.Add(flvFile);
                }
                if (file.ToLower().EndsWith(".xml"))
                {
                    _allXMLFiles.Add(file);
                }
            }
            if (_indexstream == null)
            {
                ClearFiles();
                throw new InvalidRecordingException("No indexstream.flv file found in the recording.");
            }  
            try
            {
                ScanIndexStreamFile(_indexstream);
            }
            catch (InvalidRecordingException iex)
            {
                ClearFiles();
                throw iex;
            }
        }

        ~Recording()
        {
            try
            {
                _logWriter.Close();
            }
            catch { }
            try
            {
                _logWriter.BaseStream.Close();
            }
            catch { }           
            ClearFiles();
        }

        List<Repair.RepairError> _allRepairErrors = new List<Repair.RepairError>();

        /// <summary> A collection of all the RepairErrors for this recording </summary>
        /// <value>This property provides the Reader with the list of all the RepairErrors for this recording</value>
        public List<Repair.RepairError> AllRepairErrors
        {
            get { return _allRepairErrors; }
        }

        public void AddRepairError(Repair.RepairError repairError)
        {
            _allRepairErrors.Add(repairError);
        }

        /// <summary>
        /// Deletes the extracted folder and the output folder (if it's created)
        /// </summary>
        private void ClearFiles()
        {
            try
            {
                if (Directory.Exists(_extractedPath)) Directory.Delete(_extractedPath, true);
            }
            catch { }
            try
            {
                if (Directory.Exists(_outputPath)) Directory.Delete(_outputPath, true);
            }
            catch { }
        }

        public void UpdateFile(string existingFilePath, string newFilePath)
        {
            for (int i = 0; i < _allFiles.Count; i++)
            {
                if (_allFiles[i].Equals(existingFilePath))
                {
                    File.Copy(newFilePath, existingFilePath, true);
                    if (Path.GetFileName(existingFilePath).Equals("indexstream.flv"))
                    {
                        _indexstream = new RecordingFLVFile(existingFilePath, this);
                        _indexstream.LoadFLV();
                        _recordingUsers.Clear();
                        _allSpeakingInstances.Clear();
                        _allLayouts.Clear();
                        ScanIndexStreamFile(_indexstream);
                    }
                    return;
                }
            }
        }

        public void IncludeFile(string filePath)
        {
            string ext = Path.GetExtension(filePath).ToLower();
            if (ext == ".flv")
            {
                _allFLVFiles.Add(new RecordingFLVFile(filePath, this));
            }
            else if (ext == ".xml")
            {
                _allXMLFiles.Add(filePath);
            }
            _allFiles.Remove(filePath);
            _allFiles.Add(filePath);
        }

        public void ReplaceMainstreamWithIndexstream()
        {
            string newName = "mainstream.flv";
            string path = Path.Combine(Path.GetDirectoryName(Indexstream.FilePath), newName);
            File.Copy(Indexstream.FilePath, path, true);
        }

        public void GenerateOutput(string outputFilePath)
        {
            CreateZipFile(outputFilePath, "", _allFiles.ToArray());
        }

        public string GetTempNameForUpdatingFile(string existingFilePath)
        {
            int i = 0;
            string newName = Path.Combine(Path.GetDirectoryName(existingFilePath), Path.GetFileNameWithoutExtension(existingFilePath) + "-" + i.ToString() + Path.GetExtension(existingFilePath));
            while (File.Exists(newName))
            {
                i++;
                newName = Path.Combine(Path.GetDirectoryName(existingFilePath), Path.GetFileNameWithoutExtension(existingFilePath) + "-" + i.ToString() + Path.GetExtension(existingFilePath));
            }
            return newName;
        }
        #region Compression functions
        //--------- Code for decompressing
        private void ExtractZipFile(string archiveFilenameIn, string password, string outFolder)
        {
            ICSharpCode.SharpZipLib.Zip.ZipFile zf = null;
            try
            {
                using FileStream fs = File.OpenRead(archiveFilenameIn);
                zf = new ICSharpCode.SharpZipLib.Zip.ZipFile(fs);
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;		// AES encrypted entries are handled automatically
                }
                string outFolderFullPath = Path.GetFullPath(outFolder);
                if (!outFolderFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    outFolderFullPath += Path.DirectorySeparatorChar;
                foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry in zf)
                {                  

                    if (!zipEntry.IsFile)
                    {
                        // Ignore directories
                        continue;
                    }
                    String entryFileName = zipEntry.Name;

                    String fullZipToPath = Path.GetFullPath(Path.Combine(outFolder, entryFileName));
                    if (!fullZipToPath.StartsWith(outFolderFullPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // Ignore entries that would land outside the extraction folder
                        continue;
                    }

                    byte[] buffer = new byte[4096];     // 4K is optimum
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks. This is just as fast as unpacking to a buffer the full size
                    // of the file, but does not waste memory.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
        }
        //----- Code for compression -----

        private void CreateZipFile(string outPathname, string password, string[] files)
        {

            using FileStream fsOut = File.Create(outPathname);
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(fsOut);

            zipStream.SetLevel(3); //0-9, 9 being the highest level of compression

            zipStream.Password = password;  // optional. Null is the same as not setting. Required if using AES.

            foreach (string filename in files)
            {
                // Using GetFileName makes the result compatible with XP
                // as the resulting path is not absolute.
                FileInfo fi = new FileInfo(filename);

                // Setupwhat to store in the zip entry
                ICSharpCode.SharpZipLib.Zip.ZipEntry newEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.GetFileName(filename));
                newEntry.DateTime = fi.LastWriteTime;
                newEntry.Size = fi.Length;

                zipStream.PutNextEntry(newEntry);

                // Zip the file in buffered chunks
                // the "using" will close the stream even if an exception occurs
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }

            // Makes the Close also Close the underlying stream
            zipStream.IsStreamOwner = true;
            zipStream.Close();
        }

        #endregion

        #region Logging
        StreamWriter _logWriter = null;
        string _logFolderName = "Logs";

        void InitializeLogging(string workSpacePath, string recordingName)
        {
            string logPath = Path.Combine(workSpacePath, _logFolderName);
            if (!Directory.Exists(logPath)) Directory.CreateDirectory(logPath);
            short i = 1;
            string fileName = Path.Combine(logPath, recordingName + ".log");
            while (File.Exists(fileName))
            {
                fileName = Path.Combine(logPath, recordingName + i.ToString() + ".log");
                i++;
            }
            FileStream logFileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
            _logWriter = new StreamWriter(logFileStream);
        }

        public void WriteLogLine(string text)
        {
            string logText = DateTime.Now.ToShortDateString() + "\t" + DateTime.Now.ToLongTimeString() + "\t" + Thread.CurrentThread.ManagedThreadId + "\t" + text;
            _logWriter.WriteLine(logText);
            _logWriter.Flush();
        }
        #endregion

        public static string GetTimeStamp(long milliseconds)
        {
            return FLVFile.GetTimeStamp(milliseconds);
        }

        public static long GetMilliseconds(string timestamp)
        {
            return FLVFile.GetMilliseconds(timestamp);
        }
       

        void ScanIndexStreamFile(RecordingFLVFile indexstreamFile)
        {
            foreach (FLVTag tag in indexstreamFile.FLVFile.FLVTags)
            {

                if ((tag.TagType == "Data") && (tag.ScriptData != null))
                {
                    try
                    {
                        SCRIPTDATA scriptTag = tag.ScriptData;
                        string eventName = ((SCRIPTDATASTRING)scriptTag.Name.MyScriptDataValue).StringData;
                        if (eventName == "playEvent")
                        {
                            //check if user manager
                            if (scriptTag.Values[0].Type == MYSCRIPTDATATYPE.SCRIPTDATAOBJECT)
                            {

                                double timestamp = ((DOUBLE)((SCRIPTDATAOBJECT)scriptTag.Values[0].MyScriptDataValue).ObjectProperties[2].PropertyData.MyScriptDataValue).Value;
                                SCRIPTDATAOBJECT scriptDataValueObject = (SCRIPTDATAOBJECT)scriptTag.Values[0].MyScriptDataValue;
                                foreach(SCRIPTDATAOBJECTPROPERTY property in scriptDataValueObject.ObjectProperties)
                                {
                                    string propertyName = property.PropertyName.StringData;
                                    if (propertyName == "name")
                                    {
                                        string eventType = ((SCRIPTDATASTRING)property.PropertyData.MyScriptDataValue).StringData;
                                        if (eventType == "userManagerSerialized")
                                        {
                                            if (scriptTag.Values[1].Type == MYSCRIPTDATATYPE.SCRIPTDATAOBJECT)
                                            {
                                                SCRIPTDATAOBJECT userManagerObject = (SCRIPTDATAOBJECT)scriptTag.Values[1].MyScriptDataValue;
                                                foreach (SCRIPTDATAOBJECTPROPERTY userManagerProperty in userManagerObject.ObjectProperties)
                                                {
                                                    if (userManagerProperty.PropertyName.StringData == "users")
                                                    {
                                                        SCRIPTDATAOBJECT users = (SCRIPTDATAOBJECT)userManagerProperty.PropertyData.MyScriptDataValue;
                                                        foreach (SCRIPTDATAOBJECTPROPERTY user in users.ObjectProperties)
                                                        {
                                                            SCRIPTDATAOBJECT userObject = (SCRIPTDATAOBJECT)user.PropertyData.MyScriptDataValue;
                                                            RecordingUser newUser = new RecordingUser();
                                                            newUser.JoinTime = timestamp;
                                                            foreach (SCRIPTDATAOBJECTPROPERTY userProperty in userObject.ObjectProperties)
                                                            {
                                                                string userPropertyName = userProperty.PropertyName.StringData;
                                                                if (userPropertyName == "fullName")
                                                                {
                                                                    newUser.Name = ((SCRIPTDATASTRING)userProperty.PropertyData.MyScriptDataValue).StringData;
                                                                }
                                                                if (userPropertyName == "role")
                                                                {
                                                                    newUser.Role = ((SCRIPTDATASTRING)userProperty.PropertyData.MyScriptDataValue).StringData;
                                                                }
                                                                if (userPropertyName == "id")
                                                                {
                                                                    newUser.Id = Convert.ToInt32(((DOUBLE)userProperty.PropertyData.MyScriptDataValue).Value);
                                                                }
                                                            }
                                                            newUser.JoinTime = timestamp;
                                                            _recordingUsers.Add(newUser);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (eventType == "StreamManagerId_Mainstream")
                                        {
                                            if (scriptTag.Values[1].Type == MYSCRIPTDATATYPE.SCRIPTDATASTRING)
                                            {
                                                string streamEventType = ((SCRIPTDATASTRING)scriptTag.Values[1].MyScriptDataValue).StringData;
                                                if (scriptTag.Values[2].Type == MYSCRIPTDATATYPE.SCRIPTDATASTRICTARRAY)
                                                {
                                                    SCRIPTDATASTRICTARRAY streamInfoArray = (SCRIPTDATASTRICTARRAY)scriptTag.Values[2].MyScriptDataValue;
                                                    foreach (SCRIPTDATAVALUE streamInfo in streamInfoArray.StrictArrayValue)
                                                    {
                                                        if (streamInfo.Type == MYSCRIPTDATATYPE.SCRIPTDATAOBJECT)
                                                        {
                                                            SCRIPTDATAOBJECT streamInfoObject = (SCRIPTDATAOBJECT)streamInfo.MyScriptDataValue;
                                                            string streamId = "";
                                                            string streamName = "";
                                                            int streamPublisherId = -1;
                                                            foreach (SCRIPTDATAOBJECTPROPERTY streamInfoProperty in streamInfoObject.ObjectProperties)
                                                            {
                                                                string streamInfoPropertyName = streamInfoProperty.PropertyName.StringData;
                                                                if (streamInfoPropertyName == "streamId")
                                                                    streamId = ((SCRIPTDATASTRING)streamInfoProperty.PropertyData.MyScriptDataValue).StringData;
                                                                else if (streamInfoPropertyName == "streamName")
                                                                    streamName = ((SCRIPTDATASTRING)streamInfoProperty.PropertyData.MyScriptDataValue).StringData.Replace("/", "");
                                                                else if (streamInfoPropertyName == "streamPublisherID")
                                                                    streamPublisherId = Convert.ToInt32(((DOUBLE)streamInfoProperty.PropertyData.MyScriptDataValue).Value);
                                                            }
                                                            if (streamEventType == "streamAdded")
                                                            {
                                                                SpeakingInstance instance = new SpeakingInstance();
                                                                instance.FileName = streamName;
                                                                instance.StreamId = streamId;
                                                                instance.StreamPublisherId = streamPublisherId;
                                                                instance.StartTime = timestamp;
                                                                _allSpeakingInstances.Add(instance);
                                                            }
                                                            else if (streamEventType == "streamRemoved")
                                                            {
                                                                foreach (SpeakingInstance instance in _allSpeakingInstances)
                                                                {
                                                                    if (instance.FileName == streamName && instance.EndTime < instance.StartTime)
                                                                    {
                                                                        instance.EndTime = timestamp;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (eventType == "VoipId_Mainstream")
                                        {
                                            // Nothing is needed from this event
                                            continue;
                                        }
                                        else if (eventType == "userCreated")
                                        {
                                            SCRIPTDATAOBJECT userObject = (SCRIPTDATAOBJECT)scriptTag.Values[1].MyScriptDataValue;
                                            RecordingUser user = new RecordingUser();
                                            foreach (SCRIPTDATAOBJECTPROPERTY userProperty in userObject.ObjectProperties)
                                            {
                                                string userPropertyName = userProperty.PropertyName.StringData;
                                                if (userPropertyName == "fullName")
                                                {
                                                    user.Name = ((SCRIPTDATASTRING)userProperty.PropertyData.MyScriptDataValue).StringData;
                                                }
                                                if (userPropertyName == "role")
                                                {
                                                    user.Role = ((SCRIPTDATASTRING)userProperty.PropertyData.MyScriptDataValue).StringData;
                                                }
                                                if (userPropertyName == "id")
                                                {
                                                    user.Id = Convert.ToInt32(((DOUBLE)userProperty.PropertyData.MyScriptDataValue).Value);
                                                }
                                            }

                                            user.JoinTime = timestamp;
                                            _recordingUsers.Add(user);
                                        }
                                        else if (eventType == "layoutManagerSerialized")
                                        {
                                            SCRIPTDATAOBJECT allLayouts = (SCRIPTDATAOBJECT)((SCRIPTDATAOBJECT)scriptTag.Values[1].MyScriptDataValue).ObjectProperties[0].PropertyData.MyScriptDataValue;
                                            foreach (SCRIPTDATAOBJECTPROPERTY scriptProperty in allLayouts.ObjectProperties)
                                            {
                                                Layout layout = new Layout();
                                                layout.LayoutId = scriptProperty.PropertyName.StringData;
                                                layout.CreateTime = timestamp;


                                                SCRIPTDATAOBJECT layoutProperties = (SCRIPTDATAOBJECT)scriptProperty.PropertyData.MyScriptDataValue;
                                                foreach (SCRIPTDATAOBJECTPROPERTY layoutProperty in layoutProperties.ObjectProperties)
                                                {
                                                    if (layoutProperty.PropertyName.StringData == "index")
                                                    {
                                                        layout.Index = Convert.ToInt32(((DOUBLE)layoutProperty.PropertyData.MyScriptDataValue).Value);
                                                    }
                                                    else if (layoutProperty.PropertyName.StringData == "name")
                                                    {
                                                        layout.Name = ((SCRIPTDATASTRING)layoutProperty.PropertyData.MyScriptDataValue).StringData;
                                                    }
                                                }
                                                _allLayouts.Add(layout);

                                            }
                                        }
                                        else if (eventType == "layoutAdded")
                                        {
                                            Layout layout = new Layout();
                                            layout.CreateTime = timestamp;
                                            layout.LayoutId = ((SCRIPTDATASTRING)scriptTag.Values[1].MyScriptDataValue).StringData;

                                            SCRIPTDATAOBJECT layoutProperties = (SCRIPTDATAOBJECT)scriptTag.Values[2].MyScriptDataValue;
                                            foreach (SCRIPTDATAOBJECTPROPERTY layoutProperty in layoutProperties.ObjectProperties)
                                            {
                                                if (layoutProperty.PropertyName.StringData == "index")
                                                {
                                                    layout.Index = Convert.ToInt32(((DOUBLE)layoutProperty.PropertyData.MyScriptDataValue).Value);
                                                }
                                                else if (layoutProperty.PropertyName.StringData == "name")
                                                {
                                                    layout.Name = ((SCRIPTDATASTRING)layoutProperty.PropertyData.MyScriptDataValue).StringData;
                                                }
                                            }

                                            _allLayouts.Add(layout);
                                        }
                                    }
                                }
                            }
                            else if (scriptTag.Values[0].Type == MYSCRIPTDATATYPE.SCRIPTDATASTRING)
                            {
                                string streamEventType = ((SCRIPTDATASTRING)scriptTag.Values[0].MyScriptDataValue).StringData;
                                if (streamEventType == "__stop__")
                                {
                                    if (scriptTag.Values[1].Type == MYSCRIPTDATATYPE.DOUBLE)
                                    {
                                        _recordingEndTime = ((DOUBLE)scriptTag.Values[1].MyScriptDataValue).Value;
                                    }
                                }
                            }

                        }
                        if (eventName == "onMetaData")
                        {
                            List<SCRIPTDATAOBJECTPROPERTY> metaDataProperties = ((SCRIPTDATAECMAARRAY)scriptTag.Values[0].MyScriptDataValue).Variables;
                            bool isValidMeta = false;
                            foreach (SCRIPTDATAOBJECTPROPERTY property in metaDataProperties)
                            {
                                switch(property.PropertyName.StringData)
                                {
                                    case "createdby":
                                        string createdBy = ((SCRIPTDATASTRING)property.PropertyData.MyScriptDataValue).StringData;
                                        if (createdBy == "FMS 3.5" || createdBy == "FMS 4.0" || createdBy.Contains("AMS"))
                                        {
                                            isValidMeta = true;
                                        }
                                        else
                                        {
                                            throw new InvalidRecordingException("This is not a Connect 8 or 9 Recording as it's created in " + createdBy + "  !");

                                        }
                                        break;
                                    case "creationdate":
                                        _recordingCreationDate = ((SCRIPTDATASTRING)property.PropertyData.MyScriptDataValue).StringData;
                                        break;
                                }
                            }
                            if (!isValidMeta)
                            {
                                throw new InvalidRecordingException("This is not a valid Connect 8 Recording!");
                            }
                        }
                    }
                    catch (InvalidRecordingException iex)
                    {
                        WriteLogLine(iex.Message);
                        throw iex;
                    }
                    catch (Exception ex)
                    {
                        Exception inner = new Exception("Exception occurred during reading indexstream event index : " + tag.Index + ". Something may not have gone as expected. Here's the exception message : " + ex.Message + "\t And here's the stacktrace : " + ex.StackTrace);
                        WriteLogLine(inner.Message);
                    }
                }
            }

            foreach (SpeakingInstance instance in _allSpeakingInstances)
            {
                foreach (RecordingUser user in _recordingUsers)
                {
                    if (instance.StreamPublisherId == user.Id)
                    {
                        user.AddSpeakingInstance(instance);
                    }
                }
            }                 

        }
        #region fields
        List<string> _allFiles = null;
        List<RecordingFLVFile> _allFLVFiles = null;
        List<string> _allXMLFiles = null;
        List<RecordingFLVFile> _allFtcontentFiles = null;
        RecordingFLVFile _indexstream = null;


        #endregion
    }
    #endregion

    #region InvalidRecording Exception
    /// <summary>
    /// This class represents an exception that is thrown when a recording doesn't seem to be in the right format. 
    /// </summary>
    public class InvalidRecordingException : Exception
    {
        /// <summary>
        /// Default Constructor to the InvalidRecordingException. This has to be extended since we'll be getting messages from Recording classes
        /// </summary>
        /// <param name="message"> Reason for the exception to be thrown </param>
        public InvalidRecordingException(string message) : base(message)
        { }

    }
    #endregion   

    #region RecordingFLVFile Class
    /// <summary>
    /// This class encapsulates the functionality of an QuanoNex.FLVFile. This is used within the Recording class
    /// </summary>
    public class RecordingFLVFile
    {
        #region Fields

        FLVFile _flvFile = null;
        QuanoNex.FLVOperations.GapReportFLV _gapReportFLV = null;
        string _fileName;
        string _filePath;
        #endregion

        #region Properties

        /// <summary> FLVFile that's to be represented </summary>
        /// <value>This property gets exposes the FLVFile within the RecordingFile</value>
        public FLVFile FLVFile
        {
            get
            {
                return _flvFile;
            }
        }
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }
        public string FilePath
        {
            get
            {
                return _filePath;
            }
        }
        #endregion
        Recording _recording = null;

        #region Constructor
        /// <summary>
        /// Initializes this instance of the class
        /// </summary>
        /// <param name="file"> Path to the FLV File</param>
        public RecordingFLVFile(string file, Recording recording)
        {
            _recording = recording;
            if (file.ToLower().EndsWith(".flv"))
            {
                string[] spl = file.Split(new char[] { '/', '\\' });
                _fileName = spl[spl.Length - 1];
                _filePath = file;
                _flvFile = null;
            }
            else throw new Exception("Invalid FLV File");
        }
        #endregion

        public bool IsFileLoaded
        {
            get
            {
                if (_flvFile == null) return false;
                else return true;
            }
        }

        public bool IsGapReportLoaded
        {
            get
            {
                if (_gapReportFLV == null) return false;
                else return true;
            }
        }

        public QuanoNex.FLVOperations.GapReportFLV GapReport
        {
            get
            {
                if (IsGapReportLoaded) return _gapReportFLV;
                else
                {
                    LoadGapReport();
                    return _gapReportFLV;
                }
            }
        }

        public void LoadFLV()
        {
            _flvFile = FLVFileOperation.ReadFLVFile(_filePath);            
        }

        public void LoadGapReport()
        {
            _gapReportFLV = new QuanoNex.FLVOperations.GapReportFLV(_filePath);
            _gapReportFLV.PerformTask();
        }

        public void UnLoadFLV()
        {
            _flvFile = null;
            _gapReportFLV = null;
        }

        public long Length
        {
            get
            {
                if (_flvFile == null) return -1;
                return _flvFile.FLVTags[_flvFile.FLVTags.Count - 1].TimeStampLong;
            }
        }

        public void UpdateFLVFile(string newFLVFilePath)
        {
            File.Copy(newFLVFilePath, _filePath, true);
            File.Delete(newFLVFilePath);
            UnLoadFLV();
        }

        public void ReWriteFLVFile()
        {
            string origPath = _flvFile.FilePath;
            string rewritePath;
            int i = 0;
            rewritePath = Path.Combine(Path.GetDirectoryName(origPath), Path.GetFileNameWithoutExtension(origPath) + i.ToString() + Path.GetExtension(origPath));
            while (File.Exists(rewritePath))
            {
                i++;
                rewritePath = Path.Combine(Path.GetDirectoryName(origPath), Path.GetFileNameWithoutExtension(origPath) + i.ToString() + Path.GetExtension(origPath));
            }
            FLVFileOperation.WriteFLVFile(_flvFile, rewritePath);
            File.Delete(origPath);
            File.Move(rewritePath, origPath);
        }

        public void FixFLVDuration()
        {
            QuanoNex.FLVOperations.ReadFLVDuration durationReader = new QuanoNex.FLVOperations.ReadFLVDuration(FilePath);
            durationReader.PerformTask();
            if (durationReader.Duration != durationReader.LastTimeStamp / 1000d)
            {
                string newFile = _recording.GetTempNameForUpdatingFile(FilePath);
                QuanoNex.FLVOperations.ModifyFLVDuration durationModifier = new QuanoNex.FLVOperations.ModifyFLVDuration(FilePath, newFile, durationReader.LastTimeStamp);
                durationModifier.PerformTask();
                UpdateFLVFile(newFile);
            }
        }
    }
    #endregion

    #region RecordingUser
    // Encapsulates a user in the recording
    /// <summary> This class encapsulates a user within a recording and the various talking instances he has </summary>
    /// <value>This class provides information over a user in the recording which includes information such as 
    /// his userName, Id, role , joinTime. It offers the user's list of SpeakingInstances </value>
    public class RecordingUser
    {
        List<SpeakingInstance> _speakingInstances;
        string _name;
        int _id;
        string _role;
        double _joinTime;
        double _leftTime;

        /// <summary>
        /// This gets a list of all the speaking instances of this user.
        /// </summary>
        public List<SpeakingInstance> SpeakingInstances
        {
            get { return _speakingInstances; }
        }

        /// <summary>
        /// This gets or sets the name of the user.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// This gets or sets the Id of the user. This may be zero for recordings that do not facillitate the id of the users.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// This gets or sets the role of the user.
        /// </summary>
        public string Role
        {
            get { return _role; }
            set { _role = value; }
        }

        /// <summary>
        /// This gets or sets the time while the user joined in the recording. The time is described in milliseconds. This may be -1 for recordings that do not facillitate this information.
        /// </summary>
        public double JoinTime
        {
            get { return _joinTime; }
            set { _joinTime = value; }
        }

        /// <summary>
        /// This gets or sets the time while the user left the recording. The time is described in milliseconds. This may be -1 for recordings that do not facillitate this information.
        /// </summary>
        public double LeftTime
        {
            get { return _leftTime; }
            set { _leftTime = value; }
        }

        /// <summary>
        /// Adds a speaking instance to the user
        /// </summary>
        /// <param name="instance">Speaking instance to be added</param>
        public void AddSpeakingInstance(SpeakingInstance instance)
        {
            if (_speakingInstances == null) _speakingInstances = new List<SpeakingInstance>();
            _speakingInstances.Add(instance);
            instance.StreamPublisher = this;
        }

        /// <summary>
        /// Initializes this instance of the RecordingUser class.
        /// </summary>
        /// <param name="name"> Name of the user</param>
        /// <param name="id"> Id of the user</param>
        /// <param name="role"> Role of the user</param>
        /// <param name="joinTime"> Time while the user joined</param>
        public RecordingUser(string name, int id, string role, double joinTime)
        {
            _name = name;
            _id = id;
            _role = role;
            _joinTime = joinTime;
            _leftTime = -1;
            _speakingInstances = null;
        }

        /// <summary>
        /// Initializes this instance of the RecordingUser class with no-information
        /// </summary>
        public RecordingUser()
        {
            _name = "";
            _id = 0;
            _role = "";
            _joinTime = -1;
            _leftTime = -1;
            _speakingInstances = null;
        }
    }
    #endregion

    #region SpeakingInstance class
    // Class that specifies speaking instance of each user
    /// <summary> This class encapsulates a talking instance of a user in the recording</summary>
    /// <value>This few classes provide information over a user, his id, role , joinTime and talking instances etc..</value>
    /// <remarks>This represents the Speaking/Talking instance(s) of a user in a recording</remarks> 
    public class SpeakingInstance
    {
        double _startTime;
        double _endTime;
        string _fileName;
        int _streamPublisherId;
        string _streamId;

        /// <summary>
        /// This gets or sets the time, while the user started speaking in the recording
        /// </summary>
        public double StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// This gets or sets the time, while the user stopped speaking in the recording
        /// </summary>
        public double EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// This gets or sets the name of the File associated with this Speaking instance
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// This gets or sets the id of the stream publisher. This'll be -1 if this information is not available
        /// </summary>
        public int StreamPublisherId
        {
            get { return _streamPublisherId; }
            set { _streamPublisherId = value; }
        }

        /// <summary>
        /// This gets or sets the stream id of the stream. This'll be empty if this information is not available
        /// </summary>
        public string StreamId
        {
            get { return _streamId; }
            set { _streamId = value; }
        }

        /// <summary>
        /// Initializes this instance of the SpeakingInstance class.
        /// </summary>
        /// <param name="startTime"> Time at which the user started his speaking instance</param>
        /// <param name="endTime"> Time at which the user ended his speaking instance</param>
        /// <param name="fileName"> the fileName in the recording archive associated with this speaking instance</param>
        public SpeakingInstance(double startTime, double endTime, string fileName)
        {
            _startTime = startTime;
            _endTime = endTime;
            _fileName = fileName;
            _streamPublisherId = -1;
            _streamId = "";
        }

        /// <summary>
        /// Initializes this instance of the SpeakingInstance class.
        /// </summary>
        /// <param name="startTime"> Time at which the user started his speaking instance</param>
        /// <param name="fileName"> the fileName in the recording archive associated with this speaking instance</param>
        /// <remarks> There's no EndTime mentioned , so the EndTime will be 0 </remarks>
        public SpeakingInstance(double startTime, string fileName)
        {
            _startTime = startTime;
            _fileName = fileName;
            _endTime = 0;
            _streamPublisherId = -1;
            _streamId = "";
        }

        /// <summary>
        /// Initializes this instance of the SpeakingInstance class without any information
        /// </summary>
        public SpeakingInstance()
        {
            _startTime = -1;
            _fileName = "";
            _endTime = -1;
            _streamPublisherId = -1;
            _streamId = "";
        }

        RecordingUser _streamPublisher = null;

        public RecordingUser StreamPublisher
        {
            get
            {
                return _streamPublisher;
            }
            set
            {
                _streamPublisher = value;
            }
        }
    }
    #endregion
}
