// Stand-ins for the outside services the scripts call: the ad SDK, analytics, purchasing, Unity Services
// (core, sign-in, remote config), web requests, the Android bridge and Unity.Mathematics.
// None of them reaches a real service except UnityWebRequest, which sends a real form POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using StandIn;
using UnityEngine;
using UnityEngine.Events;

// Stand-in for the IronSource ad SDK (global namespace): no ad is ever ready, nothing is rewarded, no event is raised.
public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    public void validateIntegration() { }
    public void loadInterstitial() { }
    public bool isInterstitialReady() => false;
    public bool isInterstitialPlacementCapped(string placementName) => false;
    public void showInterstitial(string placementName) { }
    public bool isRewardedVideoAvailable() => false;
    public bool isRewardedVideoPlacementCapped(string placementName) => false;
    public void showRewardedVideo(string placementName) { }
}

public static class IronSourceEvents
{
    public static event Action onSdkInitializationCompletedEvent;
    public static event Action onInterstitialAdReadyEvent;
    public static event Action onInterstitialAdOpenedEvent;
}

public static class IronSourceRewardedVideoEvents
{
    public static event Action<IronSourcePlacement, IronSourceAdInfo> onAdRewardedEvent;
}

public class IronSourcePlacement { }
public class IronSourceAdInfo { }

// Stand-in for Unity Analytics: an event is only printed.
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            Host.Print("Analytics: " + customEventName);
            return AnalyticsResult.Ok;
        }
    }
}

// Stand-in for Unity IAP: nothing is ever bought. The events are raised only by a test's own call to
// SimulatePurchase / SimulateFailure.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public Product(string productId) { definition = new ProductDefinition(productId); }
    }

    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        /// <summary>Test only: raises onPurchaseComplete for <see cref="productId"/> as a store would. No code of the program calls it.</summary>
        public void SimulatePurchase() => onPurchaseComplete.Invoke(new Product(productId));

        /// <summary>Test only: raises onPurchaseFailed for <see cref="productId"/> as a store would. No code of the program calls it.</summary>
        public void SimulateFailure(PurchaseFailureReason reason) => onPurchaseFailed.Invoke(new Product(productId), reason);
    }
}

// Stand-in for Unity Services core: initialising always succeeds at once.
namespace Unity.Services.Core
{
    public static class UnityServices
    {
        public static Task InitializeAsync() => Task.CompletedTask;
    }
}

// Stand-in for Unity Authentication: no one is signed in and sign-in refuses.
namespace Unity.Services.Authentication
{
    public class AuthenticationException : Exception
    {
        public AuthenticationException(string message) : base(message) { }
    }

    public class AuthenticationService
    {
        public static AuthenticationService Instance { get; } = new AuthenticationService();
        public bool IsSignedIn => false;
        public Task SignInAnonymouslyAsync() => Task.FromException(new AuthenticationException("Sign-in is not available (stand-in)"));
    }
}

// Stand-in for Unity Remote Config: values come from the flat JSON object in the file named by
// RemoteConfigService.ConfigFile (origin Remote); without the file the origin is Default and every key gives its default.
namespace Unity.Services.RemoteConfig
{
    public enum ConfigOrigin { Default, Cached, Remote }
    public enum ConfigRequestStatus { None, Failed, Success, Pending }

    public struct ConfigResponse
    {
        public ConfigOrigin requestOrigin;
        public ConfigRequestStatus status;
    }

    public class RuntimeConfig
    {
        internal readonly Dictionary<string, string> values = new();
        public string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
    }

    public class RemoteConfigService
    {
        /// <summary>The JSON file the values come from; defaults to the REMOTE_CONFIG_FILE environment variable.</summary>
        public static string ConfigFile = Environment.GetEnvironmentVariable("REMOTE_CONFIG_FILE");

        public static RemoteConfigService Instance { get; } = new RemoteConfigService();
        public RuntimeConfig appConfig { get; private set; } = new RuntimeConfig();
        public event Action<ConfigResponse> FetchCompleted;

        /// <summary>Reads the file and raises FetchCompleted before returning a completed task.</summary>
        public Task<RuntimeConfig> FetchConfigsAsync<T, U>(T userAttributes, U appAttributes)
        {
            var config = new RuntimeConfig();
            var response = new ConfigResponse { requestOrigin = ConfigOrigin.Default, status = ConfigRequestStatus.Failed };
            if (!string.IsNullOrEmpty(ConfigFile) && File.Exists(ConfigFile))
            {
                try
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(ConfigFile));
                    foreach (var p in doc.RootElement.EnumerateObject())
                        config.values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                    response = new ConfigResponse { requestOrigin = ConfigOrigin.Remote, status = ConfigRequestStatus.Success };
                }
                catch (JsonException) { config = new RuntimeConfig(); }
                catch (InvalidOperationException) { config = new RuntimeConfig(); }
            }
            appConfig = config;
            FetchCompleted?.Invoke(response);
            return Task.FromResult(config);
        }
    }
}

// Stand-in for UnityEngine.Networking: UnityWebRequest.Post sends a real form POST (5 s timeout) when
// SendWebRequest is called; no answer gives ConnectionError, a non-2xx status ProtocolError.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string url { get; set; }
        public string method { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        WWWForm form;

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest { url = uri, method = "POST", form = formData };

        /// <summary>Sends the request synchronously; the returned operation is already done.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form?.fields ?? new()) };
                using var response = client.Send(request);
                responseCode = (long)response.StatusCode;
                using (var reader = new StreamReader(response.Content.ReadAsStream())) downloadHandler.text = reader.ReadToEnd();
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase; }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is IOException || e is UriFormatException || e is InvalidOperationException)
            {
                result = Result.ConnectionError;
                error = e is OperationCanceledException ? "Request timeout" : e.Message;
            }
            isDone = true;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.Finish();
            return op;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // Stand-in for WWWForm: the fields of a url-encoded form.
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new();
        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
    }

    // Stand-in for the Android Java bridge: does nothing; object results are new dummy objects, others default.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) => Dummy<T>();
        public T Call<T>(string methodName, params object[] args) => Dummy<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Dummy<T>();
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }

        static T Dummy<T>()
        {
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("");
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

// Stand-in for Unity.Mathematics: the functions and the float2 (with its UnityEngine.Vector2 conversions) the scripts use.
namespace Unity.Mathematics
{
    public struct float2
    {
        public float x, y;
        public float2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator float2(Vector2 v) => new float2(v.x, v.y);
        public static implicit operator Vector2(float2 v) => new Vector2(v.x, v.y);
    }

    public static class math
    {
        public static float abs(float x) => Math.Abs(x);
        public static float2 ceil(float2 x) => new float2(MathF.Ceiling(x.x), MathF.Ceiling(x.y));
    }
}
