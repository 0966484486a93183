using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

/// <summary>
/// Reaches the maker's web service (reports, log uploads, licences). Each request goes over HTTP
/// to the caller's address joined to the server address of the app setting
/// <see cref="SERVER_SETTING"/>, or else of the environment variable of the same name. With
/// neither set, no request is sent and the call fails.
/// </summary>
internal sealed class DiagnosticReporter
{
    /// <summary>
    /// Outcome of the last failed request, taken once by TakePendingResult.
    /// </summary>
    public enum ResultKind
    {
        None,
        Unauthorized,
        Failed
    }

    public const string SERVER_SETTING = "OBVANIA_WEBSERVICE_URL";

    private static readonly ConcurrentQueue<string> m_LogLines = new ConcurrentQueue<string>();
    private static ResultKind m_PendingResult = ResultKind.None;

    private readonly string m_strKey;
    private event EventHandler StatusChanged;

    public DiagnosticReporter(string strKey)
    {
        m_strKey = strKey;
    }

    /// <summary>
    /// The user key (e-mail) the reporter was made with; the licence page prefills it.
    /// </summary>
    public string GetKey()
    {
        return m_strKey;
    }

    public void AddStatusHandler(EventHandler objHandler)
    {
        StatusChanged += objHandler;
    }

    /// <summary>
    /// Sends a report (objContent, or an empty request) to strAddress with strQuery appended.
    /// Returns false when the service does not accept it.
    /// </summary>
    public bool ExportReport(string strAddress, Stream objContent, string strQuery)
    {
        MemoryStream objResponse;
        bool bOk = ExecuteStreamTask(objContent, out objResponse, strAddress + strQuery, objContent != null, false, false, false);
        RaiseStatus(strAddress + strQuery + (bOk ? " accepted" : " refused"));
        return bOk;
    }

    /// <summary>
    /// Uploads a file in the background under its own file name. A wait above 0 lets the caller
    /// block up to that many seconds for the upload to end (used when the program closes).
    /// </summary>
    public void QueueFileForUpload(string strPath, int iWaitSeconds)
    {
        if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath))
        {
            RaiseStatus("No file to upload: " + strPath);
            return;
        }
        Task objUpload = Task.Run(() =>
        {
            bool bOk;
            // The file is closed before the status goes out: its handler may write to this file.
            using (FileStream objFile = File.OpenRead(strPath))
            {
                MemoryStream objResponse;
                bOk = ExecuteStreamTask(objFile, out objResponse, Path.GetFileName(strPath), true, false, false, true);
            }
            RaiseStatus(Path.GetFileName(strPath) + (bOk ? " uploaded" : " not uploaded"));
        });
        if (iWaitSeconds > 0)
            objUpload.Wait(iWaitSeconds * 1000);
    }

    /// <summary>
    /// Sends one request to the service. With bUpload, objContent goes as the body (PUT with
    /// bOverwrite, else POST); otherwise it is a GET. The reply body is returned in objResponse.
    /// bLicense marks a licence-server request, whose refusal is kept as Unauthorized for
    /// TakePendingResult; bQuiet requests (reports whose result nobody checks) keep no result.
    /// </summary>
    public static bool ExecuteStreamTask(Stream objContent, out MemoryStream objResponse, string strAddress, bool bUpload, bool bOverwrite, bool bLicense, bool bQuiet)
    {
        objResponse = new MemoryStream();
        ResultKind eResult = ResultKind.Failed;
        string strServer = ConfigurationManager.AppSettings[SERVER_SETTING];
        if (string.IsNullOrEmpty(strServer))
            strServer = Environment.GetEnvironmentVariable(SERVER_SETTING);
        try
        {
            if (string.IsNullOrEmpty(strServer))
                throw new InvalidOperationException("No server address in the setting " + SERVER_SETTING);
            Uri objUri = new Uri(new Uri(strServer.TrimEnd('/') + "/"), Uri.EscapeDataString(strAddress ?? string.Empty));
            HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(objUri);
            objRequest.Method = bUpload ? (bOverwrite ? "PUT" : "POST") : "GET";
            if (bUpload)
            {
                using (Stream objBody = objRequest.GetRequestStream())
                {
                    if (objContent != null)
                        objContent.CopyTo(objBody);
                }
            }
            using (HttpWebResponse objReply = (HttpWebResponse)objRequest.GetResponse())
            using (Stream objBody = objReply.GetResponseStream())
            {
                objBody.CopyTo(objResponse);
            }
            m_LogLines.Enqueue(objRequest.Method + " " + objUri + " OK");
            objResponse.Position = 0;
            return true;
        }
        catch (WebException objEx)
        {
            HttpWebResponse objReply = objEx.Response as HttpWebResponse;
            if (objReply != null && (objReply.StatusCode == HttpStatusCode.Unauthorized || objReply.StatusCode == HttpStatusCode.Forbidden) && bLicense)
                eResult = ResultKind.Unauthorized;
            m_LogLines.Enqueue(strAddress + ": " + objEx.Message);
        }
        catch (Exception objEx)
        {
            m_LogLines.Enqueue(strAddress + ": " + objEx.Message);
        }
        if (!bQuiet)
            m_PendingResult = eResult;
        return false;
    }

    /// <summary>
    /// Returns the outcome of the last failed request and clears it.
    /// </summary>
    public static ResultKind TakePendingResult()
    {
        ResultKind eResult = m_PendingResult;
        m_PendingResult = ResultKind.None;
        return eResult;
    }

    /// <summary>
    /// Uploads strContent to strAddress on the licence server while a progress window is shown
    /// over objOwner. Returns true when the service accepts it.
    /// </summary>
    public static bool ShowProgressWindow(string strAddress, string strContent, IWin32Window objOwner)
    {
        using (ProgressForm objProgress = new ProgressForm())
        using (MemoryStream objContent = new MemoryStream(Encoding.ASCII.GetBytes(strContent)))
        {
            objProgress.SetStyle((int)ProgressBarStyle.Marquee);
            objProgress.Show(objOwner);
            Application.DoEvents();
            MemoryStream objResponse;
            return ExecuteStreamTask(objContent, out objResponse, strAddress, true, false, true, false);
        }
    }

    /// <summary>
    /// True while a debugger is attached; messages meant for users are then skipped.
    /// </summary>
    public static bool IsDebugMode()
    {
        return Debugger.IsAttached;
    }

    /// <summary>
    /// Takes the oldest line of the request log, or null when it is empty.
    /// </summary>
    public static string DequeueLogLine()
    {
        string strLine;
        return m_LogLines.TryDequeue(out strLine) ? strLine : null;
    }

    private void RaiseStatus(string strText)
    {
        StatusChanged?.Invoke(this, new TextEventArgs(strText));
    }
}
