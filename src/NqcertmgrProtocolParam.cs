/*
 * Runs one task received as a JSON request, carries out its command and reports the outcome over
 * HTTPS. The constructor keeps the request text and builds an HttpClient, with an optional proxy
 * taken from Config. GetRequest hands that text out once. ProcessRequest parses it, stores the
 * "sendResultTo" endpoint in lastCommandEndPoint and runs one of three commands: "hello",
 * "generate_key_pair" or "store_certificate". SendResponse then POSTs the built JSON to that
 * endpoint through restCommand, so ProcessRequest must run before SendResponse for anything to be
 * posted. Disconnect disposes the shared HttpClient, so no HTTP call can follow it.
 */
using System;
using System.Threading;
using System.Net;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;
using System.Reflection;

namespace DesktopCardService
{
    /// <summary>
    /// Implements ServerInterface explicitly, so the host reaches these members only through that
    /// interface; errorText is the one public instance member.
    /// </summary>
    internal class NqcertmgrProtocolParam : ServerInterface
    {
        /// <summary>
        /// Task id, echoed as "taskId" in every JSON response except the reply to an unknown
        /// command.
        /// </summary>
        string task;
        /// <summary>
        /// Raw request text from the constructor, handed out once by GetRequest.
        /// </summary>
        string request;
        /// <summary>
        /// Set by Connect and cleared by Disconnect, or by a true "close" flag in the reply to a
        /// posted response.
        /// </summary>
        bool connected;

        /// <summary>
        /// Text of the last HTTP failure, tagged "[RC:n]" by restCommand. restCommand and
        /// SendResponse reset it to "" first, so it only describes the latest call.
        /// </summary>
        string exceptionText;
        public string errorText { get { return exceptionText; } }
        /// <summary>
        /// One-shot flag: GetRequest returns the request only while this is true, then clears it.
        /// </summary>
        bool requestAvailable = false;
        /// <summary>
        /// Target of SendResponse. Null means nothing is posted. ProcessRequest fills it from
        /// "sendResultTo" before checking its scheme.
        /// </summary>
        string lastCommandEndPoint = null;
        NqcertmgrImplementation imp;
        /// <summary>
        /// Shared by the certificate download and the response POST, and disposed by Disconnect.
        /// </summary>
        readonly HttpClient httpClient;

        /// <summary>
        /// 30000 ms, so each request (download or post) gets 30 seconds in all before HttpClient
        /// gives up.
        /// </summary>
        const int HTTP_TIMEOUT = 30000; // msec
        const string HTTP_METHOD_GET = "GET";
        const string HTTP_METHOD_POST = "POST";
        const string HTTP_METHOD_PUT = "PUT";
        const string HTTP_METHOD_DELETE = "DELETE";
        const string CONTENT_TYPE_JSON = "application/json";

        /// <summary>
        /// Name returned by GetInterfaceProtocolName.
        /// </summary>
        public const string PROTOCOL_KOALA = "koala";

        const string STATUS_OK = "ok";
        /// <summary>
        /// Compared against the code returned by GenerateKeyPair to decide whether a "result"
        /// object is added.
        /// </summary>
        public static int ERROR_OK = 0;

        /// <summary>
        /// Status strings below are written into the "status" field of responses; PkcsError2Status
        /// picks most of them from implementation error codes.
        /// </summary>
        const string STATUS_COMMAND_INVALID = "invalid_command";
        public static int PROTOCOL_SYNTAX_ERROR = 1;
        public static int PROTOCOL_UNKNOWN_COMMAND = 2;

        const string STATUS_PARAMETER_INVALID = "invalid_parameter";
        const string STATUS_NOT_IMPLEMENTED = "not_implemented";
        const string STATUS_INTERNAL_ERROR = "internal_error";
        const string STATUS_PKCS_LIBRARY_ERROR = "pkcs_library";
        const string STATUS_PKCS_ERROR = "pkcs_error";
        const string STATUS_CARD_NOT_FOUND = "card_not_found";
        const string STATUS_CARD_NOT_INITIALIZED = "card_not_initialized";
        const string STATUS_PIN_LOCKED = "pin_locked";
        const string STATUS_KEY_NOT_FOUND = "key_not_found";
        const string STATUS_USER_CANCELLED = "user_cancelled";
        const string STATUS_AUTH_FAILED = "authentication_failed";
        const string STATUS_DEVICE_FAILED = "device_failed";
        const string STATUS_CERTIFICATE_EXIST = "certificate_exist";
        const string STATUS_KEY_NOT_SUPPORTED = "key_not_supported";
        const string STATUS_CERTIFICATE_DATA = "certificate_data";
        const string STATUS_DOWNLOAD_ERROR = "download_error";
        const string STATUS_DEVICE_MEMORY = "card_memory";

