/*
 * Checks whether a Connect recording can be downloaded as a zip, then fetches it over HTTP.
 * CanBeDownloadedAsync resets the status flags and starts a background thread. That thread logs in
 * when a login is set, then requests the zip URL to check its content type. The UI polls the flags
 * to learn the result. Every request goes through GetResponse and shares one cookie container, so
 * the session from Login is carried into the check and into a later DownloadRecording call on the
 * same instance.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

namespace JRDULib
{
    /// <summary>
    /// Talks to the Connect server over HTTP: logs in with the given credential and checks whether
    /// a recording can be downloaded as a zip, then downloads it.
    /// </summary>
    public class JRDUOperator
    {
        #region Member_variables
        private string _connectURL;
        private string _login;
        private string _password;
        /// <summary>
        /// Holds the session cookies from Login so that later requests from this instance are made
        /// as the logged-in user.
        /// </summary>
        private CookieContainer _cookies = new CookieContainer();

        /// <summary>
        /// These flags are written by the worker thread and read by the polling caller, so they are
        /// volatile so that each read sees the latest write.
        /// </summary>
        private volatile bool _isCheckingAuthorization = false;
        private volatile bool _isAuthorizedToDownload = false;
        private volatile bool _exceptionOccurred = false;
        /// <summary>
        /// Is written before _exceptionOccurred is raised, so a caller that sees ExceptionOccurred
        /// as true then reads this value.
        /// </summary>
        private Exception _exceptionThrown = null;
        #endregion

        public JRDUOperator(string connectURL, string login, string password)
        {
            _connectURL = connectURL;
            _login = login;
            _password = password;
        }

        #region Properties
        public bool IsCheckingAuthorization
        {
            get { return _isCheckingAuthorization; }
        }

        public bool IsAuthorizedToDownload
        {
            get { return _isAuthorizedToDownload; }
        }

        public bool ExceptionOccurred
        {
            get { return _exceptionOccurred; }
        }

        public Exception ExceptionThrown
        {
            get { return _exceptionThrown; }
        }
        #endregion

        /// <summary>
        /// Starts checking, on a worker thread, whether the credential can download the recording.
        /// IsCheckingAuthorization stays true until the check ends.
        /// </summary>
        /// <param name="recordingURL">URL of the recording</param>
        public void CanBeDownloadedAsync(string recordingURL)
        {
            // All state is reset before the thread starts, so a caller polling right after this
            // call sees the check as running and sees no result left from an earlier call.
            _isCheckingAuthorization = true;
            _isAuthorizedToDownload = false;
            _exceptionOccurred = false;
            _exceptionThrown = null;
            Thread worker = new Thread(delegate()
            {
                try
                {
                    // An empty login skips Login. A failed login short-circuits the zip check and
                    // leaves the result false. A network or XML error lands in the catch instead.
                    _isAuthorizedToDownload = (_login.Length == 0 || Login()) && IsZipAvailable(recordingURL);
                }
                catch (Exception ex)
                {
                    _exceptionThrown = ex;
                    _exceptionOccurred = true;
                }
                // Is cleared last, after the result or the exception has been stored, so a poller
                // can read them once this turns false.
                _isCheckingAuthorization = false;
            });
            // Makes it a background thread so a pending check does not keep the process alive when
            // the window closes.
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Downloads the recording's zip into the given file, with the session of the last login.
        /// </summary>
        public void DownloadRecording(string recordingURL, string recordingFile)
        {
            using (HttpWebResponse response = GetResponse(GetDownloadURL(recordingURL)))
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(recordingFile))
            {
                // Streams the response body into the file, which File.Create overwrites if it
                // already exists.
                input.CopyTo(output);
            }
        }

        #region Helper methods
        private bool Login()
        {
            // _connectURL is joined directly to "api/xml", so it must end with a slash. The
            // credentials are escaped so characters like & cannot split the query.
            string url = _connectURL + "api/xml?action=login&login=" + Uri.EscapeDataString(_login) + "&password=" + Uri.EscapeDataString(_password);
            XmlDocument results = new XmlDocument();
            using (HttpWebResponse response = GetResponse(url))
            using (Stream stream = response.GetResponseStream())
            {
                results.Load(stream);
            }
            XmlElement status = (XmlElement)results.SelectSingleNode("/results/status");
            // A missing status element or any code other than "ok" counts as a failed login.
            return status != null && status.GetAttribute("code") == "ok";
        }

        private bool IsZipAvailable(string recordingURL)
        {
            using (HttpWebResponse response = GetResponse(GetDownloadURL(recordingURL)))
            {
                // HttpWebRequest throws a WebException on error statuses such as 404. The
                // ContentType test then accepts values such as "application/zip".
                return response.StatusCode == HttpStatusCode.OK && response.ContentType.Contains("zip");
            }
        }

        private static string GetDownloadURL(string recordingURL)
        {
            if (!recordingURL.EndsWith("/")) recordingURL += "/";
            Uri recording = new Uri(recordingURL);
            string name = recording.Segments[recording.Segments.Length - 1].Trim('/');
            return recordingURL + "output/" + name + ".zip?download=zip";
        }

        private HttpWebResponse GetResponse(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = _cookies;
            return (HttpWebResponse)request.GetResponse();
        }
        #endregion
    }
}
