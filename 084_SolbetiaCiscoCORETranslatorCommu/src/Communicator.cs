/*
 * Sends text requests to a CORE web service over HTTP and returns the response body as a string,
 * logging each request, response and exception through optional loggers. GetResponse and
 * GetResponseEx fill in defaults and reach GetResponseEx1, which wraps InvokeInternal. The first
 * call asks for gzip, and if it throws after decompression has begun, a second call repeats the
 * request without compression. InvokeInternal picks POST when there is input and GET otherwise,
 * and adds a bearer token and proxy only when a subclass supplies Token. A static flag shared by
 * all instances makes the uncompressed-response notice appear once per process.
 */
using Solbetia.CiscoCORE.Translator.Implementation;
using System;
using System.Diagnostics;
using System.Net;
using System.IO.Compression;
using System.IO;
using System.Text;

namespace Solbetia.CiscoCORE.Translator.Communicator
{
  public class Communicator : ICommunicator
  {
    public string MainCOREURL { get; set; }
    /// <summary>
    /// Null in this class, so requests carry no Authorization header and bypass any proxy; a
    /// subclass overrides it to switch on bearer authentication.
    /// </summary>
    public virtual string Token { get { return null; } }
    public IOperationLogger OperationLogger { get; set; }
    public ILogger Logger { get; set; }
    public bool IsGenerateInitialBundleFlag { get; set; }

    /// <summary>
    /// Base URL that each sub URL is appended to; a null or empty result makes GetResponseEx1
    /// return false before any logging or request.
    /// </summary>
    public virtual string GetURL()
    {
      return MainCOREURL;
    }

    /// <summary>
    /// Static, so the 'not zipped' info message is written at most once per process across every
    /// instance; the lock keeps two threads from both seeing isLogged as false.
    /// </summary>
    private static object lockObject = new object();
    private static bool isLogged = false;

    /// <summary>
    /// Uses no log prefix and XML for both request and response.
    /// </summary>
    public bool GetResponse(string subURL, string input, out string output)
    {
      return GetResponseEx(string.Empty, subURL, input, out output);
    }

    public virtual bool GetResponseEx(string logPrefix, string subURL, string input, out string output)
    {
      return GetResponseEx1(logPrefix, subURL, input, false, false, out output);
    }

    public virtual bool GetResponseEx1(string logPrefix, string subURL, string input, bool isJsonRequest, bool isJsonResponse, out string output)
    {
      // Callers get an empty string rather than null when the URL is missing.
      output = "";
      string mainUrl = GetURL();
      if (string.IsNullOrEmpty (mainUrl))
      {
        return false;
      }

      bool bStartedUnzip = false;

      // Log operation names get 'local_' or 'web_' and have '/' and '?' turned into '_', so subURL
      // 'api/items?id=3' is logged as 'web_api_items_id=3'.
      string locPrefix = IsLocal() ? "local_" : "web_";
      try
      {
        if (OperationLogger != null)
        {
          OperationLogger.WriteOperationMessage(new LogInfo
          {
            Operation = locPrefix + subURL.Replace('/', '_').Replace('?', '_'),
            Text = input,
            Direction = string.IsNullOrEmpty(logPrefix)? "Request" : logPrefix+"Request",
            IsJson = isJsonRequest
          }, EventLogEntryType.Information);
        }

        // The first attempt asks for gzip; bStartedUnzip tells the catch block whether
        // decompression had begun.
        bool retval = InvokeInternal(mainUrl, subURL, input, true, isJsonRequest, isJsonResponse, ref output, ref bStartedUnzip);

        if (OperationLogger != null)
        {
          OperationLogger.WriteOperationMessage(new LogInfo
          { 
            Operation = locPrefix + subURL.Replace('/', '_').Replace('?', '_'),
            Text = output, 
            Direction = string.IsNullOrEmpty(logPrefix) ? "Response" : logPrefix + "Response",
            IsJson = isJsonResponse
          }, EventLogEntryType.Information);

        }
        return retval;
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.StackTrace);
        if (Logger != null)
        {
          Logger.Error(string.Format("GetResponseEx=>Exception: {0}", e.ToString()));
        }

        if (OperationLogger != null)
        {
          OperationLogger.WriteOperationMessage(new LogInfo
          {
            Operation = locPrefix + subURL.Replace('/', '_').Replace('?', '_'),
            Text = e.ToString(),
            Direction = string.IsNullOrEmpty(logPrefix) ? "Exception" : logPrefix + "Exception",
            IsJson = isJsonResponse
          }, EventLogEntryType.Information);
        }

        // second attempt for web stream without zip operation
        if (bStartedUnzip)
        {
          // Retried only when the failure came after the gzip reader was set up; earlier errors,
          // such as a failed connection or an HTTP error status, return false at once. The retry
          // sends no Accept-Encoding, and its log names drop the local_/web_ prefix and end in
          // 'SecondAttempt'. If the retry also fails, output may still hold lines appended by the
          // first attempt.
          try
          {
            if (OperationLogger != null)
            {
              OperationLogger.WriteOperationMessage(new LogInfo
              {
                Operation = subURL.Replace('/', '_').Replace('?', '_') + "SecondAttempt",
                Text = input,
                Direction = string.IsNullOrEmpty(logPrefix) ? "Request" : logPrefix + "Request",
                IsJson = isJsonRequest
              }, EventLogEntryType.Information);

            }

            bool retval = InvokeInternal(mainUrl, subURL, input, false, isJsonRequest, isJsonResponse, ref output, ref bStartedUnzip);
            if (OperationLogger != null)
            {
              OperationLogger.WriteOperationMessage(new LogInfo
              {
                Operation = subURL.Replace('/', '_').Replace('?', '_') + "SecondAttempt",
                Text = output,
                Direction = string.IsNullOrEmpty(logPrefix) ? "Response" : logPrefix + "Response",
                IsJson = isJsonResponse
              }, EventLogEntryType.Information);

            }
            return retval;
          }
          catch (Exception e2)
          {
            Trace.WriteLine(e2.StackTrace);
            if (Logger != null)
            {
              Logger.Error(string.Format("GetResponseEx=>Second Try Exception: {0}", e2.ToString()));
            }

            if (OperationLogger != null)
            {
              OperationLogger.WriteOperationMessage(new LogInfo
              {
                Operation = subURL.Replace('/', '_').Replace('?', '_') + "SecondAttempt",
                Text = e2.ToString(),
                Direction = string.IsNullOrEmpty(logPrefix) ? "Exception" : logPrefix + "Exception"
              }, EventLogEntryType.Information);
            }
          }
        }
        // Reached when decompression never began or when the retry threw too.
        return false;
      }
    }

