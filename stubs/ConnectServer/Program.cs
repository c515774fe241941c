/*
 * Stand-in for the Connect server, which can't be had here: a small HTTP server on 127.0.0.1 that
 * answers the two calls JRDULib.JRDUOperator makes. /api/xml?action=login checks the one login and
 * password it was started with and hands out a BREEZESESSION cookie; /{name}/output/{any}.zip?download=zip
 * answers {folder}/{name}.zip to a request with a session it issued, or {folder}/public/{name}.zip
 * to anyone, and a login page otherwise.
 * Usage: ConnectServer.exe <recordings folder> <port> <login> <password>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace ConnectServer
{
    class Program
    {
        private const string SESSION_COOKIE = "BREEZESESSION";
        private const string LOGIN_PAGE = "<html><head><title>Login</title></head><body><form action=\"/system/login\">Login <input name=\"login\"/> Password <input name=\"password\" type=\"password\"/></form></body></html>";

        private static string _folder;
        private static string _login;
        private static string _password;
        private static HashSet<string> _sessions = new HashSet<string>();

        static void Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: ConnectServer.exe <recordings folder> <port> <login> <password>");
                return;
            }
            _folder = args[0];
            _login = args[2];
            _password = args[3];

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + args[1] + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] segments = request.Url.AbsolutePath.Trim('/').Split('/');
            if (segments.Length == 2 && segments[0] == "api" && segments[1] == "xml" && request.QueryString["action"] == "login")
            {
                string status = "no-data";
                if (request.QueryString["login"] == _login && request.QueryString["password"] == _password)
                {
                    string session = Guid.NewGuid().ToString("N");
                    lock (_sessions) _sessions.Add(session);
                    response.Headers.Add("Set-Cookie", SESSION_COOKIE + "=" + session + "; path=/");
                    status = "ok";
                }
                Write(response, "text/xml", Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><results><status code=\"" + status + "\"/></results>"));
            }
            else if (segments.Length == 3 && segments[1] == "output" && segments[2].EndsWith(".zip") && request.QueryString["download"] == "zip")
            {
                string recording = Path.Combine(_folder, segments[0] + ".zip");
                string publicRecording = Path.Combine(Path.Combine(_folder, "public"), segments[0] + ".zip");
                if (File.Exists(recording) && HasSession(request))
                    Write(response, "application/zip", File.ReadAllBytes(recording));
                else if (File.Exists(publicRecording))
                    Write(response, "application/zip", File.ReadAllBytes(publicRecording));
                else if (File.Exists(recording))
                    Write(response, "text/html", Encoding.UTF8.GetBytes(LOGIN_PAGE));
                else
                    response.StatusCode = 404;
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        private static bool HasSession(HttpListenerRequest request)
        {
            Cookie cookie = request.Cookies[SESSION_COOKIE];
            lock (_sessions) return cookie != null && _sessions.Contains(cookie.Value);
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
