using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using System.ComponentModel;

namespace RenmeRia
{
    /// <summary>
    /// Posts form data to the service on a background thread and hands the parsed XML to a
    /// callback.
    /// </summary>
    class Api
    {
        /// <summary>
        /// passfail is false together with a null document when the request fails.
        /// </summary>
        public delegate void processXml(bool passfail,XmlDocument xml);

        /// <summary>
        /// postParams must already be URL-encoded form pairs; output_format=xml is appended after
        /// it.
        /// </summary>
        public void fetchXml(string url, string postParams, processXml callback)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            bool failed = false;

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            
            // Runs on a thread-pool thread, so nothing here may touch Excel or form controls
            // directly.
            worker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                try
                {
                    //create request
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.UserAgent = "RenmeRia_Excel_Plugin";
                    // Timeout is in milliseconds.
                    req.Timeout = 60000; // 60 seconds
                    // set response format based on api response
                    postParams = postParams + "&output_format=xml";

                    // The length counts characters, which equals the byte count only because the
                    // body is written as ASCII.
                    req.ContentLength = postParams.Length;

                    //write request.
                    StreamWriter stOut = new StreamWriter(req.GetRequestStream(), System.Text.Encoding.ASCII);
                    stOut.Write(postParams);
                    stOut.Close();

                    //read response 
                    StreamReader stIn = new StreamReader(req.GetResponse().GetResponseStream());
                    string response = stIn.ReadToEnd();
                    stIn.Close();

                    // load xml response into xmlDocument
                    xmlDocument.LoadXml(response);
                }
                catch (WebException)
                {
                    // Marks the failure; the completed handler reports it on the caller's thread.
                    failed = true;
                }
                
            };

            worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // Any other exception in the worker, such as malformed XML, arrives as args.Error
                // and fails the request too.
                if (!failed && args.Error == null)
                {
                    callback(true,xmlDocument);
                }
                else
                {
                    callback(false, null);
                }
            };

            // Returns at once; the result arrives only through the callback.
            worker.RunWorkerAsync();
        }
    }
}