    /// <summary>
    /// Called only when Token is non-empty; the base version leaves the request's proxy unchanged.
    /// </summary>
    protected virtual void SetProxy(HttpWebRequest req)
    {
    }


    private bool InvokeInternal(string mainUrl, string subURL, string inStr, bool ToZip, bool isJsonRequest, bool isJsonResponse, ref string outStr, ref bool bStaretdUnzip)
    {
      // Non-empty input means POST with that text as the body; null or empty input means GET.
      bool isPostRequest = !string.IsNullOrEmpty(inStr);

      var req = (HttpWebRequest)WebRequest.Create(mainUrl + subURL);
      req.Method = isPostRequest ? "POST" : "GET";
      if (isPostRequest)
      {
        // Adds a custom header named after the method whose value is a request line, e.g. 'POST'
        // with '/api/items HTTP/1.1'.
        req.Headers["POST"] = "/" + subURL + " HTTP/1.1";
      }
      else
      {
        req.Headers["GET"] = "/" + subURL + " HTTP/1.1";
      }


      req.UserAgent = "Mozilla/5.0 (Macintosh; Intel Mac OS X 10.7; rv:8.0.1) Gecko/20100101 Firefox/8.0.1";
      req.Accept = isJsonResponse ? "application/json" : "application/xml";
      // Without this header the server is not asked to compress, which is how the retry avoids
      // gzip.
      if (ToZip)
      {
        req.Headers["Accept-Encoding"] = "gzip, deflate";
      }
      req.Headers["Accept-Charset"] = "ISO-8859-1,utf-8;q=0.7,*;q=0.7";
      req.Headers["DNT"] = "1";

      if (!string.IsNullOrEmpty(Token))
      {
        req.Headers["Authorization"] = "Bearer " + Token;
        SetProxy(req);
      }
      else
      {
        // With no token, the request goes direct rather than through a proxy.
        req.Proxy = null;
      }

      if (isPostRequest)
      {
        req.ContentType = (isJsonRequest) ? "application/json; charset=UTF-8" : "application/xml; charset=UTF-8";
        // ContentLength counts UTF-8 bytes, not characters: 'é' is one character but two bytes.
        byte[] data = Encoding.UTF8.GetBytes(inStr);
        req.ContentLength = data.Length;

        req.Headers["Pragma"] = "no-cache";
        req.Headers["Cache-Control"] = "no-cache";

        var os = req.GetRequestStream();
        os.Write(data, 0, data.Length);
        os.Close();
      }
      else
      {
        req.ContentLength = 0;
        var header = req.Headers;
        // Reflection calls a non-public method of the header collection by name to add
        // 'content-length: 0' to the GET request. If no such method exists, GetMethod returns null
        // and Invoke throws; GetResponseEx1 catches that and returns false without a retry.
        System.Reflection.MethodInfo methodInfo = header.GetType().GetMethod("AddWithoutValidate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        methodInfo.Invoke(header, new object[] { "content-length", 0.ToString() });
        req.Method = "GET";
      }

      using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
      {
        if (!req.HaveResponse)
        {
          return false;
        }

        // An empty Content-Encoding means the body came uncompressed, so the plain reader is used
        // even when gzip was requested.
        if (string.IsNullOrEmpty(resp.ContentEncoding))
        {
          lock (lockObject)
          {
            if (!isLogged)
            {
              isLogged = true;
              if (Logger != null)
              {
                Logger.Info("CORE Response is not zipped");
              }
            }
          }
          ToZip = false;
        }



        using (Stream s = resp.GetResponseStream())
        {
          if (ToZip)
          {
            using (GZipStream gzip = new GZipStream(s, CompressionMode.Decompress))
            {
              using (StreamReader str = new StreamReader(gzip))
              {
                // Set before the first read, so a failure anywhere in decompression lets
                // GetResponseEx1 retry without compression.
                bStaretdUnzip = true;
                // The loop ends when ReadLine reports the end of the stream. ReadLine strips line
                // breaks, so "a\r\nb" becomes "ab".
                string line;
                while ((line = str.ReadLine()) != null)
                {
                  // Appends to whatever outStr already holds instead of replacing it.
                  outStr += line;
                }
              }
            }
          }
          else
          {
            using (StreamReader str = new StreamReader(s))
            {
              // Replaces outStr, so text left from an earlier gzip attempt is discarded here.
              outStr = str.ReadToEnd();
            }
          }
        }
        return true;
      }
    }


    /// <summary>
    /// Writes a request and response pair under one operation name with '/' and '?' turned into
    /// '_', adding no local_/web_ prefix and leaving IsJson false. Does nothing when no
    /// OperationLogger is set.
    /// </summary>
    public void LogState(string prefix, string request, string response)
    {
      if (OperationLogger == null) return;

      OperationLogger.WriteOperationMessage(new LogInfo
      {
        Operation = prefix.Replace('/', '_').Replace('?', '_'),
        Text = request,
        Direction = "Request"
      }, EventLogEntryType.Information);

      OperationLogger.WriteOperationMessage(new LogInfo
      {
        Operation = prefix.Replace('/', '_').Replace('?', '_'),
        Text = response,
        Direction = "Response"
      }, EventLogEntryType.Information);
    }

    /// <summary>
    /// This and the checks below return fixed defaults that a subclass can override.
    /// </summary>
    public virtual bool OnCheckSupported()
    {
      return false;
    }

    public virtual bool CheckPLForByMajorLineSearch()
    {
      return true;
    }

    /// <summary>
    /// Unlike the virtual checks, this only reports the settable flag.
    /// </summary>
    public bool IsGenerateInitialBundle()
    {
      return IsGenerateInitialBundleFlag;
    }

    public virtual bool SupportXAAS()
    {
      return false;
    }

    public virtual bool IsLocal()
    {
      return false;
    }

    public virtual bool IsEmptyCridentials()
    {
      return false;
    }

    public virtual bool IsNonValidCridentials()
    {
      return false;
    }
  }

  /// <summary>
  /// One log record: Operation is the sanitized sub URL, Direction is 'Request', 'Response' or
  /// 'Exception' with an optional prefix, and Text is the payload or exception text.
  /// </summary>
  public class LogInfo
  {
    public string Operation { get; set; }

    public string Direction { get; set; }

    public string Text { get; set; }

    public bool IsJson { get; set; }
  }

  public interface ILogger
  {
    void Info(string message);

    void Error(string message);

    void Flush();
  }

  public interface IOperationLogger
  {
    /// <summary>
    /// severity defaults to Information, the only value Communicator passes.
    /// </summary>
    void WriteOperationMessage(LogInfo logInfo, EventLogEntryType severity = EventLogEntryType.Information);
    void LogObject(object obj, string subFolderName);
  }
}
