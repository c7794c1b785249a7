/*
 * Sends JSON POST requests to a platform API and a store endpoint, and hands each typed reply back
 * through a callback dispatcher. The public calls build a payload; Post then works out the full
 * URL. It either passes the serialized body to a registered redirect handler or creates an
 * HttpWebRequest, which InternalPost runs on the thread pool against a time-out. InternalPost,
 * HandleException and PrepareResponse turn replies, time-outs and network failures into a response
 * object with a status code. They also raise PostError for codes that APIConstants.IsSYBEVANError
 * flags. Connect and OnStaticDataReceived keep static game data in step with a hash saved in the
 * game cache, reusing the copy the constructor loaded from storage when the server reports it
 * unchanged.
 */
namespace Source.Core.WebServices
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Source.Core.Caches;
    using Source.Core.Settings;
    using Source.Core.WebServices.Payloads;
    using Source.Core.WebServices.Payloads.Authentication;
    using Source.Core.WebServices.Payloads.Server;
    using Source.Core.WebServices.Responses;
    using Source.Core.WebServices.Responses.Server;
    using Source.Core.WebServices.Responses.Static;
    using Source.Core.StorageServices;
    using StorageReturnCode = Source.Core.StorageServices.StatusCode;
    using Source.Core.WebServices.Data;
    using Newtonsoft.Json;
    using SYBEVAN.Dispatching;
    using SYBEVAN.Logging;

    /// <summary>
    /// State shared by every post: the base URLs, serializer settings, redirect switch and cached
    /// static data. The in-flight state of each single post lives in InternalPost locals instead.
    /// </summary>
    public class APIService : IAPIService, IDisposable
    {
        /// <summary>
        /// Sent as the Content-Type of every direct POST; redirected posts pass only the body text.
        /// </summary>
        public const string ContentType = "application/json";

        /// <summary>
        /// Inserted between the API base URL and the endpoint by the public Post only; StorePost
        /// does not use it.
        /// </summary>
        private const string APIVersion     = "api/v1";
        public const  string HttpGet        = "GET";
        public const  string HttpPost       = "POST";

        /// <summary>
        /// Time-out in milliseconds (10 seconds) used by every call in this class; InternalPost
        /// waits this long before it may answer a post itself.
        /// </summary>
        internal const int DefaultTimeout = 10000;

        protected ISBMLog _logHandler;
        private IStorageService _storageService;
        private GameCache _gameCache;
        protected APISettings _settings;
        /// <summary>
        /// Ends with '/' after construction, so appending APIVersion starts a new path segment
        /// instead of running onto the last one.
        /// </summary>
        protected string _url;
        /// <summary>
        /// May be null; the constructor adds a trailing '/' only when a value is present.
        /// </summary>
        protected string _storeUrl;
        /// <summary>
        /// Null-value handling comes from settings and is used for every serialize and deserialize
        /// here, including the stored static data, so payloads and files follow one rule.
        /// </summary>
        protected JsonSerializerSettings _jsonSerializeSettings;
        private IDataService _dataService;
        /// <summary>
        /// Single-shot: set by Connect, called once by OnStaticDataReceived and then cleared.
        /// </summary>
        private ResponseHandler<Response> _connectHandler;
        private CallbackDispatcher _callbackDispatcher;
        /// <summary>
        /// Static data last read from or written to storage, used when the server reports that the
        /// sent hash is still current.
        /// </summary>
        private StaticData _cachedStaticData;
        /// <summary>
        /// Set together with _redirectHandler by RedirectPost; once true, no HttpWebRequest is made
        /// for any later post.
        /// </summary>
        private bool _redirect;
        private RedirectHandler _redirectHandler;
        /// <summary>
        /// Held in one readonly field so the same delegate instance is given both to
        /// ServicePointManager and to each request.
        /// </summary>
        private readonly RemoteCertificateValidationCallback _sslValidationCallback;

        /// <summary>
        /// Raised on the dispatcher after onPostComplete when a post ends with a status code
        /// APIConstants.IsSYBEVANError flags, carrying the endpoint and the parsed error, which may
        /// be null.
        /// </summary>
        public event PostErrorHandler PostError;

        public APIService(ISBMLog logHandler, IStorageService storageService, GameCache gameCache, IDataService dataService, APISettings settings,
                          CallbackDispatcher callbackDispatcher)
        {
            this._logHandler        = logHandler;
            this._storageService    = storageService;
            this._dataService       = dataService;
            this._settings          = settings;
            this._gameCache         = gameCache;
            this._callbackDispatcher = callbackDispatcher;

            // URL and serializer setup depends entirely on settings; when they are missing only an
            // error is logged.
            if (this._settings != null)
            {
                this._jsonSerializeSettings = new JsonSerializerSettings
                {
                    NullValueHandling = this._settings.JsonNullValueHandling
                };
                // get the URL
                this._url      = this._settings.APIURL;
                this._storeUrl = this._settings.StoreURL;
                // Ensure that URL always ends with / char.
                if (this._url[this._url.Length - 1] != '/')
                {
                    this._url += "/";
                }

                if (this._storeUrl != null && this._storeUrl[this._storeUrl.Length - 1] != '/')
                {
                    this._storeUrl += "/";
                }

                this._logHandler.Log("API URL: {0}", this._url);
                this._logHandler.Log("STORE URL: {0}", this._storeUrl);
            }
            else
            {
                this._logHandler.LogError("Unable to get settings!");
            }

            if (this._dataService == null)
            {
                this._logHandler.LogError("Data service not injected!");
            }

            if (this._callbackDispatcher == null)
            {
                this._logHandler.LogError("Unable to find callback dispatcher");
            }

            if (this._storageService == null)
            {
                this._logHandler.LogError("Storage Service is null");
            }

            // The static data file holds the raw text of an earlier StaticDataResponse, as written
            // by OnStaticDataReceived, so it is parsed back as a whole response and only its
            // StaticData is kept.
            var response = this._storageService.Read(out string staticDataText, LocationDirectory.AppData, this._settings.StaticDataFileName);

            if (response.Code == StorageReturnCode.Success && staticDataText != null)
            {
                // read static data from storage
                try
                {
                    this._cachedStaticData = JsonConvert
                        .DeserializeObject<StaticDataResponse>(staticDataText, this._jsonSerializeSettings).StaticData;
                }
                catch (Exception e)
                {
                    this._logHandler.LogWarning($"Cached StaticDataResponse json string could not be deserialized. Exception: {e.Message}");
                    this._cachedStaticData = null;
                }
            }
            else
            {
                this._logHandler.Log("No static data found in storage");
                this._cachedStaticData = null;
            }

            // The game cache, which supplies the hash Connect sends, is read from storage only
            // when static data was loaded too, keeping the saved hash paired with saved data; the
            // read replaces the injected GameCache instance.
            if (this._cachedStaticData != null)
            {
                response = this._storageService.Read(out this._gameCache, LocationDirectory.AppData, this._settings.GameCacheFileName);
            }
            
            _sslValidationCallback = OnSSLValidation;
        }

        /// <summary>
        /// Drops references to collaborators and the connect handler; the redirect handler, cached
        /// static data and SSL callback are left in place.
        /// </summary>
        public virtual void Dispose()
        {
            this._logHandler        = null;
            this._storageService    = null;
            this._gameCache         = null;
            this._settings          = null;
            this._url               = null;
            this._storeUrl          = null;
            this._dataService       = null;
            this._connectHandler    = null;
            this._callbackDispatcher = null;
        }

        /// <summary>
        /// The full URL is _url + "api/v1" + endPoint with no separator added, so the endpoint text
        /// supplies its own leading '/'; "/x" gives ".../api/v1/x".
        /// </summary>
        public void Post<TPayload, TResponse>(string endPoint, TPayload payload, ResponseHandler<TResponse> onPostComplete, int timeoutMS = DefaultTimeout)
            where TPayload : Payload
            where TResponse : Response
        {
            var url = this._url + APIVersion + endPoint;
            Post(endPoint,payload,onPostComplete,url,timeoutMS);
        }

        /// <summary>
        /// No version segment is added; since _storeUrl already ends with '/', the endpoint is
        /// appended as it stands.
        /// </summary>
        public void StorePost<TPayload, TResponse>(string endPoint, TPayload payload, ResponseHandler<TResponse> onPostComplete, int timeoutMS = DefaultTimeout)
            where TPayload : Payload
            where TResponse : Response
        {
            var url = this._storeUrl + endPoint;
            Post(endPoint,payload,onPostComplete,url,timeoutMS);
        }
        
        /// <summary>
        /// Shared path of both public posts; the request goes to fullURL, while endPoint is only
        /// checked here and passed on for PostError.
        /// </summary>
        private void Post<TPayload, TResponse>(string endPoint, TPayload payload, ResponseHandler<TResponse> onPostComplete, string fullURL, int timeoutMS = DefaultTimeout)
            where TPayload : Payload
            where TResponse : Response
        {
            // A null or empty endpoint is only logged: onPostComplete is never called for it.
            if (!string.IsNullOrEmpty(endPoint))
            {
                // Used only on the redirect path: it parses the text the redirect handler returns
                // into TResponse, prepares it with the given status code and calls onPostComplete
                // directly, on whatever thread the redirect handler uses.
                var responseHandler = new GeneralResponseHandler((responseText, statusCode) =>
                {
                    this._logHandler.Log("API Response:\nPayload: {0}", responseText);
                    var response = JsonConvert.DeserializeObject<TResponse>(responseText, this._jsonSerializeSettings);
                    response = PrepareResponse(response, statusCode);
                    response.ResponseText = responseText;
                    onPostComplete(response);
                });

                try
                {
                    var postData = JsonConvert.SerializeObject(payload, this._jsonSerializeSettings);
                    this._logHandler.Log("API POST: {0}\nPayload: {1}", fullURL, postData);

                    // Redirect mode hands over the full URL, the JSON body, the parser above and
                    // the time-out, and does nothing more; with a null handler nothing is sent and
                    // no callback runs.
                    if (this._redirect)
                    {
                        this._redirectHandler?.Invoke(fullURL, postData, responseHandler, timeoutMS);
                    }
                    else
                    {
#pragma warning disable 0618
                        // ServicePointManager settings are process-wide, so each direct post
                        // resets TLS 1.1/1.2, the certificate check and Expect: 100-continue for
                        // every request in the process.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
#pragma warning restore 0618

                        ServicePointManager.ServerCertificateValidationCallback = this._sslValidationCallback;
                        ServicePointManager.Expect100Continue = true;
                        
                        // The content length comes from the UTF-8 byte count, not the string
                        // length, so multi-byte characters are counted correctly.
                        var bytes = Encoding.UTF8.GetBytes(postData);
                        var webRequest = (HttpWebRequest) WebRequest.Create(fullURL);
                        webRequest.ServerCertificateValidationCallback = this._sslValidationCallback;
                        webRequest.Method = HttpPost;
                        webRequest.ContentType = ContentType;
                        webRequest.ContentLength = bytes.Length;

                        // The request runs on the thread pool so the caller returns at once; every
                        // later outcome arrives through onPostComplete.
                        Task.Run(() => this.InternalPost(endPoint, bytes, webRequest, onPostComplete, timeoutMS));
                    }
                }
                catch (Exception e)
                {
                    this._logHandler.LogException(e);
                    this._callbackDispatcher?.Dispatch(delegate { onPostComplete?.Invoke(this.PrepareResponse(default(TResponse), APIConstants.InternalError)); });
                }
            }
            else
            {
                this._logHandler.LogError("Invalid endpoint string found. endpoint: {0}", endPoint);
            }
        }

        /// <summary>
        /// Gives callers a non-null response. A null input becomes a new TResponse initialized with
        /// false and the status code, plus an ErrorResponse with PlatformCode 0; any other input is
        /// initialized with true. TResponse therefore needs a public parameterless constructor for
        /// Activator.
        /// </summary>
        public TResponse PrepareResponse<TResponse>(TResponse response, int statusCode)
            where TResponse : Response
        {
            if (response == null)
            {
                response = Activator.CreateInstance<TResponse>();
                response.Initialize(false, statusCode);
                response.Error = new ErrorResponse {PlatformCode = 0, Message = "Response object was null", Debug = null};
            }
            else
            {
                response.Initialize(true, statusCode);
            }

            return response;
        }

        /// <summary>
        /// Writes the body, reads the reply and reports one outcome per post, racing a time-out
        /// worker through the finished flag.
        /// </summary>
        private async void InternalPost<TResponse>(string endPoint, byte[] postData, HttpWebRequest webRequest, ResponseHandler<TResponse> onPostComplete, int timeOutMS = DefaultTimeout)
            where TResponse : Response
        {
            // 0 while the post is unanswered; whichever side first swaps in 1 owns the answer, and
            // the other side then stays silent.
            var finished = 0;
            var response = default(TResponse);
            var statusCode = APIConstants.InternalError;
            var responseText = string.Empty;

            // The worker holds a pool thread for the whole time-out even when the reply came
            // earlier. With 10000 ms, a reply at 3 s claims the flag first, so at 10 s the worker
            // finds 1 and does nothing. If no reply has come by 10 s, the worker wins, aborts the
            // request and reports InternalError.
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                Thread.Sleep(timeOutMS);

                if (Interlocked.Exchange(ref finished, 1) == 0)
                {
                    this._logHandler.LogError("Web timeout!");
                    webRequest.Abort();
                    this._callbackDispatcher?.Dispatch(delegate
                    {
                        onPostComplete?.Invoke(this.PrepareResponse(default(TResponse), APIConstants.InternalError));
                    });
                }
            });

            try
            {
                // An Abort from the time-out worker makes these awaits throw, which leads to the
                // catch block below.
                using (var stream = await webRequest.GetRequestStreamAsync())
                {
                    stream.Write(postData, 0, postData.Length);
                    stream.Close();
                }

                using (var httpWebResponse = (HttpWebResponse) await webRequest.GetResponseAsync())
                {
                    // Only success codes get here; HttpWebRequest throws a WebException for error
                    // statuses, which HandleException reads instead.
                    statusCode = (int) httpWebResponse.StatusCode;

                    using (var stream = httpWebResponse.GetResponseStream())
                    {
                        using (var streamReader = new StreamReader(stream))
                        {
                            responseText = streamReader.ReadToEnd();
                        }
                    }
                }

                // Text that does not parse, or parses to null, throws here or on the next line and
                // sends this post through the catch path before the flag is claimed.
                response = JsonConvert.DeserializeObject<TResponse>(responseText, this._jsonSerializeSettings);
                response.ResponseText = responseText;

                // The flag is claimed only after reading and parsing, so the time-out can still
                // win while the body is in transit.
                if (Interlocked.Exchange(ref finished, 1) == 1)
                {
                    // The time-out has already answered this post.
                    return;
                }

                if (this._callbackDispatcher != null)
                {
                    this._callbackDispatcher.Dispatch(delegate
                    {
                        onPostComplete.Invoke(this.PrepareResponse(response, statusCode));
                    });

                    // A status from the success path can still be flagged by IsSYBEVANError;
                    // PostError is then dispatched after the completion callback.
                    if (APIConstants.IsSYBEVANError(statusCode))
                    {
                        this._callbackDispatcher.Dispatch(delegate
                        {
                            this.PostError?.Invoke(endPoint, response?.Error);
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // Also reached when the worker's Abort makes the awaits throw; the worker has then
                // already answered.
                if (Interlocked.Exchange(ref finished, 1) == 1)
                {
                    // The time-out has already answered this post, and aborted it.
                    return;
                }

                // HandleException may fill response, statusCode and responseText from the error
                // body. Otherwise response stays null and PrepareResponse builds an empty one, and
                // network failures keep InternalError as the code.
                this.HandleException(ref response, ref statusCode, ref responseText, e);

                this._callbackDispatcher?.Dispatch(delegate
                {
                    onPostComplete?.Invoke(this.PrepareResponse(response, statusCode));
                });

                if (APIConstants.IsSYBEVANError(statusCode))
                {
                    this._callbackDispatcher?.Dispatch(delegate { this.PostError?.Invoke(endPoint, response?.Error); });
                }
            }
        }

        /// <summary>
        /// Recovers whatever status code and parsed error body a failed post offers and logs the
        /// rest. Anything thrown while reading a WebException's reply is caught and logged, so the
        /// caller still gets an answer.
        /// </summary>
        private void HandleException<TResponse>(ref TResponse response, ref int statusCode, ref string responseText, Exception e)
            where TResponse : Response
        {
            if (e is WebException webException)
            {
                try
                {
                    if (webException.Response != null)
                    {
                        var httpResponse = webException.Response as HttpWebResponse;

                        // The HTTP status of the error reply replaces InternalError even when the
                        // body is not read.
                        statusCode = (int) httpResponse.StatusCode;

                        // The body is read and parsed only for status codes IsSYBEVANError flags;
                        // other error replies leave response null.
                        if (APIConstants.IsSYBEVANError(statusCode))
                        {
                            using (var stream = webException.Response.GetResponseStream())
                            {
                                using (var streamReader = new StreamReader(stream))
                                {
                                    responseText = streamReader.ReadToEnd();

                                    try
                                    {
                                        response = JsonConvert
                                            .DeserializeObject<TResponse>(responseText, this._jsonSerializeSettings);

                                        // A parsed error with a non-zero PlatformCode is logged as
                                        // a platform error; a zero code or a missing error is
                                        // logged as a web exception with the raw body.
                                        if (response?.Error != null && response.Error.PlatformCode != 0)
                                        {
                                            // SYBEVAN error!
                                            this._logHandler.Log("Platform returned a custom error({0}): {1}", response.Error.PlatformCode,
                                                          response.Error.Message);
                                        }
                                        else
                                        {
                                            this._logHandler.LogError("Web Exception: {0}", responseText);
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        // A body that fails to parse leaves response unchanged and
                                        // logs the offending text.
                                        this._logHandler.LogException(err);
                                        this._logHandler.LogError("{0} that caused this exception:\n{1}", nameof(responseText), responseText);
                                    }
                                }
                            }
                        }
                        else
                        {
                            this._logHandler.LogException(webException);
                        }
                    }
                    else
                    {
                        this._logHandler.LogException(e);
                    }
                }
                catch (Exception e2)
                {
                    this._logHandler.LogException(e2);
                }
            }
            else if (e is SocketException)
            {
                this._logHandler.LogError("Unable to POST as we are most likely not on the internet");
            }
            else
            {
                this._logHandler.LogException(e);
            }
        }

        /// <summary>
        /// Rejects a server certificate when the name does not match or none was sent. For other
        /// chain errors it rebuilds the chain with online revocation checks and accepts only if
        /// that build succeeds.
        /// </summary>
        private static bool OnSSLValidation(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                            System.Security.Cryptography.X509Certificates.X509Chain chain,
                                            SslPolicyErrors sslPolicyErrors)
        {
            var valid = true;

            // These two errors are rejected at once, without looking at the chain.
            if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
            {
                return false;
            }

            // If there are errors in the certificate chain,
            // look at each error to determine the cause.
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                // Entries reporting only RevocationStatusUnknown are skipped. A chain whose sole
                // status is RevocationStatusUnknown leaves valid true; an untrusted-root entry
                // triggers a rebuild, and a failed Build returns false.
                for (var index = 0; index < chain.ChainStatus.Length; index++)
                {
                    if (chain.ChainStatus[index].Status !=
                        System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        chain.ChainPolicy.RevocationFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.Online;
                        // Revocation data may be fetched online for up to one minute, and every
                        // certificate in the chain is checked.
                        chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                        chain.ChainPolicy.VerificationFlags = System.Security.Cryptography.X509Certificates.X509VerificationFlags.NoFlag;
                        
                        // The first failed rebuild decides; after a successful one the loop moves
                        // on and rebuilds again for each further entry.
                        if (!chain.Build((System.Security.Cryptography.X509Certificates.X509Certificate2) certificate))
                        {
                            valid = false;
                            break;
                        }
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Aborts the HttpWebRequest passed as state, and only when the wait ended by time-out.
        /// </summary>
        private static void TimeoutCallback(object state, bool timedOut)
        {
            if (timedOut)
            {
                if (state is HttpWebRequest request)
                {
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// Switches every later post to the given handler; nothing in this class switches it back.
        /// </summary>
        public void RedirectPost(RedirectHandler redirectHandler)
        {
            this._redirect = true;
            this._redirectHandler = redirectHandler;
        }

        /// <summary>
        /// Sends the saved static-data hash; the reply goes to OnStaticDataReceived, which calls
        /// onConnected once. A second Connect before the reply replaces the stored handler, so only
        /// the latest is called.
        /// </summary>
        public void Connect(ResponseHandler<Response> onConnected)
        {
            this._connectHandler = onConnected;

            var payload = new StaticDataPayload
            {
                Data = new StaticDataHash
                {
                    Hash = this._gameCache.StaticAPIHash
                }
            };

            this.Post<StaticDataPayload, StaticDataResponse>(SharedEndpoints.StaticDataEndPoints.StaticData, payload,
                this.OnStaticDataReceived, DefaultTimeout);
        }

        /// <summary>
        /// A non-empty CDNURL in settings wins over the data service value; with neither, the
        /// result is an empty string.
        /// </summary>
        public string GetCDNLocation()
        {
            var cdnLocation = string.Empty;

            if (this._dataService != null && this._dataService.CDNData != null)
            {
                cdnLocation = this._dataService.CDNData.CDNURL;
            }

            if (this._settings != null && !string.IsNullOrEmpty(this._settings.CDNURL))
            {
                // Override the cdn url if a value exists in settings
                cdnLocation = this._settings.CDNURL;
            }


            return cdnLocation;
        }
        
        public void AuthenticateServer(int gameVersion, ResponseHandler<AuthenticateServerResponse> onServerAuthenticated)
        {
            var data = new ServerAuthPayload
            {
                Data = new ServerAuthData
                {
                    GameVersion = gameVersion
                }
            };
            
            this.Post(ServerEndpoints.Authenticate, data, onServerAuthenticated, DefaultTimeout);
        }
        
        public void AuthenticateUsers(List<ServerAuthenticateUserData> users, ResponseHandler<ServerAuthenticateUserResponse> onUsersAuthenticated)
        {
            var data = new ServerAuthenticateUserPayload
            {
                Data = users
            };
            
            this.Post(ServerEndpoints.AuthenticateUser, data, onUsersAuthenticated, DefaultTimeout);
        }
        
        public void DisconnectUsers(List<int> users, ResponseHandler<ServerDisconnectUserResponse> onUsersDisconnected)
        {
            var data = new ServerDisconnectUserPayload
            {
                Data = users
            };
            
            this.Post(ServerEndpoints.DisconnectUser, data, onUsersDisconnected, DefaultTimeout);
        }
        
        public void CreateRooms(List<ServerCreateRoomInfo> rooms, ResponseHandler<ServerCreateRoomsResponse> onRoomsCreated)
        {
            var data = new ServerCreateRoomsPayload
            {
                Data = new ServerCreateRoomsPayloadData
                {
                    RoomList = rooms
                }
            };
            
            this.Post(ServerEndpoints.CreateRooms, data, onRoomsCreated, DefaultTimeout);
        }

        public void DestroyRooms(List<ServerDestroyRoomInfo> rooms, ResponseHandler<ServerDestroyRoomsResponse> onRoomsDestroyed)
        {
            var data = new ServerDestroyRoomsPayload
            {
                Data = new ServerDestroyRoomsPayloadData
                {
                    RoomList = rooms
                }
            };
            
            this.Post(ServerEndpoints.DestroyRooms, data, onRoomsDestroyed, DefaultTimeout);
        }
        
        /// <summary>
        /// Every field is sent as its decimal string, unlike SubmitScores, which sends numbers.
        /// </summary>
        public void UpdateRoom(int roomID, int gameModeID, int mapID, int currentPlayers, int currentBots, int currentSpectators, int roomState, ResponseHandler<ServerUpdateRoomResponse> onRoomUpdated)
        {
            var data = new ServerUpdateRoomPayload
            {
                Data = new ServerUpdateRoomsPayloadData
                {
                    RoomID              = roomID.ToString(),
                    GameModeID          = gameModeID.ToString(),
                    MapID               = mapID.ToString(),
                    CurrentPlayers      = currentPlayers.ToString(),
                    CurrentBots         = currentBots.ToString(),
                    CurrentSpectators   = currentSpectators.ToString(),
                    RoomState           = roomState.ToString()
                }
            };
            
            this.Post(ServerEndpoints.UpdateRoom, data, onRoomUpdated, DefaultTimeout);
        }
        
        /// <summary>
        /// The lists are sent as given, so null lists are written or left out according to the
        /// settings' null-value handling.
        /// </summary>
        public void SubmitScores(List<ServerSubmitUserScoreInfo> scores, List<ServerSubmitUserStatsInfo> stats, List<int> quits, int roomID, int gameModeID, bool custom, int gameVersion, ResponseHandler<ServerSubmitScoresResponse> onScoresSubmitted)
        {
            var data = new ServerSubmitScoresPayload
            {
                Data = new ServerSubmitScoresPayloadData
                {
                    RoomID      = roomID,
                    GameModeID  = gameModeID,
                    IsCustom    = custom,
                    GameVersion = gameVersion,
                    Scores      = scores,
                    Stats       = stats,
                    Quits       = quits
                }
            };
            
            this.Post(ServerEndpoints.SubmitScores, data, onScoresSubmitted, DefaultTimeout);
        }

        /// <summary>
        /// Applies the static data reply. New data replaces the saved hash and file, while a
        /// "cached" reply reuses the copy loaded at construction or last written. Either way, the
        /// data service is then configured.
        /// </summary>
        private void OnStaticDataReceived(StaticDataResponse response)
        {
            if (response.Success)
            {
                var staticData = response.StaticData;
                
                if (staticData != null)
                {         
                    // Not cached means the sent hash was out of date: the new hash and the full
                    // reply text are saved so the constructor can reload both on the next start.
                    if (!staticData.Cached)
                    {
                        // write hash to storage
                        this._gameCache.StaticAPIHash = staticData.Hash;
                        var saveResponse = this._storageService.Write(this._gameCache, LocationDirectory.AppData, this._settings.GameCacheFileName);

                        if (saveResponse.Code != StorageReturnCode.Success)
                        {
                            this._logHandler.LogError("Unable to write game cache. Response: {0}", saveResponse);
                        }
                        
                        // write new data to storage if it's different than cache
                        saveResponse = this._storageService.Write(response.ResponseText, LocationDirectory.AppData, this._settings.StaticDataFileName);

                        // The in-memory copy is updated only when the file write succeeds, so
                        // memory and disk agree for the next "cached" reply.
                        if (saveResponse.Code != StorageReturnCode.Success)
                        {
                            this._logHandler.LogError("Unable to write static data. Response: {0}", saveResponse);
                        }
                        else
                        {
                            this._logHandler.Log("New Static data found. Writing data to storage.");
                            this._cachedStaticData = staticData;
                        }
                    }
                    else
                    {
                        this._logHandler.Log("Static data was cached. Reading data from storage." );
                        // Falls back to _cachedStaticData, which is null if nothing was loaded or
                        // written; that value is passed to Configure as it is.
                        staticData = this._cachedStaticData;
                    }

                    if (this._dataService != null)
                    {
                        // configure the static data from the response
                        this._dataService.Configure(staticData);
                    }
                }
                else
                {
                    this._logHandler.LogError("Static data is null! Success: {0} Code: {1}", response.APISuccess, response.StatusCode);
                }
            }
            else
            {
                this._logHandler.LogError("Response was not successful! Success: {0} Code: {1}",response.APISuccess, response.StatusCode);
            }

            // Runs whether or not the reply succeeded, so the Connect caller learns of failures
            // through the response itself; clearing it stops a later static data reply from
            // calling it again.
            if (this._connectHandler != null)
            {
                this._connectHandler(response);
                this._connectHandler = null;
            }
        }
    }
}