        /// <summary>
        /// Accepted values of the request's "command" field; any other value gets an
        /// invalid_command reply.
        /// </summary>
        const string COMMAND_HELLO = "hello";
        const string COMMAND_GENERATE_KEY_PAIR = "generate_key_pair";
        const string COMMAND_STORE_CERTIFICATE = "store_certificate";

        /// <summary>
        /// Accepted "key_alg" values. They are matched after ToUpper, so "ec_p384" is taken as
        /// EC_P384.
        /// </summary>
        const string KEY_ALG_RSA2048 = "RSA2048";
        const string KEY_ALG_RSA3072 = "RSA3072";
        const string KEY_ALG_RSA4096 = "RSA4096";
        const string KEY_ALG_EC_P256 = "EC_P256";
        const string KEY_ALG_EC_P384 = "EC_P384";
        const string KEY_ALG_EC_P521 = "EC_P521";
        const string KEY_ALG = "key_alg";

        /// <summary>
        /// Field names read from a store_certificate request.
        /// </summary>
        const string CARD_ID = "smartcard_id";
        const string CARD_MODEL = "smartcard_model";

        /// <summary>
        /// CERTIFICATE is read from the downloaded JSON, while CERTIFICATE_URL is read from the
        /// request itself.
        /// </summary>
        const string CERTIFICATE = "certificate";
        const string CERTIFICATE_URL = "certificate_url";

        /// <summary>
        /// One instance serves one task. The request is available at once, and the endpoint stays
        /// null until ProcessRequest reads it.
        /// </summary>
        public NqcertmgrProtocolParam(string taskId, string taskContent, CancellationTokenSource cancelSource)
        {
            task = taskId;
            request = taskContent;
            connected = false;
            exceptionText = "";

            requestAvailable = true;
            lastCommandEndPoint = null;
            imp = NqcertmgrImplementation.GetInstance();

            // The proxy is built only when Config.UseProxy is set. The port replaces the one in
            // ProxyAddr only when it is nonzero, and credentials are attached only when ProxyUser
            // is not empty.
            WebProxy webProxy = null;
            if (Config.UseProxy)
            {
                try
                {
                    UriBuilder uribuilder = new UriBuilder(Config.ProxyAddr);
                    if (Config.ProxyPort != 0)
                    {
                        uribuilder.Port = Config.ProxyPort;
                    }
                    if (Config.ProxyUser != "")
                    {
                        uribuilder.UserName = Config.ProxyUser;
                        if (Config.ProxyPass != "")
                        {
                            uribuilder.Password = Config.ProxyPass;
                        }
                        var myCreds = new NetworkCredential(Config.ProxyUser, Config.ProxyPass);
                        // Bypass-on-local is true with no bypass list, and the user and password
                        // go in as NetworkCredential.
                        webProxy = new WebProxy(uribuilder.Uri, true, null, myCreds);
                    }
                    else
                    {
                        webProxy = new WebProxy(uribuilder.Uri);
                    }
                }
                catch
                {
                    // On a parse error webProxy stays null, so the client below is built without
                    // this proxy, using the default handler settings.
                    MainForm.mLog.Log(false, "proxy parse error", true);
                }
            }

            if (webProxy != null)
            {
                HttpClientHandler clientHandler = new HttpClientHandler();
                clientHandler.Proxy = webProxy;
                // true hands the handler's ownership to the client, so disposing httpClient in
                // Disconnect also disposes the handler.
                httpClient = new HttpClient(clientHandler, true);
            }
            else
            {
                httpClient = new HttpClient();
            }

            httpClient.Timeout = TimeSpan.FromMilliseconds(HTTP_TIMEOUT);
        }

        string ServerInterface.GetInterfaceProtocolName()
        {
            return PROTOCOL_KOALA;
        }

