// Stand-in for the license manager's configuration pages on localhost:1947, written from what
// src/Program.cs sends and reads. It keeps the configuration posted to action.html and lists on
// tab_dev.html the servers that configuration names. It grants no licence.
using System;
using System.IO;
using System.Text;
using System.Net;

namespace LicenseManager
{
    class Program
    {
        static void Main(string[] args)
        {
            string config = "";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:1947/_int_/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string page = context.Request.Url.AbsolutePath;
                string answer = "";
                if (page == "/_int_/action.html" && context.Request.HttpMethod == "POST")
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    if (body.StartsWith("config") && body.EndsWith("/config"))
                    {
                        config = body;
                        answer = "OK";
                    }
                }
                else if (page == "/_int_/tab_dev.html")
                {
                    string[] lines = config.Split('\n');
                    if (Array.IndexOf(lines, "accesstoremote=1") >= 0)
                    {
                        int from = Array.IndexOf(lines, "serverlist") + 1;
                        int to = Array.IndexOf(lines, "/serverlist");
                        for (int i = from; from > 0 && i < to; i++)
                        {
                            answer += lines[i] + "\n";
                        }
                    }
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                byte[] responseData = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(responseData, 0, responseData.Length);
                context.Response.Close();
            }
        }
    }
}
