/*
 * Drives the download dialog and the main window through reflection, without showing them: Control
 * reads a private field by name, and Download fills the text boxes and calls the private
 * buttonDownload_Click handler directly. The download tests run against a ConnectServerProcess
 * whose folder has p1.zip, which needs a login, public/p2.zip, which anyone gets, and no p3. The
 * dialog's owner is the MainWindow, and the tests read a successful download back from that
 * window's fields.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalnoLix;
using Xunit;

namespace Tests
{
    public class ProgramTests : RecordingFiles
    {
        private static T Control<T>(Form form, string name)
        {
            // GetField gives null for a name that is not a private instance field declared on the
            // form's type, so this throws NullReferenceException; a field of another type throws
            // InvalidCastException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Download(DownloadRecordingForm form, string recordingURL, string login, string password)
        {
            Control<TextBox>(form, "textBoxRecordingURL").Text = recordingURL;
            Control<TextBox>(form, "textBoxLogin").Text = login;
            Control<TextBox>(form, "textBoxPassword").Text = password;
            Button download = Control<Button>(form, "buttonDownload");
            typeof(DownloadRecordingForm).GetMethod("buttonDownload_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { download, null });
        }

        private DownloadRecordingForm NewDownloadForm(MainWindow owner, ConnectServerProcess server)
        {
            DownloadRecordingForm form = new DownloadRecordingForm();
            form.Owner = owner;
            Control<TextBox>(form, "textBoxDomain").Text = server.Url;
            Control<TextBox>(form, "textBoxRecordingFile").Text = Path.Combine(Folder, "downloaded.zip");
            return form;
        }

        private string ServedRecordings()
        {
            string served = Path.Combine(Folder, "served");
            Directory.CreateDirectory(Path.Combine(served, "public"));
            // One archive is built and copied twice: the top-level p1.zip is served only with a
            // session cookie, while the same bytes as public/p2.zip go to any request.
            File.Copy(Archive("p1", "indexstream.flv", Indexstream("FMS 3.5")), Path.Combine(served, "p1.zip"));
            File.Copy(Path.Combine(served, "p1.zip"), Path.Combine(served, "public", "p2.zip"));
            return served;
        }

        [Fact]
        public void DownloadsRecordingWithCredential()
        {
            string served = ServedRecordings();
            using (ConnectServerProcess server = new ConnectServerProcess(served, "admin", "secret"))
            {
                MainWindow main = new MainWindow();
                DownloadRecordingForm form = NewDownloadForm(main, server);

                Download(form, server.Url + "p1/", "admin", "secret");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(server.Url + "p1/", main.recordingURL);
                Assert.Equal(server.Url, main.connectURL);
                Assert.Equal("admin", main.login);
                main.DownloadRecording();
                Assert.Equal(File.ReadAllBytes(Path.Combine(served, "p1.zip")), File.ReadAllBytes(main.recordingFile));
                // The counts come from Indexstream. Ann from userManagerSerialized and Bob from
                // userCreated make 2 users. cameraVoip_1_1, added at 1000 and removed at 11000, is
                // 1 speaking instance. L1 and the L2 added at 5000 make 2 layouts.
                Assert.Contains("Users : 2, Speaking instances : 1, Layouts : 2", Control<TextBox>(main, "textBoxResults").Text);
            }
        }

        [Fact]
        public void RefusesWrongCredentialAndUnknownRecording()
        {
            using (ConnectServerProcess server = new ConnectServerProcess(ServedRecordings(), "admin", "secret"))
            {
                MainWindow main = new MainWindow();
                DownloadRecordingForm form = NewDownloadForm(main, server);

                // For a wrong password the server answers status no-data and sets no cookie. The
                // test expects the credential message, an enabled login box, and no OK result.
                Download(form, server.Url + "p1/", "admin", "wrong");
                Assert.Equal("Invalid credential. Please check the credentials and try again.", Control<Label>(form, "labelErrorMsg").Text);
                Assert.True(Control<TextBox>(form, "textBoxLogin").Enabled);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);

                // The same form is reused. p3 has no zip in either folder, so the server answers
                // 404, and that code is expected in the error label.
                Download(form, server.Url + "p3/", "admin", "secret");
                Assert.Contains("404", Control<Label>(form, "labelErrorMsg").Text);

                Control<CheckBox>(form, "checkBoxLoginNotRequired").Checked = true;
                // p2 exists only under public, which the server hands to anyone, so the wrong
                // password is not checked; main.login is expected to be empty.
                Download(form, server.Url + "p2/", "admin", "wrong");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("", main.login);
            }
        }

        [Fact]
        public void OpensRepairsAndSavesRecording()
        {
            MainWindow main = new MainWindow();
            TextBox results = Control<TextBox>(main, "textBoxResults");
            Button repairAndSave = Control<Button>(main, "buttonRepairAndSave");
            // The test expects an indexstream created by anything other than FMS 3.5 to be
            // reported while repair stays disabled.
            main.OpenRecording(Archive("other", "indexstream.flv", Indexstream("Other 1.0")));
            Assert.Contains("created in Other 1.0", results.Text);
            Assert.False(repairAndSave.Enabled);

            string mp3 = Path.Combine(Folder, "call.mp3");
            File.WriteAllBytes(mp3, new byte[] { 0xFF, 0xFB });
            main.OpenRecording(Archive("rec", "indexstream.flv", Indexstream("FMS 3.5", PlayEvent(4000, "podMoved", Str("L2"))), "cameraVoip_1_1.flv", Videos(0, 2000, 100)));
            Assert.Contains("Length : 00:00:20:000", results.Text);
            Assert.True(repairAndSave.Enabled);
            Control<CheckBox>(main, "checkBoxAudioVideoRepair").Checked = true;
            Control<CheckBox>(main, "checkBoxPlaybackFreezeRepair").Checked = true;
            Control<CheckBox>(main, "checkBoxIntegrateMP3").Checked = true;
            Control<TextBox>(main, "textBoxMP3File").Text = mp3;
            Control<TextBox>(main, "textBoxTimeToEmbedAt").Text = "00:00:04:500";
            string output = Path.Combine(Folder, "repaired.zip");

            main.RepairAndSave(output);

            Assert.Contains("Saved to " + output, results.Text);
            Assert.Contains("Running Playback Freeze Repair", results.Text);
            // The input archive holds only indexstream.flv and cameraVoip_1_1.flv, so the save is
            // expected to add call.mp3, mainstream.flv, document-metadata.xml and _signature.txt;
            // the names are sorted so that entry order does not matter.
            Assert.Equal(new[] { "_signature.txt", "call.mp3", "cameraVoip_1_1.flv", "document-metadata.xml", "indexstream.flv", "mainstream.flv" }, ZipEntries(output).OrderBy(n => n));
        }
    }
}
