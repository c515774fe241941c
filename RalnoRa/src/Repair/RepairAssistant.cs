/*
 * Serves as the entry point for repairs on one Recording. Building the assistant runs the general
 * repair at once, so every archive is signed and gets any missing metadata and mainstream file
 * before an optional repair is chosen. Each public Perform method then builds a fresh repair
 * object for the same Recording and runs it, and nothing here limits the order or number of calls.
 * MP3IntegrationInput bundles the three arguments of PerformAudioIntegration. RepairError and its
 * FileMissingRepairError subclass carry problems that the repairs record on the Recording.
 */
using QuanoNex;
using QuanoNex.FLVOperations;

namespace RalnoRa.Repair
{
    public class RepairAssistant
    {
        private Recording _recording = null;

        public RepairAssistant(Recording recording)
        {
            _recording = recording;
            // Running the general repair here means the constructor itself writes files into the
            // archive, and creating a second assistant for the same recording writes the signature
            // file again.
            PerformGeneralRepair();
        }

        
        private void PerformGeneralRepair()
        {
            GeneralRepair repair = new GeneralRepair(_recording);
            repair.SignRecording();
            repair.FixDocumentMetadata();
            repair.FixMainstream();
            
        }
        public void PerformAudioVideoRepair()
        {
            AudioAndVideo.AudioVideoRepair repair = new AudioAndVideo.AudioVideoRepair(_recording);
            repair.Repair();
        }

        public void PerformPlaybackFreezeRepair()
        {
            PlaybackFreeze.PlaybackFreezeRepair repair = new PlaybackFreeze.PlaybackFreezeRepair(_recording);
            repair.Repair();
        }

        public void RemovePointerFromSharePods()
        {
            SharePod.SharePodRepair repair = new SharePod.SharePodRepair(_recording);
            repair.RemovePointersFromSharePods();
        }

        public void PerformAggressiveAudioVideoRepair()
        {
            AudioAndVideo.AggressiveAudioVideoRepair repair = new AudioAndVideo.AggressiveAudioVideoRepair(_recording);
            repair.Repair();
        }

        /// <summary>
        /// Passes the arguments straight to AudioIntegrator.IntegrateMP3Audio, which includes the
        /// MP3 in the archive and inserts a start event into the indexstream near timeToEmbedAt.
        /// </summary>
        public void PerformAudioIntegration(string mp3AudioFile, double timeToEmbedAt, bool removeExistingEntries)
        {
            AudioIntegration.AudioIntegrator integrator = new AudioIntegration.AudioIntegrator(_recording);
            integrator.IntegrateMP3Audio(mp3AudioFile, timeToEmbedAt, removeExistingEntries);
        }

        public Recording Recording
        {
            get { return _recording; }
        }
    }


    public class MP3IntegrationInput
    {
        private string _mp3FilePath;
        private double _timeToEmbedAt;
        private bool _removeExistingEntries;

        public MP3IntegrationInput(string mp3FilePath, double timeToEmbedAt, bool removeExistingEntries)
        {
            _mp3FilePath = mp3FilePath;
            _timeToEmbedAt = timeToEmbedAt;
            _removeExistingEntries = removeExistingEntries;
            
        }

        /// <summary>
        /// The parameterless constructor leaves the path null, the time zero and the flag false
        /// until the setters fill them.
        /// </summary>
        public MP3IntegrationInput()
        {
        }

        public string MP3FilePath
        {
            get { return _mp3FilePath; }
            set { _mp3FilePath = value; }
        }

        public double TimeToEmbedAt
        {
            get { return _timeToEmbedAt; }
            set { _timeToEmbedAt = value; }
        }

        public bool RemoveExistingEntries
        {
            get { return _removeExistingEntries; }
            set { _removeExistingEntries = value; }
        }
    }

    public class RepairError
    {
        private string _message;
        private ErrorType _errorType;

        public string Message
        {
            get { return _message; }
        }

        public ErrorType ErrorType
        {
            get { return _errorType; }
        }

        public RepairError(string message, ErrorType errorType)
        {
            _message = message;
            _errorType = errorType;
        }
        
    }

    /// <summary>
    /// Fixes ErrorType to FileMissing and keeps the missing name, which the audio/video repairs set
    /// to the speaking instance's file name without extension.
    /// </summary>
    public class FileMissingRepairError : RepairError
    {
        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
        }

        public FileMissingRepairError(string message, string fileName)
            : base(message, ErrorType.FileMissing)
        {
            _fileName = fileName;
        }
    }
}
