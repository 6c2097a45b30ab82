/*
 * Talks to the scenario portal over HTTP. Download fetches a path relative to the portal root into
 * a local file. Upload sends login fields plus a scenario file and an image as one multipart POST.
 * Both portal addresses are rebuilt by PortalAddress on every read, so the environment variable is
 * read again each time. UploadFilesToRemoteUrl assembles the whole request body in memory, sets
 * its length, writes it and returns the response text. Failures are not thrown: Download reports
 * them as false and the upload path as the string NO_CONNECTION.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;

namespace GarraLia
{
    public class CMSCommunicator
    {
        private static string UPLOAD_URL { get { return PortalAddress("https://scenario-portal.example/index.php/scenarios/upload/"); } }
        private static string DOWNLOAD_URL { get { return PortalAddress("https://scenario-portal.example/index.php/"); } }

        /// <summary>
        /// The environment variable GARRALIA_PORTAL_URL (for example http://127.0.0.1:8080) puts
        /// another portal in place of scenario-portal.example; unset, the address stays as it is.
        /// </summary>
        private static string PortalAddress(string address)
        {
            string portal = Environment.GetEnvironmentVariable("GARRALIA_PORTAL_URL");
            if (string.IsNullOrEmpty(portal))
            {
                return address;
            }
            // Only the scheme-and-host prefix is replaced and the path after it is kept; TrimEnd
            // stops a value ending in a slash from producing a doubled slash before index.php.
            return address.Replace("https://scenario-portal.example", portal.TrimEnd('/'));
        }

        public static bool Download(string path, string destination)
        {
            try
            {
                WebClient client = new WebClient();
                // path is appended as is to a root that already ends in a slash, so a leading
                // slash in path gives a doubled one; UriKind.Absolute makes a malformed result
                // throw, and the catch turns that into false.
                Uri uri = new Uri(DOWNLOAD_URL + path, UriKind.Absolute);
                // DownloadFile blocks until the file is written to destination; any failure in the
                // network or file write lands in the catch below.
                client.DownloadFile(uri, destination);

                return true;
            }
            catch (Exception)
            {

            }

            // Reached only when a step above threw.
            return false;
        }

        public static string Upload(string username, string password, string scenarioFile, string scenarioImage)
        {
            // The credentials travel as plain form fields ahead of the file parts, written in the
            // order they are added.
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("username", username);
            nvc.Add("password", password);

            string EMPTY_LOG_PATH = "";
            // The two arrays are paired by index, so the scenario file goes under the form name
            // scenario and the image under image.
            return UploadFilesToRemoteUrl(UPLOAD_URL, new string[] { scenarioFile, scenarioImage }, new string[] { "scenario", "image" }, EMPTY_LOG_PATH, nvc);
        }
        
        /// <summary>
        /// Precondition: names has at least as many entries as files, since names[i] is read for
        /// each file; a shorter array throws and comes back as NO_CONNECTION. Each file path is
        /// opened from disk and also sent as the filename attribute exactly as given.
        /// </summary>
        public static string UploadFilesToRemoteUrl(string url, string[] files, string[] names, string logpath, NameValueCollection nvc)
        {
            try
            {
                // The boundary must not occur inside the content; the tick count in lowercase hex
                // also makes it differ between calls.
                string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
                httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = true;

                Stream memStream = new MemoryStream();

                // Each delimiter starts with CRLF, so it also ends the data of the part before it.
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                // The last file part is followed by the closing delimiter, which ends the body.
                byte[] trailerbytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

                // Every text field carries its own leading delimiter, so one more delimiter is
                // needed after the loop to open the first file part.
                string formdataTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";
                foreach (string key in nvc.Keys)
                {
                    string formitem = string.Format(formdataTemplate, key, nvc[key]);
                    byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                    memStream.Write(formitembytes, 0, formitembytes.Length);
                }
                // Opens the first file part; with no fields this is the first delimiter in the
                // body.
                memStream.Write(boundarybytes, 0, boundarybytes.Length);

                string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" + "Content-Type: application/octet-stream\r\n\r\n";
                for (int i = 0; i < files.Length; i++)
                {
                    string header = string.Format(headerTemplate, names[i], files[i]);
                    byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
                    memStream.Write(headerbytes, 0, headerbytes.Length);

                    // Files are copied in 1 KB chunks into the in-memory body; a missing file
                    // throws and aborts the whole upload.
                    FileStream fileStream = new FileStream(files[i], FileMode.Open, FileAccess.Read);
                    byte[] buffer = new byte[1024];

                    int bytesRead = 0;
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        memStream.Write(buffer, 0, bytesRead);
                    }

                    // With two files, i = 0 writes the normal delimiter to open the next part, and
                    // i = 1 writes the closing delimiter that ends the body.
                    byte[] delimiter = i < files.Length - 1 ? boundarybytes : trailerbytes;
                    memStream.Write(delimiter, 0, delimiter.Length);
                    fileStream.Close();
                }

                // HttpWebRequest needs ContentLength before GetRequestStream is called, which is
                // why the body is fully buffered first.
                httpWebRequest.ContentLength = memStream.Length;


                Stream requestStream = httpWebRequest.GetRequestStream();

                // Rewinds before copying out: after the writes the position sits at the end, and
                // Read would return nothing.
                memStream.Position = 0;
                byte[] tempBuffer = new byte[memStream.Length];
                memStream.Read(tempBuffer, 0, tempBuffer.Length);
                memStream.Close();
                requestStream.Write(tempBuffer, 0, tempBuffer.Length);
                requestStream.Close();


                // GetResponse throws for error status codes as well as for network failures, and
                // both end in NO_CONNECTION.
                WebResponse webResponse = httpWebRequest.GetResponse();
                Stream responseStream = webResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream);
                // The response body is returned as unparsed text; callers interpret it.
                string result = streamReader.ReadToEnd();
               
                webResponse.Close();
                httpWebRequest = null;
                webResponse = null;

                return result;
            }
            catch (Exception)
            {
            }

            // Sentinel returned for every failure, whether from files, network or server.
            return "NO_CONNECTION";
        }




    }
}
