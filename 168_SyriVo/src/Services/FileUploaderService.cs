/*
 * Uploads a local file as multipart form data to request.APIURL with the caller's bearer token, in
 * a blocking and an awaitable form. The short overloads build the form fields, namely
 * CustomerTargetId when present and FormatId "-1", then call the overloads that take a field
 * dictionary. Those open the file, name the file part, optionally add a UTC timestamp to the name,
 * add each field as UTF-8 bytes, post, and read the JSON reply. A non-success status returns the
 * body as Message with an HTTP error status. A reply with Succeed equal to true returns success
 * and the uploaded file name. Otherwise the status stays service error, with ErrorMessage copied
 * when present.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyriVo.Clients;
using SyriVo.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SyriVo.Services
{
    public class FileUploaderService
    {

        /// <summary>
        /// The field order is CustomerTargetId first, when set, then FormatId.
        /// </summary>
        public static FileUploaderResponse Upload(FileUploaderRequest request)
        {
            Dictionary<string, string> formParams = new Dictionary<string, string>();
            if (request.CustomerTargetId != null)
            {
                formParams.Add("CustomerTargetId", request.CustomerTargetId.Value.ToString());
            }
            // FormatId is always sent as "-1" by the short overloads.
            formParams.Add("FormatId","-1");
            return Upload(request, formParams);
        }


        public static async Task<FileUploaderResponse> UploadAsync(FileUploaderRequest request, CancellationToken token)
        {
            Dictionary<string, string> formParams = new Dictionary<string, string>();
            if (request.CustomerTargetId != null)
            {
                formParams.Add("CustomerTargetId", request.CustomerTargetId.Value.ToString());
            }
            formParams.Add("FormatId", "-1");
            return await UploadAsync(request, formParams, token);
        }

        /// <summary>
        /// Blocking form: .Result waits for each asynchronous HttpClient step. A missing or
        /// unreadable file makes File.OpenRead throw out of this method.
        /// </summary>
        public static FileUploaderResponse Upload(FileUploaderRequest request, Dictionary<string, string> formParams)
        {
            FileUploaderResponse ret = new FileUploaderResponse();
            using (var client = ExtendedHttpClient.CreateClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", request.Token);

                using (FileStream fs = File.OpenRead(request.FilePath))
                {
                    using (var formData = new MultipartFormDataContent())
                    {
                        var content = new StreamContent(fs);
                        // The content type is the spreadsheet type whatever the file's real
                        // extension.
                        content.Headers.Add("Content-Type", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
                        var fileName = Path.GetFileName(request.FilePath);
                        if (request.AddTimeStamp)
                        {
                            // The "hh" pattern is the 12-hour clock with no AM or PM marker. So
                            // "report.xlsx" at 14:05:09 UTC becomes
                            // "report_<year>_<month>_<day>_02_05_09.xlsx", the same text as at
                            // 02:05:09.
                            fileName = Path.GetFileNameWithoutExtension(request.FilePath) + DateTime.UtcNow.ToString("_yyyy_MM_dd_hh_mm_ss") + Path.GetExtension(request.FilePath);
                        }
                        // The part name and file name are wrapped in quotes here, and those quotes
                        // become part of the Content-Disposition values.
                        formData.Add(content, "\"File\"", "\"" + fileName + "\"");

                        if (formParams != null)
                        {
                            foreach (var item in formParams)
                            {
                                // Each field is sent as raw UTF-8 bytes with no content type of
                                // its own. A null dictionary sends only the file part.
                                formData.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(item.Value)), "\"" + item.Key + "\"");
                            }
                        }

                        // The POST runs inside the using blocks, so the file stream and form
                        // content stay open until the request has been sent.
                        var response = client.PostAsync(request.APIURL, formData).Result;
                        if (!response.IsSuccessStatusCode)
                        {
                            string er = response.Content.ReadAsStringAsync().Result;
                            ret.Message = er;
                            ret.Status = ResponseStatus.HttpErrorResponseStatus;
                            return ret;
                        }
                        ret.Status = ResponseStatus.ServiceErrorResponseStatus;

                        var jObject = JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result) as JObject;

                        JToken foundToken;
                        if (jObject != null)
                        {
                            // The Succeed token is compared as text, ignoring case. Both a JSON
                            // true (text "True") and the string "true" count as success.
                            if (jObject.TryGetValue("Succeed", out foundToken) && foundToken != null && foundToken.ToString().Equals("true", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ret.Status = ResponseStatus.SuccessResponseStatus;
                                ret.FileName = fileName;
                                return ret;
                            }
                            else if (jObject.TryGetValue("ErrorMessage", out foundToken) && foundToken != null && !foundToken.ToString().Equals("null", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ret.Message = foundToken.ToString();
                            }
                        }
                    }
                }
                // Reached when the reply is not a JSON object or Succeed is not true. The status
                // is then service error.
                return ret;
            }
        }

        /// <summary>
        /// Same steps as the blocking overload with a field dictionary. The cancellation token is
        /// passed only to PostAsync; reading the reply body does not observe it.
        /// </summary>
        public static async Task<FileUploaderResponse> UploadAsync(FileUploaderRequest request, Dictionary<string, string> formParams, CancellationToken token)
        {
            FileUploaderResponse ret = new FileUploaderResponse();
            using (var client = ExtendedHttpClient.CreateClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", request.Token);

                using (FileStream fs = File.OpenRead(request.FilePath))
                {
                    using (var formData = new MultipartFormDataContent())
                    {
                        var content = new StreamContent(fs);
                        content.Headers.Add("Content-Type", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
                        var fileName = Path.GetFileName(request.FilePath);
                        if (request.AddTimeStamp)
                        {
                            fileName = Path.GetFileNameWithoutExtension(request.FilePath) + DateTime.UtcNow.ToString("_yyyy_MM_dd_hh_mm_ss") + Path.GetExtension(request.FilePath);
                        }
                        formData.Add(content, "\"File\"", "\"" + fileName + "\"");

                        if (formParams != null)
                        {
                            foreach (var item in formParams)
                            {
                                formData.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(item.Value)), "\"" + item.Key + "\"");
                            }
                        }

                        // Cancelling the token while the request is in flight ends this method
                        // with an exception rather than a response object.
                        var response = await client.PostAsync(request.APIURL, formData,token);
                        if (!response.IsSuccessStatusCode)
                        {
                            string er = await response.Content.ReadAsStringAsync();
                            ret.Message = er;
                            ret.Status = ResponseStatus.HttpErrorResponseStatus;
                            return ret;
                        }
                        ret.Status = ResponseStatus.ServiceErrorResponseStatus;

                        // The body is parsed the same way as in the blocking version, so a
                        // non-object reply leaves jObject null.
                        var jObject = JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as JObject;

                        JToken foundToken;
                        if (jObject != null )
                        {
                            // As in the blocking version, success also records the possibly
                            // timestamped file name that was sent.
                            if (jObject.TryGetValue("Succeed", out foundToken) && foundToken != null && foundToken.ToString().Equals("true", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ret.Status = ResponseStatus.SuccessResponseStatus;
                                ret.FileName = fileName;
                                return ret;
                            }
                            else if (jObject.TryGetValue("ErrorMessage", out foundToken) && foundToken != null && !foundToken.ToString().Equals("null", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ret.Message = foundToken.ToString();
                            }
                        }
                    }
                }
                return ret;
            }
        }
    }
}
