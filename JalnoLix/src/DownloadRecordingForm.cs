using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JalnoLix
{
    public partial class DownloadRecordingForm : Form
    {
        #region Member_variables

        #region Known_Constants
        private const string DOWNLOAD_RECORDING_TEXT = "Submit for Download";
        private const string VALIDATE_CREDENTIALS_TEXT = "Download Recording";
        private const string INVALID_CREDENTIAL_ERROR = "Invalid credential. Please check the credentials and try again.";
        private const string CHECKING_CREDENTIAL_TEXT = "Checking Credential..";
        #endregion

        #region Validation_Flags
        private bool textBoxRecordingUrlValidated = false;
        private bool textBoxDomainValidated = false;
        private bool textBoxLoginValidated = false;
        private bool textBoxPasswordValidated = false;
        private bool textBoxRecordingFileValidated = false;
        #endregion

        #endregion

        public DownloadRecordingForm()
        {
            InitializeComponent();
        }

        private void DownloadRecordingForm_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.Yellow, Color.White, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(brush, ClientRectangle);
                brush.Dispose();
            }
            catch (Exception)
            {
            }
        }
        
        #region Validation Flags

        private bool isValidatedForDownload
        {
            get
            {
                if (textBoxRecordingUrlValidated &&
                    textBoxDomainValidated &&
                    textBoxLoginValidated &&
                    textBoxPasswordValidated &&
                    textBoxRecordingFileValidated)
                    return true;
                else return false;
            }
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Handles cancel button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Event used to handle the mouse enter event of the buttons.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseEnter(object sender, System.EventArgs e)
        {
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
            b.BackColor = Color.Red;
            b.ForeColor = Color.White;
        }

        /// <summary>
        /// Event used to handle the download button click event.
        /// It checks if the given credential can be used to download the given recording.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            DisableAllInputs();
            ShowProgressBar(CHECKING_CREDENTIAL_TEXT);
            ((Button)sender).Enabled = false;

            // Get the details.
            string connectURL = textBoxDomain.Text;
            string recordingURL = textBoxRecordingURL.Text;
            string login = "";
            string password = "";
            
            if(!this.checkBoxLoginNotRequired.Checked)
            {
                login = textBoxLogin.Text;
                password = textBoxPassword.Text;
            }

            JRDULib.JRDUOperator jrduOperator = new JRDULib.JRDUOperator(connectURL, login, password);
            jrduOperator.CanBeDownloadedAsync(recordingURL);

            while (jrduOperator.IsCheckingAuthorization)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            if (!jrduOperator.ExceptionOccurred && jrduOperator.IsAuthorizedToDownload)
            {
                MainWindow mainWindow = ((MainWindow)Owner);
                mainWindow.recordingURL = recordingURL;
                mainWindow.connectURL = connectURL;
                mainWindow.login = login;
                mainWindow.password = password;
                mainWindow.jrduOperator = jrduOperator;

                //Take the Recording file
                mainWindow.recordingFile = textBoxRecordingFile.Text;

                this.DialogResult = DialogResult.OK;
            }
            else
            {
                HideProgressBar();
                ((Button)sender).Enabled = true;
                if (jrduOperator.ExceptionOccurred)
                {
                    labelErrorMsg.Text = jrduOperator.ExceptionThrown.Message;
                    labelErrorMsg.Visible = true;
                }
                else if (!jrduOperator.IsAuthorizedToDownload)
                {
                    labelErrorMsg.Text = INVALID_CREDENTIAL_ERROR;
                    labelErrorMsg.Visible = true;
                }
                EnableAndShowAllDownloadInputs();
            }
        }

        #endregion

        #region TextBox Events

        /// <summary>
        /// Event raised when the recording URL text changes; the URL is validated on leaving the textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxRecordingURL_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event used to handle the validation of the connect domain.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxDomain_TextChanged(object sender, EventArgs e)
        {
            textBoxDomain_Validating(sender, null);
        }

        /// <summary>
        /// Event used to handle the validation of the login.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLogin_TextChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).Text.Length > 3)
            {
                textBoxLoginValidated = true;
            }
            else
            {
                textBoxLoginValidated = false;
            }
            UpdateDownloadButton();
        }

        /// <summary>
        /// Event used to handle the validation of the password.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).Text.Length > 3)
                textBoxPasswordValidated = true;
            else textBoxPasswordValidated = false;

            UpdateDownloadButton();
        }

        /// <summary>
        /// Event used to handle the validatio of the recording file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxRecordingFile.Text = saveFileDialog1.FileName;
                textBoxRecordingFileValidated = true;
            }
            else textBoxRecordingFileValidated = false;

            UpdateDownloadButton();
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Executes certain tasks once the window is loaded.
        /// Sets the download button text, shows and enables the inputs and hides the error message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownloadRecordingForm_Load(object sender, EventArgs e)
        {
            buttonDownload.Text = VALIDATE_CREDENTIALS_TEXT;
            EnableAndShowAllDownloadInputs();
            this.labelErrorMsg.Visible = false;
        }

        #endregion

        #region TextBox Validation

        /// <summary>
        /// Used to validate the textboxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxRecordingURL_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Uri domain;
            try
            {
                domain = new Uri(((TextBox)sender).Text);
            }
            catch (UriFormatException)
            {
                try
                {
                    domain = new Uri("http://" + ((TextBox)sender).Text);
                }
                catch (UriFormatException)
                {
                    textBoxRecordingUrlValidated = false;
                    textBoxDomain.Text = "";
                    UpdateDownloadButton();
                    return;
                }
            }

            string connectUrl = domain.GetLeftPart(UriPartial.Authority) + "/";

            textBoxDomain.Text = connectUrl;

            string recordingURL = domain.GetLeftPart(UriPartial.Path);

            if (domain.Segments[domain.Segments.Length - 1].Length > 1)
                saveFileDialog1.FileName = domain.Segments[domain.Segments.Length - 1].Replace('/',' ') + "-recording";
            else saveFileDialog1.FileName = "recording.zip";
            ((TextBox)sender).Text = recordingURL;
            textBoxRecordingUrlValidated = true;
            UpdateDownloadButton();
        }

        /// <summary>
        /// Used to validate the textboxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxDomain_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Uri domain;
            try
            {
                domain = new Uri(((TextBox)sender).Text);
            }
            catch (UriFormatException)
            {
                try
                {
                    domain = new Uri("http://" + ((TextBox)sender).Text);
                    ((TextBox)sender).Text = "http://" + ((TextBox)sender).Text;
                }
                catch (UriFormatException)
                {
                    textBoxDomainValidated = false;
                    UpdateDownloadButton();
                    return;
                }
            }
            textBoxDomainValidated = true;
            UpdateDownloadButton();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Updates the Tex and Enables/Disables the download button depending upon validation.
        /// </summary>
        private void UpdateDownloadButton()
        {
            if (isValidatedForDownload)
            {
                buttonDownload.Enabled = true;
                buttonDownload.Text = VALIDATE_CREDENTIALS_TEXT;
            }
            else
            {
                buttonDownload.Enabled = false;
                buttonDownload.Text = VALIDATE_CREDENTIALS_TEXT;
            }
        }

        /// <summary>
        /// Disables all the form inputs
        /// </summary>
        private void DisableAllInputs()
        {
            textBoxRecordingURL.Enabled = false;
            textBoxDomain.Enabled = false;
            textBoxLogin.Enabled = false;
            textBoxPassword.Enabled = false;
            textBoxRecordingFile.Enabled = false;
            buttonBrowse.Enabled = false;
            this.checkBoxLoginNotRequired.Enabled = false;
            this.labelErrorMsg.Visible = false;
            this.labelErrorMsg.Text = "";
        }

        /// <summary>
        /// Enables and shows all the form inputs.
        /// </summary>
        private void EnableAndShowAllDownloadInputs()
        {
            textBoxRecordingURL.Enabled = true;
            textBoxDomain.Enabled = true;
            textBoxLogin.Enabled = true;
            textBoxPassword.Enabled = true;
            textBoxRecordingFile.Enabled = true;
            buttonBrowse.Enabled = true;

            this.textBoxRecordingURL.Visible = true;
            this.textBoxDomain.Visible = true;
            this.textBoxLogin.Visible = true;
            this.textBoxPassword.Visible = true;
            this.textBoxRecordingFile.Visible = true;
            this.buttonBrowse.Visible = true;
            this.labelRecordingUrl.Visible = true;
            this.labelDomain.Visible = true;
            this.labelLogin.Visible = true;
            this.labelPassword.Visible = true;
            this.labelSaveFileLocation.Visible = true;
            this.checkBoxLoginNotRequired.Enabled = true;
            this.checkBoxLoginNotRequired.Visible = true;

        }


        /// <summary>
        /// Shows the in progress bar with the text message at the bottom of the form.
        /// </summary>
        private void ShowProgressBar(string message)
        {
            this.pictureBoxProgress.Visible = true;
            this.labelMessage.Text = message;
            this.labelMessage.Visible = true;
        }

        /// <summary>
        /// Hides the processing bar with the text message below.
        /// </summary>
        private void HideProgressBar()
        {
            this.pictureBoxProgress.Visible = false;
            this.labelMessage.Visible = false;
        }

        #endregion

        private void checkBoxLoginNotRequired_CheckedChanged(object sender, EventArgs e)
        {
            if(((CheckBox)sender).Checked)
            {
                this.textBoxLogin.Enabled = false;
                this.textBoxPassword.Enabled = false;
                this.textBoxLoginValidated = true;
                this.textBoxPasswordValidated = true;
                this.UpdateDownloadButton();
            }
            else
            {
                this.textBoxLogin.Enabled = true;
                this.textBoxPassword.Enabled = true;
                this.textBoxLogin_TextChanged(this.textBoxLogin, null);
                this.textBoxPassword_TextChanged(this.textBoxPassword, null);
            }
        }

    }
}
