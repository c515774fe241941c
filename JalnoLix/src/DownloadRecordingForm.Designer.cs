namespace JalnoLix {
    partial class DownloadRecordingForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadRecordingForm));
            this.labelRecordingUrl = new System.Windows.Forms.Label();
            this.labelDomain = new System.Windows.Forms.Label();
            this.labelLogin = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxRecordingURL = new System.Windows.Forms.TextBox();
            this.textBoxDomain = new System.Windows.Forms.TextBox();
            this.textBoxLogin = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxRecordingFile = new System.Windows.Forms.TextBox();
            this.labelSaveFileLocation = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pictureBoxProgress = new System.Windows.Forms.PictureBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.checkBoxLoginNotRequired = new System.Windows.Forms.CheckBox();
            this.labelErrorMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // labelRecordingUrl
            // 
            this.labelRecordingUrl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelRecordingUrl.AutoSize = true;
            this.labelRecordingUrl.BackColor = System.Drawing.Color.Transparent;
            this.labelRecordingUrl.Location = new System.Drawing.Point(25, 79);
            this.labelRecordingUrl.Name = "labelRecordingUrl";
            this.labelRecordingUrl.Size = new System.Drawing.Size(90, 13);
            this.labelRecordingUrl.TabIndex = 0;
            this.labelRecordingUrl.Text = "Recording URL : ";
            this.labelRecordingUrl.Visible = false;
            // 
            // labelDomain
            // 
            this.labelDomain.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDomain.AutoSize = true;
            this.labelDomain.BackColor = System.Drawing.Color.Transparent;
            this.labelDomain.Location = new System.Drawing.Point(20, 109);
            this.labelDomain.Name = "labelDomain";
            this.labelDomain.Size = new System.Drawing.Size(95, 13);
            this.labelDomain.TabIndex = 1;
            this.labelDomain.Text = "Connect Domain : ";
            this.labelDomain.Visible = false;
            // 
            // labelLogin
            // 
            this.labelLogin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelLogin.AutoSize = true;
            this.labelLogin.BackColor = System.Drawing.Color.Transparent;
            this.labelLogin.Location = new System.Drawing.Point(73, 144);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(42, 13);
            this.labelLogin.TabIndex = 2;
            this.labelLogin.Text = "Login : ";
            this.labelLogin.Visible = false;
            // 
            // labelPassword
            // 
            this.labelPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPassword.AutoSize = true;
            this.labelPassword.BackColor = System.Drawing.Color.Transparent;
            this.labelPassword.Location = new System.Drawing.Point(53, 173);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(62, 13);
            this.labelPassword.TabIndex = 3;
            this.labelPassword.Text = "Password : ";
            this.labelPassword.Visible = false;
            // 
            // textBoxRecordingURL
            // 
            this.textBoxRecordingURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRecordingURL.Location = new System.Drawing.Point(157, 76);
            this.textBoxRecordingURL.Name = "textBoxRecordingURL";
            this.textBoxRecordingURL.Size = new System.Drawing.Size(298, 20);
            this.textBoxRecordingURL.TabIndex = 0;
            this.textBoxRecordingURL.Visible = false;
            this.textBoxRecordingURL.TextChanged += new System.EventHandler(this.textBoxRecordingURL_TextChanged);
            this.textBoxRecordingURL.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRecordingURL_Validating);
            // 
            // textBoxDomain
            // 
            this.textBoxDomain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDomain.Location = new System.Drawing.Point(157, 105);
            this.textBoxDomain.Name = "textBoxDomain";
            this.textBoxDomain.ReadOnly = true;
            this.textBoxDomain.Size = new System.Drawing.Size(298, 20);
            this.textBoxDomain.TabIndex = 1;
            this.textBoxDomain.Visible = false;
            this.textBoxDomain.TextChanged += new System.EventHandler(this.textBoxDomain_TextChanged);
            this.textBoxDomain.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxDomain_Validating);
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLogin.Location = new System.Drawing.Point(157, 137);
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.Size = new System.Drawing.Size(178, 20);
            this.textBoxLogin.TabIndex = 2;
            this.textBoxLogin.Visible = false;
            this.textBoxLogin.TextChanged += new System.EventHandler(this.textBoxLogin_TextChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(157, 166);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(298, 20);
            this.textBoxPassword.TabIndex = 4;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Visible = false;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(61, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(354, 19);
            this.label5.TabIndex = 8;
            this.label5.Text = "Enter the Recording Information to Download";
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonDownload.BackColor = System.Drawing.Color.Red;
            this.buttonDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDownload.Enabled = false;
            this.buttonDownload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDownload.ForeColor = System.Drawing.Color.White;
            this.buttonDownload.Location = new System.Drawing.Point(63, 260);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(140, 23);
            this.buttonDownload.TabIndex = 7;
            this.buttonDownload.Text = "Download Recording";
            this.buttonDownload.UseVisualStyleBackColor = false;
            this.buttonDownload.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            this.buttonDownload.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonCancel.BackColor = System.Drawing.Color.Red;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Location = new System.Drawing.Point(234, 260);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(140, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // textBoxRecordingFile
            // 
            this.textBoxRecordingFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRecordingFile.Location = new System.Drawing.Point(157, 198);
            this.textBoxRecordingFile.Name = "textBoxRecordingFile";
            this.textBoxRecordingFile.ReadOnly = true;
            this.textBoxRecordingFile.Size = new System.Drawing.Size(267, 20);
            this.textBoxRecordingFile.TabIndex = 5;
            this.textBoxRecordingFile.Visible = false;
            // 
            // labelSaveFileLocation
            // 
            this.labelSaveFileLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSaveFileLocation.AutoSize = true;
            this.labelSaveFileLocation.BackColor = System.Drawing.Color.Transparent;
            this.labelSaveFileLocation.Location = new System.Drawing.Point(11, 205);
            this.labelSaveFileLocation.Name = "labelSaveFileLocation";
            this.labelSaveFileLocation.Size = new System.Drawing.Size(104, 13);
            this.labelSaveFileLocation.TabIndex = 11;
            this.labelSaveFileLocation.Text = "Save File Location : ";
            this.labelSaveFileLocation.Visible = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonBrowse.Location = new System.Drawing.Point(430, 196);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(25, 23);
            this.buttonBrowse.TabIndex = 6;
            this.buttonBrowse.Text = ". .";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Visible = false;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Connect Recording Archive|*.zip";
            // 
            // pictureBoxProgress
            // 
            this.pictureBoxProgress.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pictureBoxProgress.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxProgress.Image = global::JalnoLix.Properties.Resources.mini_loader;
            this.pictureBoxProgress.Location = new System.Drawing.Point(157, 225);
            this.pictureBoxProgress.Name = "pictureBoxProgress";
            this.pictureBoxProgress.Size = new System.Drawing.Size(20, 19);
            this.pictureBoxProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxProgress.TabIndex = 14;
            this.pictureBoxProgress.TabStop = false;
            this.pictureBoxProgress.Visible = false;
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelMessage.AutoSize = true;
            this.labelMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelMessage.Location = new System.Drawing.Point(195, 228);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(102, 13);
            this.labelMessage.TabIndex = 15;
            this.labelMessage.Text = "Checking Credential";
            this.labelMessage.Visible = false;
            // 
            // checkBoxLoginNotRequired
            // 
            this.checkBoxLoginNotRequired.AutoSize = true;
            this.checkBoxLoginNotRequired.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxLoginNotRequired.Location = new System.Drawing.Point(337, 139);
            this.checkBoxLoginNotRequired.Name = "checkBoxLoginNotRequired";
            this.checkBoxLoginNotRequired.Size = new System.Drawing.Size(118, 17);
            this.checkBoxLoginNotRequired.TabIndex = 3;
            this.checkBoxLoginNotRequired.Text = "Login Not Required";
            this.checkBoxLoginNotRequired.UseVisualStyleBackColor = false;
            this.checkBoxLoginNotRequired.Visible = false;
            this.checkBoxLoginNotRequired.CheckedChanged += new System.EventHandler(this.checkBoxLoginNotRequired_CheckedChanged);
            this.checkBoxLoginNotRequired.EnabledChanged += new System.EventHandler(this.checkBoxLoginNotRequired_CheckedChanged);
            // 
            // labelErrorMsg
            // 
            this.labelErrorMsg.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelErrorMsg.AutoSize = true;
            this.labelErrorMsg.BackColor = System.Drawing.Color.Transparent;
            this.labelErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.labelErrorMsg.Location = new System.Drawing.Point(102, 228);
            this.labelErrorMsg.Name = "labelErrorMsg";
            this.labelErrorMsg.Size = new System.Drawing.Size(29, 13);
            this.labelErrorMsg.TabIndex = 16;
            this.labelErrorMsg.Text = "Error";
            this.labelErrorMsg.Visible = false;
            // 
            // DownloadRecordingForm
            // 
            this.AcceptButton = this.buttonDownload;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(477, 304);
            this.Controls.Add(this.labelErrorMsg);
            this.Controls.Add(this.checkBoxLoginNotRequired);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.pictureBoxProgress);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxRecordingFile);
            this.Controls.Add(this.labelSaveFileLocation);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDownload);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxLogin);
            this.Controls.Add(this.textBoxDomain);
            this.Controls.Add(this.textBoxRecordingURL);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelLogin);
            this.Controls.Add(this.labelDomain);
            this.Controls.Add(this.labelRecordingUrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadRecordingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download Recording";
            this.Load += new System.EventHandler(this.DownloadRecordingForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DownloadRecordingForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelRecordingUrl;
        private System.Windows.Forms.Label labelDomain;
        private System.Windows.Forms.Label labelLogin;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxRecordingURL;
        private System.Windows.Forms.TextBox textBoxDomain;
        private System.Windows.Forms.TextBox textBoxLogin;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxRecordingFile;
        private System.Windows.Forms.Label labelSaveFileLocation;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.PictureBox pictureBoxProgress;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.CheckBox checkBoxLoginNotRequired;
        private System.Windows.Forms.Label labelErrorMsg;
    }
}
