/*
 * Checks at startup whether a newer build is published. When the internet is reachable, it
 * initializes Unity Services and signs in anonymously, ignoring sign-in failures. It then always
 * fetches Remote Config. CheckRemoteVersion runs on the fetch result and shows the update panel
 * when the published version string differs from the running one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Unity.Services.RemoteConfig;
using Unity.Services.Core;
using UnityEngine.Networking;
using Unity.Services.Authentication;

public partial class VersionChecker : MonoBehaviour
{
    [SerializeField]
    private GameObject updatePanel;

    [SerializeField]
    private TMP_Text updateText;

    // Start is called before the first frame update
    async void Start()
    {
        //Check internet
        if (Utilities.CheckForInternetConnection())
        {

            //Initialize unity service
            await UnityServices.InitializeAsync();

            if (!AuthenticationService.Instance.IsSignedIn)
            {
                try
                {
                    //Always use anonymous
                    await AuthenticationService.Instance.SignInAnonymouslyAsync();
                }
                catch
                {

                }
            }
        }

        //Link with function
        RemoteConfigService.Instance.FetchCompleted += CheckRemoteVersion;

        //Fetch remote
        await RemoteConfigService.Instance.FetchConfigsAsync(new userAttributes(), new appAttributes());
    }

    /// <summary>
    /// Defaults to the running version, so a fetch that did not come from the remote server, or a
    /// missing key, never shows the panel.
    /// </summary>
    void CheckRemoteVersion(ConfigResponse configResponse)
    {
        string version = Application.version;

        if (configResponse.requestOrigin == ConfigOrigin.Remote)
        {
            version = RemoteConfigService.Instance.appConfig.GetString("latest_version", Application.version);
        }

        // Builds other than Android and iOS read "latest_version_pc" instead, which overrides the
        // value read just above.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            //This is the pc build thing
            if (configResponse.requestOrigin == ConfigOrigin.Remote)
            {
                version = RemoteConfigService.Instance.appConfig.GetString("latest_version_pc", Application.version);
            }
        }

        // This is a plain string inequality, so any differing published version, even an older
        // one, shows the panel.
        if (Application.version != version && updatePanel != null)
        {
            //Compare
            updatePanel.SetActive(true);
            updateText.text = "Version " + version + " Available";
        }
    }
}
