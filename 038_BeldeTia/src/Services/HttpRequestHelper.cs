namespace BeldeTia.Services
{
    #region Using Directives
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Threading.Tasks;

    using Helpers;

    #endregion

    /// <summary>
    /// This helper class allows to implement the background HTTP sending and get response
    /// </summary>
    internal class HttpRequestHelper
    {
        #region private members
        private object _lockObject = new object();

        /// <summary>
        /// The Web request
        /// </summary>
        private HttpWebRequest _request;

        /// <summary>
        /// Such object can be used only once so the flag shows it used or not?
        /// </summary>
        private bool _notSignaled;

        /// <summary>
        /// The input string
        /// </summary>
        private string _inputData;

        /// <summary>
        /// The output string
        /// </summary>
        private string _outputData;

        /// <summary>
        /// Error information
        /// </summary>
        private Exception _outputExeption;

        /// <summary>
        /// zip the request ?
        /// </summary>
        private bool _zipRequest;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpRequestHelper"/> class.
        /// </summary>
        /// <param name="req">The Web request</param>
        /// <param name="inputData">The input data</param>
        public HttpRequestHelper(
            HttpWebRequest req,
            string inputData)
        {
            this._request = req;
            this._inputData = inputData;
            // The body is gzipped only when the caller already set Content-Encoding to exactly
            // "gzip" on the request; the header value decides compression, not a separate flag.
            this._zipRequest = req.Headers.Get("Content-Encoding") == "gzip";
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, so an empty source writes nothing and
        /// the destination is left positioned after the last byte.
        /// </summary>
        public static void CopyTo(Stream src, Stream dest)
        {
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        /// <summary>
        /// Encodes the string as UTF-8 and gzips it; an empty string still yields a valid gzip
        /// header and trailer, so the result is never zero-length.
        /// </summary>
        public static byte[] Zip(string str)
        {
            using (MemoryStream mso = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str)))
            {
                using (var msi = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray so the final block and
                    // trailer are flushed into msi; reading msi inside this block would return
                    // truncated data.
                    using (var gs = new GZipStream(msi, CompressionMode.Compress))
                    {
                        CopyTo(mso, gs);
                    }

                    return msi.ToArray();
                }
            }
        }

        /// <summary>
        /// The method will be invoked in the background thread
        /// </summary>
        private void InvokeBody()
        {
            // Starts empty so a failed or bodiless call ends with null output in the finally
            // block.
            string strReturn = "";

            try
            {
                // A null or empty input sends no body and no ContentLength; the request goes
                // straight to GetResponse.
                if (!string.IsNullOrEmpty(this._inputData))
                {
                    // Convert to byte  array
                    //
                    byte[] bytes =
                        _zipRequest ?
                        Zip(this._inputData)
                        : System.Text.Encoding.UTF8.GetBytes(this._inputData);

                    // set content length
                    //
                    this._request.ContentLength = bytes.Length;

                    // write to request stream
                    //
                    using (Stream requestStream = this._request.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                        requestStream.Close();
                    }
                }

                // get response
                //
                using (HttpWebResponse response = (HttpWebResponse)this._request.GetResponse())
                {
                    // convert to string
                    //
                    if (this._request.HaveResponse == true)
                    {
                        // Any non-empty Content-Encoding is treated as gzip, so a response with
                        // another encoding would be fed to the gzip decoder and fail.
                        bool bResponseCompressed = !string.IsNullOrEmpty(response.ContentEncoding);

                        using (Stream resultStream = response.GetResponseStream())
                        if (bResponseCompressed)
                        {
                            using (GZipStream responseGZIPStream = new GZipStream(resultStream, CompressionMode.Decompress))
                            using (StreamReader reader1 = new StreamReader(responseGZIPStream))
                            {
                                // Reading by lines drops the line breaks, so a multi-line
                                // compressed body comes back joined into one line, unlike the
                                // uncompressed branch which keeps them. The loop ends when
                                // ReadLine reports the end of the stream.
                                string sLine;
                                while ((sLine = reader1.ReadLine()) != null)
                                {
                                    strReturn += sLine;
                                }
                            }
                        }
                        else
                        using (StreamReader reader1 = new StreamReader(resultStream))
                        {
                            strReturn = reader1.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // save the exception
                //
                Trace.WriteLine(exp.StackTrace);

                // The lock pairs with the reads in Invoke, which run on another thread while this
                // body runs in a task.
                lock (this._lockObject)
                {
                    _outputExeption = exp;
                }
            }
            finally
            {
                // set results
                //
                lock (this._lockObject)
                {
                    // An empty response is normalised to null, so callers cannot tell an empty
                    // body from a failure by the string alone; they must check the error.
                    this._outputData = string.IsNullOrEmpty(strReturn) ? null : strReturn;
                    // Clearing this flag is the completion signal the polling loop in Invoke waits
                    // for; it is set in finally so the loop ends even after an exception.
                    this._notSignaled = false;
                }
            }
        }

        /// <summary>
        /// Invokes the network call an waits until it will be completed or aborted.
        /// </summary>
        /// <param name="ProgressCallback">The progress callback.</param>
        public string Invoke(ProgressCallbackMethod ProgressCallback)
        {
            bool bIsCancel = false;
            return this.Invoke(ProgressCallback, ref bIsCancel);
        }

        public string Invoke(ProgressCallbackMethod ProgressCallback, ref bool bIsCancel)
        {
            CommunicationError error = null;
            return this.Invoke(ProgressCallback, ref error, ref bIsCancel);
        }

        /// <summary>
        /// The flag must be set before the task starts, otherwise the loop could see a stale false
        /// from a previous run and exit early.
        /// </summary>
        public string Invoke(ProgressCallbackMethod ProgressCallback, ref CommunicationError err, ref bool bIsCancel)
        {
            // Set default value
            this._notSignaled = true;

            // If no callback just invoke the method synchronously and return result
            if (ProgressCallback == null)
            {
                // Without a callback the call runs on the caller's thread and cannot be cancelled.
                this.InvokeBody();

                if (_outputExeption != null)
                    err = CreateError();

                return this._outputData;
            }

            string strRqustDescr = string.Format("Sending request to {0}...", this._request.Host);

            bool ProgressReported = false;

            // Invoke the method asynchronously. Some SOAP-clients have problems 
            // using BeginInvoke/EndInvoke therefore going .Net 4.0-like approach
            //
            Task.Factory.StartNew(() =>
            {
                this.InvokeBody();
            });

            // Wait for method to complete or for timeout to expire
            //
            while (true)
            {
                // Wait a bit, we need to do that because asynchronous call need some time to instantiate
                // all objects,request headers and stream. There is no race condition because we
                // check the ProgressReported flag. We can't move this code after while loop so this will cause possible 100%CPU utilization
                Thread.Sleep(200);
                // ProgressReported is never set, so the callback is invoked on every 200 ms tick
                // until the request completes.
                if (!ProgressReported)
                {
                    bIsCancel = false;

                    if (ProgressCallback != null)
                    {
                        // The callback may set bIsCancel to true to ask for cancellation.
                        ProgressCallback(strRqustDescr, ref bIsCancel);
                    }

                    if (bIsCancel)
                    {
                        // Stop request
                        lock (this._lockObject)
                            try
                            {
                                // Aborting makes the pending GetRequestStream or GetResponse
                                // throw, so the body reaches its finally and signals completion;
                                // the loop still waits for that rather than exiting at once.
                                this._request.Abort();
                            }
                            catch
                            {
                                // ignored
                            }
                    }

                    // Check is call is completed
                    bool bSignalStateResult;
                    lock (this._lockObject)
                        bSignalStateResult = !this._notSignaled;

                    if (bSignalStateResult) // exit from loop  
                    {
                        break;
                    }
                }
            }

            // Cancellation takes precedence: the abort exception stored by the body is not
            // reported as an error.
            if (bIsCancel)
            {
                err = new CommunicationError() { HasBeenCanceled = true };
            }
            else if (_outputExeption != null)
            {
                err = CreateError();
            }

            // Return result
            return this._outputData;
        }

        CommunicationError CreateError()
        {
            HttpStatusCode? httpStatus = null;
            try
            {
                // Only a WebException that carries an HttpWebResponse yields a status code;
                // timeouts and connection failures leave it null.
                httpStatus = ((_outputExeption as WebException)?.Response as HttpWebResponse)?.StatusCode;
            }
            catch
            {
                // if hust fails to got status code - it's ok
            }

            return new CommunicationError()
            {
                ErrMsg = _outputExeption.ToString(),
                HttpStatusCode = httpStatus,
            };
        }

        /// <summary>
        /// Logs the request, runs it with the parameter's progress callback and logs the error and
        /// any non-empty response; err and userCancel are reset first so stale values from the
        /// caller never leak through.
        /// </summary>
        public static string InvokeHttpRequest(
            ConfigSetRequestParam param, string requestStr, HttpWebRequest myHttpWebRequest, 
            string OperationName, string logFileExtension, 
            bool bForAsync, ref CommunicationError err, ref bool userCancel)
        {
            userCancel = false;
            err = null;

            if (param.Logger != null)
            {
                param.Logger.WriteOperationMessage(new BeldeTia.Helpers.LogInfo()
                {
                    Direction = "Request",
                    Operation = OperationName,
                    Text = requestStr,
                    ForAync = bForAsync,
                    FileExtension = logFileExtension
                }, System.Diagnostics.EventLogEntryType.Information);
            }

            bool bIsCanceledByUser = false;

            var internalResponseStr = new HttpRequestHelper(
                myHttpWebRequest,
                requestStr).Invoke(param.CallbackMethod, ref err, ref bIsCanceledByUser);

            // Only errors with a message are logged, so a cancel-only error, which has no message,
            // is not written.
            if (err != null && !string.IsNullOrEmpty(err.ErrMsg) && param.Logger != null)
            {
                param.Logger.WriteOperationMessage(new BeldeTia.Helpers.LogInfo()
                {
                    Direction = "Exception",
                    Operation = OperationName,
                    Text = err.ErrMsg,
                    ForAync = bForAsync,
                    FileExtension = ".txt"
                }, System.Diagnostics.EventLogEntryType.Information);
            }

            userCancel = bIsCanceledByUser;

            if (!string.IsNullOrEmpty(internalResponseStr))
            {
                if (param.Logger != null)
                {
                    param.Logger.WriteOperationMessage(new BeldeTia.Helpers.LogInfo()
                    {
                        Direction = "Response",
                        Operation = OperationName,
                        Text = internalResponseStr,
                        ForAync = bForAsync,
                        FileExtension = logFileExtension
                    }, System.Diagnostics.EventLogEntryType.Information);
                }
            }

            return internalResponseStr;
        }
    }
}
