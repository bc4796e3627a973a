/*
 * Sends the client's HTTP calls to the API. Endpoint classes hold a RequestHandler and pass it a
 * relative path, plus an optional body or query dictionary. Each method prefixes the stored base
 * URL, adds the ApiKey Authorization and ClientVersion headers, and applies the configured
 * timeout. Most calls use HttpWebRequest; only file uploads go through the shared static
 * HttpClient as multipart form data. Bodies are written with JsonConvert and replies are read with
 * JsonSerializer, or handed back as raw streams for publication exports. Every catch of a
 * WebException calls HandleException, which may replace it with a more specific exception before
 * the original is rethrown.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Struct.PIM.Api.Client {
    /// <summary>
    /// Handles all API requests.
    /// </summary>
    internal class RequestHandler {
        // Apparently supposed to be reused, not per call 
        private static HttpClient HttpClient = new HttpClient(new HttpClientHandler {
            AllowAutoRedirect = true
        });

        /// <summary>
        /// Set once by the constructor and read by every request; no method changes these values
        /// afterwards, so concurrent calls share only them and the static HttpClient.
        /// </summary>
        private string _baseUrl;
        /// <summary>
        /// Used both as HttpWebRequest.Timeout and as the cancellation delay in UploadFile, so this
        /// one value bounds both transport styles.
        /// </summary>
        private int _timeoutInMilliseconds;
        private string _apiKey;
        /// <summary>
        /// The empty initializer is always replaced by the constructor argument; the value is sent
        /// verbatim as the ClientVersion header.
        /// </summary>
        private string _clientDllVersion = "";

        /// <summary>
        /// Used to construct a new RequestHandler.
        /// </summary>
        /// <param name="baseUrl">Base URL of API, can be fetched from singleton ApiClient.BaseUrl.</param>
        /// <param name="apiKey">Api Key for authentication.</param>
        /// <param name="clientDllVersion">Version of client code used for compatibility checks</param>
        internal RequestHandler(string baseUrl, string apiKey, string clientDllVersion, int timeoutInMilliseconds) {
            this._baseUrl = baseUrl;
            this._timeoutInMilliseconds = timeoutInMilliseconds;
            this._apiKey = apiKey;
            this._clientDllVersion = clientDllVersion;
        }

        /// <summary>
        /// Async twin of GET: it builds the same URL and headers, awaits GetResponseAsync, and
        /// streams the body straight into JsonSerializer without first buffering it as a string.
        /// </summary>
        internal async Task<T> GETasync<T>(string endpointUrl, Dictionary<string, string> queryStringParameters = null) {
            string url = this._baseUrl + endpointUrl;

            // Appends key=value pairs joined by '&', in the dictionary's enumeration order; values
            // are URL-encoded and keys are used as given. For example, {limit: "1000", afterId:
            // "42"} on "/catalogues/X/descendants" gives base +
            // "/catalogues/X/descendants?limit=1000&afterId=42". A null or empty dictionary leaves
            // the URL without a '?'.
            if ( queryStringParameters != null && queryStringParameters.Count > 0 ) {
                url += "?";

                // counter only decides whether to prefix '&', so the first pair follows '?'
                // directly.
                int counter = 0;

                foreach (KeyValuePair<string, string> parameter in queryStringParameters) {
                    if ( counter > 0 ) {
                        url += "&";
                    }

                    // WebUtility.UrlEncode turns a space into '+' and escapes '&' and '=', so a
                    // value cannot split or add pairs.
                    url += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value);

                    counter++;
                }
            }

            var request = (HttpWebRequest) WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "GET";
            request.Timeout = this._timeoutInMilliseconds;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            // Accepting gzip and deflate lets the server compress replies; HttpWebRequest
            // decompresses them before the stream reaches the JSON reader.
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
            
            try {
                var response = await request.GetResponseAsync();
                // Disposing the reader at the end of the using also closes the response stream
                // once deserialization finishes.
                using ( var reader = new JsonTextReader(new StreamReader(response.GetResponseStream())) ) {
                    return new JsonSerializer().Deserialize<T>(reader);
                }
            }
            catch (WebException webException) {
                // HandleException either throws a mapped exception or returns; when it returns,
                // the bare throw rethrows the original WebException with its stack trace intact.
                this.HandleException(webException);

                // Rethrow exception when no action has been found
                throw;
            }
        }

        /// <summary>
        /// Synchronous GET used by the endpoint classes for single items and lists;
        /// GetCatalogueDescendants, for instance, passes its limit and afterId dictionary here.
        /// HttpWebRequest raises WebException for 4xx and 5xx statuses, so only success replies
        /// reach the deserializer.
        /// </summary>
        internal T GET<T>(string endpointUrl, Dictionary<string, string> queryStringParameters = null) {
            string url = this._baseUrl + endpointUrl;

            if ( queryStringParameters != null && queryStringParameters.Count > 0 ) {
                url += "?";

                int counter = 0;

                foreach (KeyValuePair<string, string> parameter in queryStringParameters) {
                    if ( counter > 0 ) {
                        url += "&";
                    }

                    url += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value);

                    counter++;
                }
            }

            var request = (HttpWebRequest) WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "GET";
            request.Timeout = this._timeoutInMilliseconds;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            try {
                var response = (HttpWebResponse)request.GetResponse();

                using ( var reader = new JsonTextReader(new StreamReader(response.GetResponseStream())) ) {
                    return new JsonSerializer().Deserialize<T>(reader);
                }
            }
            catch (WebException webException) {
                this.HandleException(webException);

                // Rethrow exception when no action has been found
                throw;
            }
        }

        /// <summary>
        /// Serializes obj as the JSON body and deserializes the reply as T. The security endpoints
        /// call it with T set to the model type and discard the result.
        /// </summary>
        internal T POST<T>(string url, object obj) {
            var request = (HttpWebRequest) WebRequest.Create(this._baseUrl + url);
            request.ContentType = "application/json";
            request.Method = "POST";
            request.Timeout = this._timeoutInMilliseconds;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            // The body is written before the try, so a WebException raised while opening the
            // request stream, such as a connection failure, reaches the caller without passing
            // through HandleException.
            using ( StreamWriter writer = new StreamWriter(request.GetRequestStream()) ) {
                string json = JsonConvert.SerializeObject(obj);

                writer.Write(json);
                writer.Flush();
                writer.Close();
            }

            try {
                var response = (HttpWebResponse) request.GetResponse();
                using ( var reader = new JsonTextReader(new StreamReader(response.GetResponseStream())) ) {
                    return new JsonSerializer().Deserialize<T>(reader);
                }
            }
            catch (WebException webException) {
                this.HandleException(webException);

                // Rethrow exception when no action has been found
                throw;
            }
        }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        /// <param name="endpointUrl">The endpoint URL.</param>
        /// <param name="queryStringParameters">The query string parameters.</param>
        /// <returns>A response stream for reading.</returns>
        internal Stream GetStreamUsingGET(string endpointUrl, Dictionary<string, string> queryStringParameters = null) {
            // Uses the same URL and header rules as GET, but hands the body back undecoded. The
            // caller owns the returned stream and must dispose it to release the connection.
            string url = this._baseUrl + endpointUrl;

            if ( queryStringParameters != null && queryStringParameters.Count > 0 ) {
                url += "?";

                int counter = 0;

                foreach (KeyValuePair<string, string> parameter in queryStringParameters) {
                    if ( counter > 0 ) {
                        url += "&";
                    }

                    url += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value);

                    counter++;
                }
            }

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "GET";
            request.Timeout = this._timeoutInMilliseconds;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            try {
                var response = (HttpWebResponse)request.GetResponse();
                // No using here, because disposing would close the stream before the caller reads
                // the exported catalogue.
                return response.GetResponseStream();
            }
            catch (WebException webException) {
                this.HandleException(webException);

                // Rethrow exception when no action has been found
                throw;
            }
        }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        internal Stream GetStreamUsingPOST(string url, object obj) {
            // Used by the multipage and data-only publication calls. Their anonymous-type inputs
            // serialize to JSON with the property names ids, languageId and templateExternalRef;
            // multipage also sends insertsBefore and insertsAfter, written as null when not
            // supplied.
            var request = (HttpWebRequest)WebRequest.Create(this._baseUrl + url);
            request.ContentType = "application/json";
            request.Method = "POST";
            request.Timeout = this._timeoutInMilliseconds;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
            
            using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream())) {
                string json = JsonConvert.SerializeObject(obj);
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }
            
            try {
                var response = (HttpWebResponse)request.GetResponse();
                // As with GetStreamUsingGET, the caller must dispose the returned stream.
                return response.GetResponseStream();
            }
            catch (WebException webException) {
                this.HandleException(webException);
                throw;
            }
        }
        
        /// <summary>
        /// These wrappers only supply the HTTP method name; ExecuteRequest takes the body before
        /// the url, so its argument order differs from theirs.
        /// </summary>
        internal void POST(string url, object requestBody, Dictionary<string, string> parameters = null) {
            this.ExecuteRequest("POST", requestBody, url, parameters);
        }

        internal void PUT(string url, object requestBody, Dictionary<string, string> parameters = null) {
            this.ExecuteRequest("PUT", requestBody, url, parameters);
        }

        /// <summary>
        /// PATCH and DELETE default the body to null, in which case ExecuteRequest sends an empty
        /// body.
        /// </summary>
        internal void PATCH(string url, object requestBody = null, Dictionary<string, string> parameters = null) {
            this.ExecuteRequest("PATCH", requestBody, url, parameters);
        }

        internal void DELETE(string url, object requestBody = null, Dictionary<string, string> parameters = null) {
            this.ExecuteRequest("DELETE", requestBody, url, parameters);
        }

        /// <summary>
        /// Async forms of the four verbs, awaiting ExecuteRequestAsync with the same arguments;
        /// only PATCHasync requires a body argument.
        /// </summary>
        internal async Task POSTasync(string url, object requestBody, Dictionary<string, string> parameters = null) {
            await this.ExecuteRequestAsync("POST", requestBody, url, parameters);
        }

        internal async Task PUTasync(string url, object requestBody, Dictionary<string, string> parameters = null) {
            await this.ExecuteRequestAsync("PUT", requestBody, url, parameters);
        }

        internal async Task PATCHasync(string url, object requestBody, Dictionary<string, string> parameters = null) {
            await this.ExecuteRequestAsync("PATCH", requestBody, url, parameters);
        }

        internal async Task DELETEasync(string url, object requestBody = null, Dictionary<string, string> parameters = null) {
            await this.ExecuteRequestAsync("DELETE", requestBody, url, parameters);
        }

        /// <summary>
        /// POSTFile and PUTFile differ only in the HttpMethod they pass to UploadFile.
        /// </summary>
        internal T POSTFile<T>(string url, string filename, byte[] bytes, Dictionary<string, string> parameters = null) {
            return this.UploadFile<T>(url, HttpMethod.Post, filename, bytes, parameters);
        }

        internal T PUTFile<T>(string url, string filename, byte[] bytes, Dictionary<string, string> parameters = null) {
            return this.UploadFile<T>(url, HttpMethod.Put, filename, bytes, parameters);
        }

        /// <summary>
        /// Builds the query string the same way as GET, then sends the bytes as a single multipart
        /// part through the static HttpClient, blocking until the reply arrives, and deserializes a
        /// success body as T.
        /// </summary>
        private T UploadFile<T>(string url, HttpMethod httpMethod, string filename, byte[] bytes, Dictionary<string, string> parameters = null) {
            string fullUrl = this._baseUrl + url;

            if ( parameters != null && parameters.Count > 0 ) {
                fullUrl += "?";

                int counter = 0;

                foreach (KeyValuePair<string, string> parameter in parameters) {
                    if ( counter > 0 ) {
                        fullUrl += "&";
                    }

                    fullUrl += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value);

                    counter++;
                }
            }

            // The MemoryStream wraps the caller's array and stays open until the using ends,
            // covering both the send and the read of the reply.
            using ( var ms = new MemoryStream(bytes) ) {
                var content = new MultipartFormDataContent();
                // The part name and the file name are each wrapped in literal quote characters
                // before being placed in the part's Content-Disposition header.
                content.Add(new StreamContent(ms), "\"file\"", "\"" + filename + "\"");

                // The token source plays the role of HttpWebRequest.Timeout here: after
                // _timeoutInMilliseconds the token cancels SendAsync, which then throws instead of
                // returning a response.
                var timeoutCancellationTokenSource = new System.Threading.CancellationTokenSource();
                timeoutCancellationTokenSource.CancelAfter(TimeSpan.FromMilliseconds(this._timeoutInMilliseconds));
                var requestMessage = new HttpRequestMessage(httpMethod, fullUrl);
                // These match the headers of the HttpWebRequest paths. They are set on each
                // message because the HttpClient is static and shared by every RequestHandler.
                requestMessage.Headers.Add("Authorization", "ApiKey " + this._apiKey);
                requestMessage.Headers.Add("ClientVersion", this._clientDllVersion);
                requestMessage.Content = content;

                // GetAwaiter().GetResult() keeps the method synchronous, and any exception
                // surfaces directly rather than wrapped in an AggregateException.
                var response = HttpClient.SendAsync(requestMessage, timeoutCancellationTokenSource.Token).GetAwaiter().GetResult();

                // Only a 2xx status reads the body. Any other status returns default(T), for
                // example null for a class type, without reading the body or calling
                // HandleException.
                if ( response.IsSuccessStatusCode ) {
                    try {
                        var responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        return JsonConvert.DeserializeObject<T>(responseContent);
                    }
                    catch (WebException webException) {
                        this.HandleException(webException);

                        throw;
                    }
                }
                else {
                    return default;
                }
            }
        }

        /// <summary>
        /// Shared body of the void verbs. It uses the same URL and header rules as GET and writes
        /// an optional JSON body; instead of deserializing a reply, it checks the status code.
        /// </summary>
        private void ExecuteRequest(string httpMethod, object obj, string url, Dictionary<string, string> parameters = null) {
            string fullUrl = this._baseUrl + url;

            if ( parameters != null && parameters.Count > 0 ) {
                fullUrl += "?";

                int counter = 0;

                foreach (KeyValuePair<string, string> parameter in parameters) {
                    if ( counter > 0 ) {
                        fullUrl += "&";
                    }

                    fullUrl += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value);

                    counter++;
                }
            }

            var request = (HttpWebRequest)WebRequest.Create(fullUrl);
            request.Timeout = this._timeoutInMilliseconds;
            request.ContentType = "application/json";
            request.Method = httpMethod;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            // The request stream is opened even when obj is null, so the request goes out with a
            // zero-length body.
            using ( StreamWriter writer = new StreamWriter(request.GetRequestStream()) ) {
                if ( obj != null ) {
                    string json = JsonConvert.SerializeObject(obj);
                    writer.Write(json);
                }

                writer.Flush();
                writer.Close();
            }

            try {
                var response = (HttpWebResponse)request.GetResponse();

                // Error statuses arrive as WebException, so this branch sees only the remaining
                // success statuses other than 200 and 201, such as 202 or 204. Each becomes a
                // plain Exception whose message is the status code, its description and any body
                // text.
                if ( response.StatusCode != System.Net.HttpStatusCode.OK && response.StatusCode != System.Net.HttpStatusCode.Created ) {
                    string description = $"{response.StatusCode} {response.StatusDescription} ";

                    var responseStream = response.GetResponseStream();

                    if (responseStream != null && responseStream.CanRead) {
                        using ( var textReader = new StreamReader(responseStream) ) {
                            description += textReader.ReadToEnd();
                        }
                    }

                    throw new Exception(description);
                }
                else {
                    // On 200 or 201 the body is read and discarded, so the response is fully
                    // consumed before the method returns.
                    using ( var textReader = new StreamReader(response.GetResponseStream()) ) {
                        textReader.ReadToEnd();
                    }
                }
            }
            catch (WebException webException) {
                this.HandleException(webException);

                throw;
            }
        }

        /// <summary>
        /// Async copy of ExecuteRequest: only the wait for the response is awaited, while opening
        /// and writing the request stream still block the calling thread.
        /// </summary>
        private async Task ExecuteRequestAsync(string httpMethod, object obj, string url, Dictionary<string, string> parameters = null) {
            string fullUrl = this._baseUrl + url;

            if ( parameters != null && parameters.Count > 0 ) {
                fullUrl += "?";

                int counter = 0;

                foreach (KeyValuePair<string, string> parameter in parameters) {
                    if ( counter > 0 ) {
                        fullUrl += "&";
                    }

                    fullUrl += parameter.Key + "=" + WebUtility.UrlEncode(parameter.Value);

                    counter++;
                }
            }

            var request = (HttpWebRequest)WebRequest.Create(fullUrl);
            request.Timeout = this._timeoutInMilliseconds;
            request.ContentType = "application/json";
            request.Method = httpMethod;
            request.Headers.Add("Authorization", "ApiKey " + this._apiKey);
            request.Headers.Add("ClientVersion", this._clientDllVersion);
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            using ( StreamWriter writer = new StreamWriter(request.GetRequestStream()) ) {
                if ( obj != null ) {
                    string json = JsonConvert.SerializeObject(obj);
                    writer.Write(json);
                }

                writer.Flush();
                writer.Close();
            }

            try {
                var response = (HttpWebResponse) await request.GetResponseAsync();

                if ( response.StatusCode != System.Net.HttpStatusCode.OK && response.StatusCode != System.Net.HttpStatusCode.Created ) {
                    string description = $"{response.StatusCode} {response.StatusDescription} ";

                    var responseStream = response.GetResponseStream();

                    if (responseStream != null && responseStream.CanRead) {
                        using ( var textReader = new StreamReader(responseStream) ) {
                            description += textReader.ReadToEnd();
                        }
                    }

                    throw new Exception(description);
                }
                else {
                    using ( var textReader = new StreamReader(response.GetResponseStream()) ) {
                        textReader.ReadToEnd();
                    }
                }
            }
            catch (WebException webException) {
                this.HandleException(webException);

                throw;
            }
        }

        /// <summary>
        /// Turns a WebException that carries an HTTP reply into a more specific exception. Failures
        /// with no HttpWebResponse, such as timeouts or refused connections, return here so the
        /// caller rethrows the original.
        /// </summary>
        private void HandleException(WebException ex) {
            if ( !(ex.Response is HttpWebResponse) ) {
                return;
            }

            // A 401 becomes UnauthorizedAccessException whatever its body says, so callers can
            // treat a rejected API key separately from other failures.
            if ( ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized ) {
                throw new UnauthorizedAccessException("Could not access ressource with provided Api Key");
            }

            // Only 400 and 500 are read as error bodies. Other statuses, such as 403 or 404,
            // return unchanged, and the caller rethrows the WebException.
            if ( ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.BadRequest || ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.InternalServerError ) {
                using ( var stream = ex.Response.GetResponseStream() ) {
                    using ( var textReader = new StreamReader(stream) ) {
                        // 400 and 500 bodies are expected to be ErrorResponse JSON; its
                        // ExceptionMessage becomes the InvalidOperationException message, or the
                        // WebException's message when the body is empty.
                        var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(textReader.ReadToEnd());
                        throw new InvalidOperationException(errorResponse?.ExceptionMessage ?? ex.Message);
                    }
                }
            }
        }
    }
}