        /// <summary>
        /// Sends one blocking request and returns true only for status 200 with a non-null body.
        /// For other statuses, response still receives the body, so it can be logged; exceptionText
        /// gets an "[RC:n]" reason on every failure path.
        /// </summary>
        private bool restCommand(String url, string method, string body, ref string response)
        {
            exceptionText = "";
            try
            {
                using (var request = new HttpRequestMessage())
                {
                    request.RequestUri = new Uri(url);
                    // Maps the method string to HttpMethod. An unknown string fails with RC:1
                    // before any network traffic.
                    if (method == HTTP_METHOD_GET)
                    {
                        request.Method = HttpMethod.Get;
                    }
                    else if (method == HTTP_METHOD_POST)
                    {
                        request.Method = HttpMethod.Post;
                    }
                    else if (method == HTTP_METHOD_PUT)
                    {
                        request.Method = HttpMethod.Put;
                    }
                    else if (method == HTTP_METHOD_DELETE)
                    {
                        request.Method = HttpMethod.Delete;
                    }
                    else
                    {
                        exceptionText = "[RC:1] unknown method " + method;
                        return false;
                    }

                    // JSON is always requested. A body is attached only when one is given, so the
                    // certificate GET carries no content.
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(CONTENT_TYPE_JSON));
                    if (body != null)
                    {
                        request.Content = new StringContent(body, System.Text.Encoding.UTF8, CONTENT_TYPE_JSON);
                    }

                    //send request
                    using (HttpResponseMessage result = httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead).GetAwaiter().GetResult())
                    {
                        // Blocks until the whole body is read.
                        // HttpCompletionOption.ResponseContentRead has already buffered it.
                        response = result.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        // Only 200 counts as success. A 201 or 204 from the server is reported as
                        // RC:2 with the status name and the body.
                        if (result.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            exceptionText = @"[RC:2] http status: " + result.StatusCode.ToString();
                            if (response != null)
                            {
                                exceptionText += " response:" + response;
                            }
                            return false;
                        }

                        if (response == null)
                        {
                            exceptionText = @"[RC:2] empty response";
                            return false;
                        }
                    }
                }
            }
            catch (HttpException ex)
            {
                exceptionText = @"[RC:3] " + ex.ErrorCode.ToString() + @" - " + ex.Message;
                return false;
            }
            catch (System.Net.WebException ex)
            {
                exceptionText = @"[RC:4] " + ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                exceptionText = @"[RC:5] " + ex.Message;
                if (ex.InnerException != null)
                {
                    // Appends the inner message because HttpClient failures often carry the real
                    // cause, such as a DNS or TLS error, one level down.
                    exceptionText = exceptionText + ";" + ex.InnerException.Message;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens no network connection; it only marks the instance connected.
        /// </summary>
        bool ServerInterface.Connect()
        {
            connected = true;
            return true;
        }

        bool ServerInterface.Disconnect()
        {
            // Disposing here means any later restCommand on this instance throws
            // ObjectDisposedException, which restCommand reports as RC:5.
            if (httpClient != null)
            {
                httpClient.Dispose();
            }
            connected = false;
            return true;
        }

        /// <summary>
        /// Returns true with the request text on the first call only; later calls return false with
        /// null.
        /// </summary>
        bool ServerInterface.GetRequest(out string reqString)
        {
            reqString = null;
            if (requestAvailable)
            {
                reqString = request;
                requestAvailable = false;
                MainForm.mLog.Log(false, "received:" + reqString, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Three outcomes. A null endpoint returns true and posts nothing, an empty endpoint
        /// returns false, and anything else is POSTed as JSON. The result is true only if the POST
        /// returned 200 with a body.
        /// </summary>
        bool ServerInterface.SendResponse(string respString)
        {
            exceptionText = "";
            if (lastCommandEndPoint == null)
            {
                //there is no response to send. just skip it
                return true;
            }
            MainForm.mLog.Log(false, "sending:" + respString, true);

            if (lastCommandEndPoint == "")
            {
                MainForm.mLog.Log(false, "cant send response. no endpoint set", true);
                return false;
            }

            MainForm.mLog.Log(false, "posting... ", false);
            int postStartTime = Environment.TickCount;
            string response = null;
            if (restCommand(lastCommandEndPoint, HTTP_METHOD_POST, respString, ref response))
            {
                MainForm.mLog.Log(false, STATUS_OK, postStartTime, true);
                MainForm.mLog.Log(false, "response:" + response, true);
                bool closeCommand;
                // A missing or non-boolean "close" field leaves connected as it is. Either way a
                // successful post returns true.
                if (JSONlib.getJsonBoolValue(response, "close", out closeCommand))
                {
                    if (closeCommand)
                    {
                        connected = false;
                        return true;
                    }
                }
                return true;
            }
            else
            {
                // Logs the RC-tagged reason left in exceptionText by restCommand, along with the
                // elapsed time since postStartTime.
                MainForm.mLog.Log(false, "failed. reason: " + exceptionText, postStartTime, true);
                return false;
            }
        }

        bool ServerInterface.IsConnected()
        {
            return connected;
        }

        /// <summary>
        /// Maps implementation error codes to status strings. Any code not listed, for example a
        /// new one, becomes internal_error.
        /// </summary>
        static string PkcsError2Status(int sError)
        {
            switch (sError)
            {
                case NqcertmgrImplementation.ERROR_OK: return STATUS_OK;
                case NqcertmgrImplementation.ERROR_PKCS: return STATUS_PKCS_ERROR;
                case NqcertmgrImplementation.ERROR_CARD_NOT_FOUND: return STATUS_CARD_NOT_FOUND;
                case NqcertmgrImplementation.ERROR_PIN_LOCKED: return STATUS_PIN_LOCKED;
                case NqcertmgrImplementation.ERROR_CARD_NOT_INITIALIZED: return STATUS_CARD_NOT_INITIALIZED;
                case NqcertmgrImplementation.ERROR_INTERNAL: return STATUS_INTERNAL_ERROR;
                case NqcertmgrImplementation.ERROR_AUTH_FAILED: return STATUS_AUTH_FAILED;
                case NqcertmgrImplementation.ERROR_CERTIFICATE_EXIST: return STATUS_CERTIFICATE_EXIST;
                case NqcertmgrImplementation.ERROR_DEVICE: return STATUS_DEVICE_FAILED;
                case NqcertmgrImplementation.ERROR_KEY_NOT_FOUND: return STATUS_KEY_NOT_FOUND;
                case NqcertmgrImplementation.ERROR_USER_CANCELLED: return STATUS_USER_CANCELLED;
                case NqcertmgrImplementation.ERROR_KEY_NOT_SUPPORTED: return STATUS_KEY_NOT_SUPPORTED;
                case NqcertmgrImplementation.ERROR_CERTIFICATE_DATA: return STATUS_CERTIFICATE_DATA;
                case NqcertmgrImplementation.ERROR_DEVICE_MEMORY: return STATUS_DEVICE_MEMORY;
                default: return STATUS_INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// Returns false with errorText for a request that cannot be parsed or has a non-https
        /// endpoint; response is then null. store_certificate also returns false on parameter,
        /// download or data errors, but only after building a response with a status. Other
        /// outcomes return true with a response.
        /// </summary>
        bool ServerInterface.ProcessRequest(string request, byte[] key, ref int iv,
                                            out string response, out string errorText)
        {
            response = null;
            errorText = "";

            //parse request
            string jsonData = "";
            string requestCommand;
            try
            {
                // The first string of the request's JSON table is taken as the command object. An
                // empty table throws, and the handler below reports it.
                jsonData = JSONlib.getJsonStringTable(request)[0];

                if (!JSONlib.getJsonStringValue(jsonData, "command", out requestCommand))
                {
                    // The exception message is the missing field's name, so errorText reads, for
                    // example, "json syntax: command".
                    throw new Exception("command");
                }
                if (!JSONlib.getJsonStringValue(jsonData, "sendResultTo", out lastCommandEndPoint))
                {
                    throw new Exception("sendResultTo");
                }
            }
            catch (Exception ex)
            {
                errorText = "json syntax: " + ex.Message;
                return false;
            }

            try
            {
                // Only an absolute https URI passes. A malformed or relative value makes Uri
                // throw, and an http URL fails the scheme test; both end as "sendResultTo invalid:
                // ...".
                var uri = new Uri(lastCommandEndPoint);
                bool ok = false;
                if (uri.Scheme == "https")
                {
                    ok = true;
                }
                if (ok == false)
                {
                    throw new Exception("invalid scheme(" + uri.Scheme + ")");
                }
            }
            catch (Exception ex)
            {
                errorText = "sendResultTo invalid: " + ex.Message;
                return false;
            }

            //parameter validity check
            switch (requestCommand)
            {
                case COMMAND_HELLO:
                    // Reports the executing assembly version and the OS name; both values are
                    // concatenated into the JSON unescaped.
                    response = "{" +
                                    @"""taskId"":""" + task + @"""," +
                                    @"""status"":""" + STATUS_OK + @"""," +
                                    @"""result"":{" +
                                        @"""version"":""" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + @"""," +
                                        @"""system"":""" + ThreadClass.getOsName() + @"""" +
                                    @"}" +
                               "}";
                    break;

                case COMMAND_GENERATE_KEY_PAIR:
                    string keyAlg;
                    try
                    {
                        // The bool result is ignored, and a null keyAlg is treated as missing;
                        // only an exception counts as a syntax error.
                        JSONlib.getJsonStringValue(jsonData, KEY_ALG, out keyAlg);
                    }
                    catch
                    {
                        errorText = "json syntax";
                        return false;
                    }
                    response = @"{""taskId"":""" + task + @""",";
                    if (keyAlg == null)
                    {
                        response = response + @"""status"":""" + STATUS_PARAMETER_INVALID + @""",";
                        response = response + @"""comment"":""" + "parameter '" + KEY_ALG + "'" + " missing or has invalid value" + "\"}";
                        break;
                    }
                    // Example: "RSA3072" yields the RSA key type with length 3072, and "EC_P521"
                    // yields the EC key type with length 521.
                    int keyType = 0;
                    int keyLength = 0;
                    keyAlg = keyAlg.ToUpper();
                    switch (keyAlg)
                    {
                        case KEY_ALG_RSA2048: keyType = NqcertmgrImplementation.KEY_TYPE_RSA; keyLength = 2048; break;
                        case KEY_ALG_RSA3072: keyType = NqcertmgrImplementation.KEY_TYPE_RSA; keyLength = 3072; break;
                        case KEY_ALG_RSA4096: keyType = NqcertmgrImplementation.KEY_TYPE_RSA; keyLength = 4096; break;
                        case KEY_ALG_EC_P256: keyType = NqcertmgrImplementation.KEY_TYPE_EC; keyLength = 256; break;
                        case KEY_ALG_EC_P384: keyType = NqcertmgrImplementation.KEY_TYPE_EC; keyLength = 384; break;
                        case KEY_ALG_EC_P521: keyType = NqcertmgrImplementation.KEY_TYPE_EC; keyLength = 521; break;
                        // The default branch has already closed the JSON with invalid_parameter,
                        // and the check below then leaves the switch.
                        default:
                            response = response + @"""status"":""" + STATUS_PARAMETER_INVALID + @""",";
                            response = response + @"""comment"":""" + "parameter '" + KEY_ALG + "'" + " has invalid value" + "\"}";
                            break;
                    }
                    // keyType is still 0 only when no algorithm case matched.
                    if (keyType == 0) { break; }

                    int kind = 1;
                    int stat = imp.GenerateKeyPair(keyType, keyLength, kind, out string newCardModel, out string newCardId, out byte[] certSignRequest);

                    // Example: with stat == ERROR_OK the output is
                    // {"taskId":"…","status":"ok","result":{"smartcard_id":…,"smartcard_model":…,"csr":base64}}.
                    // Otherwise it is only taskId and the mapped status.
                    response = response + @"""status"":""" + PkcsError2Status(stat) + @"""";
                    if (stat == ERROR_OK)
                    {
                        response = response +
                                   @",""result"":{" +
                                        @"""smartcard_id"":""" + newCardId + @"""," +
                                        @"""smartcard_model"":""" + newCardModel + @"""," +
                                        @"""csr"":""" + Convert.ToBase64String(certSignRequest) + @"""" +
                                   @"}";
                    }

                    response = response + "}";

                    break;

                case COMMAND_STORE_CERTIFICATE:
                    string cardId, cardModel, certificateURL;
                    try
                    {
                        // Each return value is ignored, and a null out value is treated as a
                        // missing field.
                        JSONlib.getJsonStringValue(jsonData, CARD_ID, out cardId);
                        JSONlib.getJsonStringValue(jsonData, CARD_MODEL, out cardModel);
                        JSONlib.getJsonStringValue(jsonData, CERTIFICATE_URL, out certificateURL);
                    }
                    catch
                    {
                        errorText = "json syntax";
                        return false;
                    }
                    response = @"{""taskId"":""" + task + @""",";

                    // Only the first missing field is reported, checked in the order id, model,
                    // URL; the rest of the checks are skipped once errorText is set.
                    if (cardId == null)
                    {
                        errorText = "parameter '" + CARD_ID + "'" + " missing or has invalid value";
                    }
                    else
                    if (cardModel == null)
                    {
                        errorText = "parameter '" + CARD_MODEL + "'" + " missing or has invalid value";
                    }
                    else
                    if (certificateURL == null)
                    {
                        errorText = "parameter '" + CERTIFICATE_URL + "'" + " missing or has invalid value";
                    }
                    byte[] nonRepudiationCertificate = null;

                    int cardModelId = 0;
                    if (errorText == "")
                    {
                        // A card id longer than 32 characters gets the same "missing or has
                        // invalid value" message as an absent one.
                        if (cardId.Length > 32)
                        {
                            errorText = "parameter '" + CARD_ID + "'" + " missing or has invalid value";
                        }
                    }

                    if (errorText == "")
                    {
                        // A model that the lookup maps to 0 is rejected.
                        cardModelId = NqcertmgrImplementation.GetCardTypeByModel(cardModel);
                        if (cardModelId == 0)
                        {
                            errorText = "parameter '" + CARD_MODEL + "'" + " missing or has invalid value";
                        }
                    }

                    if (errorText == "")
                    {
                        try
                        {
                            // Same https-only rule as sendResultTo, applied before any download is
                            // tried.
                            var uri = new Uri(certificateURL);
                            bool ok = false;
                            if (uri.Scheme == "https")
                            {
                                ok = true;
                            }
                            if (ok == false)
                            {
                                throw new Exception("invalid scheme(" + uri.Scheme + ")");
                            }
                        }
                        catch (Exception ex)
                        {
                            errorText = "parameter '" + CERTIFICATE_URL + "'" + " invalid: " + ex.Message;
                        }
                    }

                    // The parameter error goes into both errorText and the response comment, and
                    // the method returns false with that response.
                    if (errorText != "")
                    {
                        response = response + @"""status"":""" + STATUS_PARAMETER_INVALID + @""",";
                        response = response + @"""comment"":""" + errorText + "\"}";
                        return false;
                    }


                    //download certificate
                    string certificateString = null;
                    string certificateJson = "";
                    int downloadStartTime = Environment.TickCount;
                    MainForm.mLog.Log(false, "downloading certificate... ", false);
                    // The certificate is fetched by GET. On failure the response says
                    // download_error, and the RC-tagged reason is only logged.
                    if (!restCommand(certificateURL, HTTP_METHOD_GET, null, ref certificateJson))
                    {
                        MainForm.mLog.Log(false, "failed. reason: " + exceptionText, downloadStartTime, true);
                        response = response + @"""status"":""" + STATUS_DOWNLOAD_ERROR + @"""}";
                        return false;
                    }

                    MainForm.mLog.Log(false, STATUS_OK, downloadStartTime, true);
                    MainForm.mLog.Log(false, certificateJson, true);
                    try
                    {
                        // The downloaded body must be JSON carrying a base64 "certificate" string.
                        JSONlib.getJsonStringValue(certificateJson, CERTIFICATE, out certificateString);
                    }
                    catch //json error
                    {
                        errorText = "json syntax";
                        response = response + @"""status"":""" + STATUS_CERTIFICATE_DATA + @"""}";
                        return false;
                    }
                    if (certificateString == null)
                    {
                        errorText = "parameter '" + CERTIFICATE + "'" + " missing or has invalid value";
                    }
                    if (errorText == "")
                    {
                        try
                        {
                            // A limit of 11000 base64 characters caps the decoded certificate at
                            // 11000 / 4 * 3 = 8250 bytes. A longer value, or invalid base64, gives
                            // the same "has invalid value" message.
                            if (certificateString.Length > 11000)
                            {
                                throw new Exception();
                            }
                            nonRepudiationCertificate = Convert.FromBase64String(certificateString);
                        }
                        catch //base64 error
                        {
                            errorText = "parameter '" + CERTIFICATE + "'" + " has invalid value";
                        }
                    }
                    if (errorText != "")
                    {
                        response = response + @"""status"":""" + STATUS_CERTIFICATE_DATA + @""",";
                        response = response + @"""comment"":""" + errorText + "\"}";
                        return false;
                    }

                    // Writes the decoded certificate to the card picked by the resolved model id
                    // and the card id. The resulting code is mapped to a status like any other
                    // implementation error.
                    int resultCode = imp.StoreCertificate(cardModelId, cardId, nonRepudiationCertificate);

                    response = response + @"""status"":""" + PkcsError2Status(resultCode) + @"""}";
                    break;

                default:
                    // This reply carries no taskId. errorText is set, yet the method still returns
                    // true with the response.
                    errorText = STATUS_COMMAND_INVALID;
                    response = @"{""status"":""" + STATUS_COMMAND_INVALID + @"""}";
                    break;

            }

            return true;
        }
    }
}
