/*
 * Manages the shop and redeem-code screen. Awake either re-verifies a stored code or opens the
 * redeem panel. Verification posts the device MAC and the code to a licensing service and reacts
 * to four exact reply strings. Purchase result callbacks show a temporary notice, store a purchase
 * state string in PlayerPrefs, and ShowShop then picks which shop buttons stay visible.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PurchaseFulfillment : MonoBehaviour
{
    /// <summary>
    /// ShowShop treats index 0 as the upgrade button, 1 as the pro button and 2 as the lite button,
    /// so the list needs at least three entries.
    /// </summary>
    [SerializeField]
    private List<GameObject> buttons;

    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private Transform canvas;

    //Redeem codes
    public GameObject redeemObj;
    public Button redeem;
    public TMP_InputField input;
    public TMP_Text notice;

    /// <summary>
    /// Set when a code is submitted with Enter, so OnGUI stops re-enabling the button while the
    /// request runs. It is cleared again on the "does not exist" and "already in use" replies.
    /// </summary>
    private bool lockRedeem = false;

    private void Awake()
    {
        // Runs in Awake, before any Start, so the redeem state is decided first.
        ShowRedeem();
    }

    private void Start()
    {
        // On Android with no stored state, writes the value matched by ShowShop's first branch,
        // which shows the upgrade and pro buttons and hides lite.
        if(Application.platform == RuntimePlatform.Android && !PlayerPrefs.HasKey("Purchase"))
        {
            PlayerPrefs.SetString("Purchase", "ywBy296Kbk");
        }
    }

    private void ShowRedeem()
    {
        //If key exist

        if (PlayerPrefs.HasKey("key"))
        {
            StartCoroutine(WakeCheck(PlayerPrefs.GetString("key")));
        }
        else
        {
            redeemObj.SetActive(true);
            redeem.onClick.AddListener(RedeemClick);
        }
    }

    private void RedeemClick()
    {
        // Empty input is ignored. Both controls are disabled until RedeemCheck re-enables them.
        if(input.text != "")
        {
            redeem.interactable = false;
            input.interactable = false;
            StartCoroutine(RedeemCheck(input.text));
        }
    }

    private void OnGUI()
    {
        // OnGUI can run several times per frame. It keeps the button disabled for empty input and
        // enabled otherwise, unless lockRedeem is set.
        if(input.text == "")
        {
            redeem.interactable = false;
        }
        else if (!lockRedeem)
        {
            redeem.interactable = true;
        }

        // Pressing Return in the focused field submits the same way as the button, and also sets
        // lockRedeem.
        if(input.isFocused && input.text != "" && Input.GetKeyDown(KeyCode.Return) && redeem.interactable)
        {
            redeem.interactable = false;
            input.interactable = false;
            lockRedeem = true;
            StartCoroutine(RedeemCheck(input.text));
        }
    }

    public void LiteThanks()
    {
        // The prefab must have a TMP_Text on its root and another TMP_Text under its first Image
        // child, which is used as the shadow. Both get the same message, and the whole object is
        // destroyed after 1.5 s.
        GameObject iap = Instantiate(prefab,Vector3.zero,Quaternion.identity, canvas);
        TMP_Text iapText = iap.GetComponent<TMP_Text>();
        TMP_Text iapTextShadow = iap.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

        iapText.text = "Thank you for purchasing the lite pack!!";
        iapTextShadow.text = "Thank you for purchasing the lite pack!!";

        StartCoroutine(DestroyObject(iap));

        // This state value makes ShowShop hide the upgrade and pro buttons and show the lite one.
        PlayerPrefs.SetString("Purchase", "F3yl0LTNHi");

        ShowShop();
    }

    public void UpgradeThanks()
    {
        GameObject iap = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);
        TMP_Text iapText = iap.GetComponent<TMP_Text>();
        TMP_Text iapTextShadow = iap.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

        iapText.text = "Thank you for upgrading to the pro pack!!";
        iapTextShadow.text = "Thank you for upgrading to the pro pack!!";

        StartCoroutine(DestroyObject(iap));

        // Stores the same value as ProThanks, so both end in ShowShop's last branch, which hides
        // all three buttons.
        PlayerPrefs.SetString("Purchase", "8swNmDOFFO");

        ShowShop();
    }

    public void ProThanks()
    {
        GameObject iap = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);
        TMP_Text iapText = iap.GetComponent<TMP_Text>();
        TMP_Text iapTextShadow = iap.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

        iapText.text = "Thank you for purchasing the pro pack!!!!";
        iapTextShadow.text = "Thank you for purchasing the pro pack!!!!";

        StartCoroutine(DestroyObject(iap));

        PlayerPrefs.SetString("Purchase", "8swNmDOFFO");

        ShowShop();
    }

    public void Failed()
    {
        GameObject iap = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);
        TMP_Text iapText = iap.GetComponent<TMP_Text>();
        TMP_Text iapTextShadow = iap.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

        iapText.text = "Purchase failed!!";
        iapTextShadow.text = "Purchase failed!!";
        // Only the shadow text turns red; 255f/255f is 1, so the color is pure red.
        iapTextShadow.color = new Color(255f / 255f, 0f / 255f, 0f / 255f);

        // A failed purchase changes no stored state and does not call ShowShop.
        StartCoroutine(DestroyObject(iap));
    }

    private IEnumerator DestroyObject(GameObject obj)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(obj);
    }

    private void ShowShop()
    {
        // A missing or unrecognised value matches no branch, so the buttons keep their current
        // visibility.
        string state = PlayerPrefs.GetString("Purchase");

        if (state == "ywBy296Kbk")
        {
            //Show upgrade button on left
            buttons[0].SetActive(true);


            //Show pro button on right
            buttons[1].SetActive(true);

            //Bye bye Lite
            buttons[2].SetActive(false);
        }
        else if (state == "F3yl0LTNHi")
        {
            //Hide upgrade button on left
            buttons[0].SetActive(false);

            //Hide pro button on right;
            buttons[1].SetActive(false);

            //Show lite
            buttons[2].SetActive(true);
        }
        else if (state == "8swNmDOFFO")
        {
            //Hide upgrade button on left
            buttons[0].SetActive(false);

            //Hide pro button on right
            buttons[1].SetActive(false);

            //Bye bye lite
            buttons[2].SetActive(false);
        }
    }

    /// <summary>
    /// Accepts only the exact replies "1", "2", "101" and "102", so the int.Parse below cannot
    /// throw. Any other body, a connection error or an HTTP error shows "Service currently
    /// unavailable".
    /// </summary>
    public IEnumerator RedeemCheck(string key)
    {
        //Prepare form
        WWWForm form = new WWWForm();

        //Add fields
        string mac = Checker.GetMacAddress();
        form.AddField("mac", mac);
        form.AddField("code", key);

        //Open post
        UnityWebRequest www = UnityWebRequest.Post("https://licensing.example/data/check", form);

        //Await for its
        yield return www.SendWebRequest();

        //If fail
        if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
        {
            notice.text = "Service currently unavailable";
        }
        else
        {
            //Receive data
            string key_result = www.downloadHandler.text;


            //If code is app developer all working or the specific key
            if (key_result == "1" || key_result == "2" || key_result == "101" || key_result == "102")
            {
                //Convert to INT
                int key_status = int.Parse(key_result);

                // On success the code is stored under "key", so ShowRedeem runs WakeCheck on the
                // next launch. The value comes from input.text, which cannot change while the
                // field is disabled.
                if(key_status == 1 || key_status == 2)
                {
                    //All working
                    PlayerPrefs.SetString("key", input.text);

                    notice.text = "Successful!";
                    notice.color = new Color(0f,1f,0f);

                    // The success message stays up for 15 s before the panel hides.
                    StartCoroutine(CloseRedeem());
                }
                else if(key_status == 101)
                {
                    //Unlock input
                    redeem.interactable = true;
                    input.interactable = true;
                    input.text = "";
                    lockRedeem = false;

                    notice.text = "Key does not exist";
                }
                else if(key_status == 102)
                {
                    //Used
                    redeem.interactable = true;
                    input.interactable = true;
                    input.text = "";
                    lockRedeem = false;

                    notice.text = "Key is already in used";
                }


            }
            else
            {
                //Reject because not the correct results

                notice.text = "Service currently unavailable";
            }
        }
    }

    private IEnumerator CloseRedeem()
    {
        yield return new WaitForSeconds(15f);
        redeemObj.SetActive(false);
    }

    /// <summary>
    /// Re-verifies the stored code at launch. A reply of 1 or 2 does nothing. A reply of 101 or 102
    /// deletes the stored code and reopens the panel. An unrecognised body reopens the panel but
    /// keeps the code. A network error only sets the notice text.
    /// </summary>
    public IEnumerator WakeCheck(string key)
    {
        //Prepare form
        WWWForm form = new WWWForm();

        //Add fields
        string mac = Checker.GetMacAddress();
        form.AddField("mac", mac);
        form.AddField("code", key);

        //Open post
        UnityWebRequest www = UnityWebRequest.Post("https://licensing.example/data/check", form);

        //Await for its
        yield return www.SendWebRequest();

        //If fail
        if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
        {
            notice.text = "Service currently unavailable";
        }
        else
        {
            //Receive data
            string key_result = www.downloadHandler.text;


            //If code is app developer all working or the specific key
            if (key_result == "1" || key_result == "2" || key_result == "101" || key_result == "102")
            {
                //Convert to INT
                int key_status = int.Parse(key_result);

                if (key_status != 1 && key_status != 2)
                {
                    PlayerPrefs.DeleteKey("key");

                    redeemObj.SetActive(true);
                    // The listener is attached here because ShowRedeem skipped it when a stored
                    // code existed.
                    redeem.onClick.AddListener(RedeemClick);

                    notice.text = "Key does not exist";
                }
            }
            else
            {
                redeemObj.SetActive(true);
                redeem.onClick.AddListener(RedeemClick);

                notice.text = "Service currently unavailable";
            }
        }
    }
}

/// <summary>
/// Walks every network interface and keeps the last non-empty physical address it finds. If none
/// has one, it returns "-".
/// </summary>
public static class Checker
{
    //Get MAC
    public static string GetMacAddress()
    {
        string macAddress = "-";
        foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            System.Net.NetworkInformation.PhysicalAddress phy = nic.GetPhysicalAddress();
            if (phy.ToString() != "")
            {
                macAddress = phy.ToString();
            }
        }
        return macAddress;
    }
}
