/*
 * Provides the main window. The user either downloads a recording through DownloadRecordingForm or
 * opens a local zip. The file is loaded as a Recording, its summary is listed, and Repair and Save
 * is enabled. That button runs the checked repairs in a fixed order on the open recording, lists
 * the repair errors gathered on it and writes a new zip. Progress and failures are appended to the
 * results box.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using RalnoRa;
using RalnoRa.Repair;

namespace JalnoLix
{
    public partial class MainWindow : Form
    {
        #region Member_variables

        #region Download_Details
        // Set by DownloadRecordingForm once the credential is checked.
        public string recordingURL;
        public string connectURL;
        public string login;
        public string password;
        /// <summary>
        /// Must be the instance that ran the authorization check, because the login cookies live
        /// inside it.
        /// </summary>
        public JRDULib.JRDUOperator jrduOperator;
        public string recordingFile;
        #endregion

        /// <summary>
        /// Both stay null until OpenRecording succeeds, and the Repair and Save button is enabled
        /// only after that.
        /// </summary>
        private Recording recording = null;
        private RepairAssistant repairAssistant = null;

        #endregion

        public MainWindow()
        {
            InitializeComponent();
        }

        private void MainWindow_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Paints a vertical yellow-to-white gradient over the whole client area. Any
                // exception from painting is swallowed so the Paint handler never throws.
                LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.Yellow, Color.White, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(brush, ClientRectangle);
                brush.Dispose();
            }
            catch (Exception)
            {
            }
        }

        #region Button Events

        /// <summary>
        /// Event used to handle the mouse enter event of the buttons.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseEnter(object sender, System.EventArgs e)
        {
            // This handler is attached only to buttons in the designer, so the cast always yields
            // a Button.
            Button b = (sender as Button);
            b.BackColor = Color.White;
            b.ForeColor = Color.Red;
        }

        /// <summary>
        /// Event used to handle the mouse leave eveent of the button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseLeave(object sender, System.EventArgs e)
        {
            Button b = (sender as Button);
            // Restores the red and white colors the designer gives the hover buttons.
            b.BackColor = Color.Red;
            b.ForeColor = Color.White;
        }

        private void buttonDownloadRecording_Click(object sender, EventArgs e)
        {
            using (DownloadRecordingForm downloadForm = new DownloadRecordingForm())
            {
                // The download runs only when the dialog closes with OK, which is when it has
                // filled the download fields.
                if (downloadForm.ShowDialog(this) == DialogResult.OK)
                    DownloadRecording();
            }
        }

        private void buttonOpenRecording_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                OpenRecording(openFileDialog1.FileName);
        }

        private void buttonBrowseMP3_Click(object sender, EventArgs e)
        {
            if (openFileDialogMP3.ShowDialog() == DialogResult.OK)
                textBoxMP3File.Text = openFileDialogMP3.FileName;
        }

        private void buttonRepairAndSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                RepairAndSave(saveFileDialog1.FileName);
        }

        #endregion

        #region Jobs

        /// <summary>
        /// Downloads the recording set by DownloadRecordingForm into recordingFile and opens it.
        /// </summary>
        public void DownloadRecording()
        {
            // Runs on the UI thread, so the window does not respond until the download finishes.
            ShowResult("Downloading " + recordingURL + " to " + recordingFile);
            try
            {
                jrduOperator.DownloadRecording(recordingURL, recordingFile);
            }
            catch (Exception ex)
            {
                ShowResult("Download failed : " + ex.Message);
                // After a failed download nothing is opened, and any recording already open stays
                // loaded.
                return;
            }
            OpenRecording(recordingFile);
        }

        /// <summary>
        /// Opens a recording archive, runs the general repair and shows what the recording holds.
        /// </summary>
        public void OpenRecording(string recordingFilePath)
        {
            // Clears the previous recording first, so a failed open leaves no recording loaded and
            // the repair button disabled.
            recording = null;
            repairAssistant = null;
            buttonRepairAndSave.Enabled = false;
            try
            {
                // Extracts into a "JalnoLix" folder under the temp path. Only
                // InvalidRecordingException is reported here; other exceptions propagate to the
                // click handler.
                recording = new Recording(recordingFilePath, Path.Combine(Path.GetTempPath(), "JalnoLix"));
            }
            catch (InvalidRecordingException ex)
            {
                ShowResult(ex.Message);
                return;
            }
            repairAssistant = new RepairAssistant(recording);
            ShowResult("Opened " + recordingFilePath);
            ShowResult("Created on : " + recording.RecordingCreationDate);
            // RecordingLength is a double in milliseconds. Convert.ToInt64 rounds it to the
            // nearest whole number, so 1500.5 becomes 1500 (ties go to even), before it is
            // formatted.
            ShowResult("Length : " + Recording.GetTimeStamp(Convert.ToInt64(recording.RecordingLength)));
            ShowResult("Users : " + recording.RecordingUsers.Count + ", Speaking instances : " + recording.AllSpeakingInstances.Count + ", Layouts : " + recording.AllLayouts.Count);
            buttonRepairAndSave.Enabled = true;
        }

        /// <summary>
        /// Runs the checked repairs on the open recording and saves the repaired archive.
        /// </summary>
        public void RepairAndSave(string outputFilePath)
        {
            try
            {
                // The checks are independent and can be combined. They run in this order on the
                // same recording, so each repair sees the changes of the ones before it.
                if (checkBoxAudioVideoRepair.Checked)
                {
                    ShowResult("Running Audio/Video Repair");
                    repairAssistant.PerformAudioVideoRepair();
                }
                if (checkBoxAggressiveAudioVideoRepair.Checked)
                {
                    ShowResult("Running Aggressive Audio/Video Repair");
                    repairAssistant.PerformAggressiveAudioVideoRepair();
                }
                if (checkBoxPlaybackFreezeRepair.Checked)
                {
                    ShowResult("Running Playback Freeze Repair");
                    repairAssistant.PerformPlaybackFreezeRepair();
                }
                if (checkBoxRemovePointers.Checked)
                {
                    ShowResult("Removing Pointers from Share Pods");
                    repairAssistant.RemovePointerFromSharePods();
                }
                if (checkBoxIntegrateMP3.Checked)
                {
                    ShowResult("Integrating MP3 Audio");
                    // The embed time is parsed from the text box by Recording.GetMilliseconds. The
                    // designer default is "00:00:00:000".
                    MP3IntegrationInput input = new MP3IntegrationInput(textBoxMP3File.Text, Recording.GetMilliseconds(textBoxTimeToEmbedAt.Text), checkBoxRemoveExistingTelephony.Checked);
                    repairAssistant.PerformAudioIntegration(input.MP3FilePath, input.TimeToEmbedAt, input.RemoveExistingEntries);
                }
                // Errors accumulate on the recording and are not cleared here, so a second Repair
                // and Save lists the earlier errors again.
                foreach (RepairError error in recording.AllRepairErrors)
                {
                    ShowResult(error.ErrorType + " : " + error.Message);
                }
                // Is reached only if no step threw. Any exception skips saving and shows its
                // message instead.
                recording.GenerateOutput(outputFilePath);
                ShowResult("Saved to " + outputFilePath);
            }
            catch (Exception ex)
            {
                ShowResult(ex.Message);
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Adds a line to the results.
        /// </summary>
        private void ShowResult(string text)
        {
            // Adds a line break after each entry so every message sits on its own line.
            textBoxResults.AppendText(text + Environment.NewLine);
        }

        #endregion
    }
}
