namespace JalnoLix {
    partial class MainWindow {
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonDownloadRecording = new System.Windows.Forms.Button();
            this.buttonOpenRecording = new System.Windows.Forms.Button();
            this.checkBoxAudioVideoRepair = new System.Windows.Forms.CheckBox();
            this.checkBoxAggressiveAudioVideoRepair = new System.Windows.Forms.CheckBox();
            this.checkBoxPlaybackFreezeRepair = new System.Windows.Forms.CheckBox();
            this.checkBoxRemovePointers = new System.Windows.Forms.CheckBox();
            this.checkBoxIntegrateMP3 = new System.Windows.Forms.CheckBox();
            this.labelMP3File = new System.Windows.Forms.Label();
            this.textBoxMP3File = new System.Windows.Forms.TextBox();
            this.buttonBrowseMP3 = new System.Windows.Forms.Button();
            this.labelTimeToEmbedAt = new System.Windows.Forms.Label();
            this.textBoxTimeToEmbedAt = new System.Windows.Forms.TextBox();
            this.checkBoxRemoveExistingTelephony = new System.Windows.Forms.CheckBox();
            this.buttonRepairAndSave = new System.Windows.Forms.Button();
            this.textBoxResults = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogMP3 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(20, 15);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(250, 19);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Connect Recording Repair";
            // 
            // buttonDownloadRecording
            // 
            this.buttonDownloadRecording.BackColor = System.Drawing.Color.Red;
            this.buttonDownloadRecording.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDownloadRecording.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDownloadRecording.ForeColor = System.Drawing.Color.White;
            this.buttonDownloadRecording.Location = new System.Drawing.Point(20, 50);
            this.buttonDownloadRecording.Name = "buttonDownloadRecording";
            this.buttonDownloadRecording.Size = new System.Drawing.Size(140, 23);
            this.buttonDownloadRecording.TabIndex = 1;
            this.buttonDownloadRecording.Text = "Download Recording";
            this.buttonDownloadRecording.UseVisualStyleBackColor = false;
            this.buttonDownloadRecording.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.buttonDownloadRecording.Click += new System.EventHandler(this.buttonDownloadRecording_Click);
            this.buttonDownloadRecording.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // buttonOpenRecording
            // 
            this.buttonOpenRecording.BackColor = System.Drawing.Color.Red;
            this.buttonOpenRecording.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOpenRecording.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOpenRecording.ForeColor = System.Drawing.Color.White;
            this.buttonOpenRecording.Location = new System.Drawing.Point(180, 50);
            this.buttonOpenRecording.Name = "buttonOpenRecording";
            this.buttonOpenRecording.Size = new System.Drawing.Size(140, 23);
            this.buttonOpenRecording.TabIndex = 2;
            this.buttonOpenRecording.Text = "Open Recording";
            this.buttonOpenRecording.UseVisualStyleBackColor = false;
            this.buttonOpenRecording.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.buttonOpenRecording.Click += new System.EventHandler(this.buttonOpenRecording_Click);
            this.buttonOpenRecording.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // checkBoxAudioVideoRepair
            // 
            this.checkBoxAudioVideoRepair.AutoSize = true;
            this.checkBoxAudioVideoRepair.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAudioVideoRepair.Location = new System.Drawing.Point(20, 90);
            this.checkBoxAudioVideoRepair.Name = "checkBoxAudioVideoRepair";
            this.checkBoxAudioVideoRepair.Size = new System.Drawing.Size(130, 17);
            this.checkBoxAudioVideoRepair.TabIndex = 3;
            this.checkBoxAudioVideoRepair.Text = "Audio/Video Repair";
            this.checkBoxAudioVideoRepair.UseVisualStyleBackColor = false;
            // 
            // checkBoxAggressiveAudioVideoRepair
            // 
            this.checkBoxAggressiveAudioVideoRepair.AutoSize = true;
            this.checkBoxAggressiveAudioVideoRepair.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAggressiveAudioVideoRepair.Location = new System.Drawing.Point(20, 113);
            this.checkBoxAggressiveAudioVideoRepair.Name = "checkBoxAggressiveAudioVideoRepair";
            this.checkBoxAggressiveAudioVideoRepair.Size = new System.Drawing.Size(190, 17);
            this.checkBoxAggressiveAudioVideoRepair.TabIndex = 4;
            this.checkBoxAggressiveAudioVideoRepair.Text = "Aggressive Audio/Video Repair";
            this.checkBoxAggressiveAudioVideoRepair.UseVisualStyleBackColor = false;
            // 
            // checkBoxPlaybackFreezeRepair
            // 
            this.checkBoxPlaybackFreezeRepair.AutoSize = true;
            this.checkBoxPlaybackFreezeRepair.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxPlaybackFreezeRepair.Location = new System.Drawing.Point(20, 136);
            this.checkBoxPlaybackFreezeRepair.Name = "checkBoxPlaybackFreezeRepair";
            this.checkBoxPlaybackFreezeRepair.Size = new System.Drawing.Size(150, 17);
            this.checkBoxPlaybackFreezeRepair.TabIndex = 5;
            this.checkBoxPlaybackFreezeRepair.Text = "Playback Freeze Repair";
            this.checkBoxPlaybackFreezeRepair.UseVisualStyleBackColor = false;
            // 
            // checkBoxRemovePointers
            // 
            this.checkBoxRemovePointers.AutoSize = true;
            this.checkBoxRemovePointers.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxRemovePointers.Location = new System.Drawing.Point(20, 159);
            this.checkBoxRemovePointers.Name = "checkBoxRemovePointers";
            this.checkBoxRemovePointers.Size = new System.Drawing.Size(190, 17);
            this.checkBoxRemovePointers.TabIndex = 6;
            this.checkBoxRemovePointers.Text = "Remove Pointers from Share Pods";
            this.checkBoxRemovePointers.UseVisualStyleBackColor = false;
            // 
            // checkBoxIntegrateMP3
            // 
            this.checkBoxIntegrateMP3.AutoSize = true;
            this.checkBoxIntegrateMP3.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxIntegrateMP3.Location = new System.Drawing.Point(20, 182);
            this.checkBoxIntegrateMP3.Name = "checkBoxIntegrateMP3";
            this.checkBoxIntegrateMP3.Size = new System.Drawing.Size(130, 17);
            this.checkBoxIntegrateMP3.TabIndex = 7;
            this.checkBoxIntegrateMP3.Text = "Integrate MP3 Audio";
            this.checkBoxIntegrateMP3.UseVisualStyleBackColor = false;
            // 
            // labelMP3File
            // 
            this.labelMP3File.AutoSize = true;
            this.labelMP3File.BackColor = System.Drawing.Color.Transparent;
            this.labelMP3File.Location = new System.Drawing.Point(60, 210);
            this.labelMP3File.Name = "labelMP3File";
            this.labelMP3File.Size = new System.Drawing.Size(60, 13);
            this.labelMP3File.TabIndex = 8;
            this.labelMP3File.Text = "MP3 File : ";
            // 
            // textBoxMP3File
            // 
            this.textBoxMP3File.Location = new System.Drawing.Point(130, 207);
            this.textBoxMP3File.Name = "textBoxMP3File";
            this.textBoxMP3File.Size = new System.Drawing.Size(300, 20);
            this.textBoxMP3File.TabIndex = 9;
            // 
            // buttonBrowseMP3
            // 
            this.buttonBrowseMP3.Location = new System.Drawing.Point(435, 205);
            this.buttonBrowseMP3.Name = "buttonBrowseMP3";
            this.buttonBrowseMP3.Size = new System.Drawing.Size(25, 23);
            this.buttonBrowseMP3.TabIndex = 10;
            this.buttonBrowseMP3.Text = ". .";
            this.buttonBrowseMP3.UseVisualStyleBackColor = true;
            this.buttonBrowseMP3.Click += new System.EventHandler(this.buttonBrowseMP3_Click);
            // 
            // labelTimeToEmbedAt
            // 
            this.labelTimeToEmbedAt.AutoSize = true;
            this.labelTimeToEmbedAt.BackColor = System.Drawing.Color.Transparent;
            this.labelTimeToEmbedAt.Location = new System.Drawing.Point(40, 239);
            this.labelTimeToEmbedAt.Name = "labelTimeToEmbedAt";
            this.labelTimeToEmbedAt.Size = new System.Drawing.Size(80, 13);
            this.labelTimeToEmbedAt.TabIndex = 11;
            this.labelTimeToEmbedAt.Text = "Embed At : ";
            // 
            // textBoxTimeToEmbedAt
            // 
            this.textBoxTimeToEmbedAt.Location = new System.Drawing.Point(130, 236);
            this.textBoxTimeToEmbedAt.Name = "textBoxTimeToEmbedAt";
            this.textBoxTimeToEmbedAt.Size = new System.Drawing.Size(100, 20);
            this.textBoxTimeToEmbedAt.TabIndex = 12;
            this.textBoxTimeToEmbedAt.Text = "00:00:00:000";
            // 
            // checkBoxRemoveExistingTelephony
            // 
            this.checkBoxRemoveExistingTelephony.AutoSize = true;
            this.checkBoxRemoveExistingTelephony.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxRemoveExistingTelephony.Location = new System.Drawing.Point(240, 238);
            this.checkBoxRemoveExistingTelephony.Name = "checkBoxRemoveExistingTelephony";
            this.checkBoxRemoveExistingTelephony.Size = new System.Drawing.Size(200, 17);
            this.checkBoxRemoveExistingTelephony.TabIndex = 13;
            this.checkBoxRemoveExistingTelephony.Text = "Remove existing telephony entries";
            this.checkBoxRemoveExistingTelephony.UseVisualStyleBackColor = false;
            // 
            // buttonRepairAndSave
            // 
            this.buttonRepairAndSave.BackColor = System.Drawing.Color.Red;
            this.buttonRepairAndSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonRepairAndSave.Enabled = false;
            this.buttonRepairAndSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRepairAndSave.ForeColor = System.Drawing.Color.White;
            this.buttonRepairAndSave.Location = new System.Drawing.Point(20, 270);
            this.buttonRepairAndSave.Name = "buttonRepairAndSave";
            this.buttonRepairAndSave.Size = new System.Drawing.Size(140, 23);
            this.buttonRepairAndSave.TabIndex = 14;
            this.buttonRepairAndSave.Text = "Repair and Save";
            this.buttonRepairAndSave.UseVisualStyleBackColor = false;
            this.buttonRepairAndSave.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.buttonRepairAndSave.Click += new System.EventHandler(this.buttonRepairAndSave_Click);
            this.buttonRepairAndSave.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // textBoxResults
            // 
            this.textBoxResults.Location = new System.Drawing.Point(20, 305);
            this.textBoxResults.Multiline = true;
            this.textBoxResults.Name = "textBoxResults";
            this.textBoxResults.ReadOnly = true;
            this.textBoxResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxResults.Size = new System.Drawing.Size(440, 180);
            this.textBoxResults.TabIndex = 15;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Connect Recording Archive|*.zip";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Connect Recording Archive|*.zip";
            // 
            // openFileDialogMP3
            // 
            this.openFileDialogMP3.Filter = "MP3 Audio|*.mp3";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 506);
            this.Controls.Add(this.textBoxResults);
            this.Controls.Add(this.buttonRepairAndSave);
            this.Controls.Add(this.checkBoxRemoveExistingTelephony);
            this.Controls.Add(this.textBoxTimeToEmbedAt);
            this.Controls.Add(this.labelTimeToEmbedAt);
            this.Controls.Add(this.buttonBrowseMP3);
            this.Controls.Add(this.textBoxMP3File);
            this.Controls.Add(this.labelMP3File);
            this.Controls.Add(this.checkBoxIntegrateMP3);
            this.Controls.Add(this.checkBoxRemovePointers);
            this.Controls.Add(this.checkBoxPlaybackFreezeRepair);
            this.Controls.Add(this.checkBoxAggressiveAudioVideoRepair);
            this.Controls.Add(this.checkBoxAudioVideoRepair);
            this.Controls.Add(this.buttonOpenRecording);
            this.Controls.Add(this.buttonDownloadRecording);
            this.Controls.Add(this.labelTitle);
            this.MaximizeBox = false;
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connect Recording Repair";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainWindow_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button buttonDownloadRecording;
        private System.Windows.Forms.Button buttonOpenRecording;
        private System.Windows.Forms.CheckBox checkBoxAudioVideoRepair;
        private System.Windows.Forms.CheckBox checkBoxAggressiveAudioVideoRepair;
        private System.Windows.Forms.CheckBox checkBoxPlaybackFreezeRepair;
        private System.Windows.Forms.CheckBox checkBoxRemovePointers;
        private System.Windows.Forms.CheckBox checkBoxIntegrateMP3;
        private System.Windows.Forms.Label labelMP3File;
        private System.Windows.Forms.TextBox textBoxMP3File;
        private System.Windows.Forms.Button buttonBrowseMP3;
        private System.Windows.Forms.Label labelTimeToEmbedAt;
        private System.Windows.Forms.TextBox textBoxTimeToEmbedAt;
        private System.Windows.Forms.CheckBox checkBoxRemoveExistingTelephony;
        private System.Windows.Forms.Button buttonRepairAndSave;
        private System.Windows.Forms.TextBox textBoxResults;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialogMP3;
    }
}
