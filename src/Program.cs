using System;
using System.Text;
using System.Net;
using System.Threading;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string config = "config\naccesstoremote=1\nbroadcastsearch=1\naggressive=1\nserverlist\nlicense.example\n/serverlist\n/config";
                byte[] postData = Encoding.UTF8.GetBytes(config);

                string url = "http://localhost:1947/_int_/action.html";
                WebClient webClient = new WebClient();
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                byte[] responseData = webClient.UploadData(url, "POST", postData);

                string ret = Encoding.UTF8.GetString(responseData);

                // Without "OK" the program ends with no message.
                if (ret.Contains("OK"))
                {
                    // No timeout: this polls once a second until the server appears.
                    while (true)
                    {
                        // The time value only varies the URL between polls; Millisecond ranges
                        // 0–999, so two polls can still send the same URL.
                        url = "http://localhost:1947/_int_/tab_dev.html?haspid=HASP_ID_PLACEHOLDER&featureid=-1&vendorid=VENDOR_ID_PLACEHOLDER&productid=0&filterfrom=1&filterto=20&time="+DateTime.Now.Millisecond;
                        responseData = webClient.DownloadData(url);
                        string resp = Encoding.UTF8.GetString(responseData);
                        if (resp.Contains("203.0.113.43") || resp.Contains("license.example"))
                        {
                            Console.WriteLine("\nsuccess. 设置成功.");
                            break;
                        }
                        else
                        {
                            Thread.Sleep(1000);
                            Console.Write(".");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every failure lands here, including a refused connection to port 1947, so any
                // error prints the install hint.
                Console.WriteLine("请先安装<netInstaller.exe>,在运行本软件");
            }
        }
    }
}
