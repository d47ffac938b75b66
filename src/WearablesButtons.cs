/*
 * Drives the wearables editor screen: it wires every button and the colour field in Start, then
 * reacts to clicks. The render button copies the main camera's background to the render camera and
 * captures a screenshot. On Android it may first show an IronSource interstitial, and in that case
 * the capture waits for the ad-opened event. The other controls return to scene 0 with a progress
 * bar, confirm clearing, toggle the break text, and build a bullet list of equipped item names
 * that can be copied to the clipboard. adsAvailable is the only state shared between the ad events
 * and the render path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class WearablesButtons : MonoBehaviour
{
    [SerializeField] Button back;
    [SerializeField] Button render;
    [SerializeField] Camera renderCam;
    [SerializeField] TMP_InputField colorInput;
    [SerializeField] TMP_Text placeholder;
    [SerializeField] Slider slider;
    [SerializeField] GameObject loading;
    [SerializeField] EquipHandle eh;
    [SerializeField] Button clearer, clearerYes, clearerNo;
    [SerializeField] GameObject clearerPrompt;
    [SerializeField] Button breaker;
    [SerializeField] GameObject breakerTxt;

    /// <summary>
    /// Stays false until the interstitial-ready event fires; until then RenderClick never tries to
    /// show an ad.
    /// </summary>
    bool adsAvailable;
    /// <summary>
    /// Placement name used both for the capping check and for showing the ad.
    /// </summary>
    private string placementId = "Render";

    [SerializeField] Button infoBtn, copy, exitStats;
    [SerializeField] GameObject statsPanel;
    [SerializeField] TMP_Text statsTxt;
    [SerializeField] GameObject copied;

    [SerializeField] Wearables wear;
    /// <summary>
    /// Cached from wear in Start; LoadStats reads it, so the stats panel relies on Start having
    /// run.
    /// </summary>
    WearablesList wearablesList;

    void Start()
    {
        wearablesList = wear.wearablesDB;

        // Ads are loaded and listened for only on Android; on other platforms RenderClick always
        // captures straight away.
        if (Application.platform == RuntimePlatform.Android)
        {
            IronSource.Agent.loadInterstitial();
            // OnDestroy removes these subscriptions so the static events stop calling into a
            // destroyed object.
            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        }

        back.onClick.AddListener(BackScene);
        render.onClick.AddListener(RenderClick);
        clearer.onClick.AddListener(ClearClick);
        breaker.onClick.AddListener(BreakerTxt);
        clearerYes.onClick.AddListener(ClearYes);
        clearerNo.onClick.AddListener(ClearNo);

        infoBtn.onClick.AddListener(StatsOpen);
        copy.onClick.AddListener(CopyClick);
        exitStats.onClick.AddListener(ExitClick);

        // onEndEdit supplies the typed string, but the delegate drops it and ChangeColor reads
        // colorInput.text itself.
        colorInput.onEndEdit.AddListener(delegate { ChangeColor(); });
    }
    void Update()
    {
        // Refreshes every frame so the empty field always shows the current background as hex; for
        // example, pure white gives #FFFFFF.
        placeholder.text = "#"+ColorUtility.ToHtmlStringRGB(Camera.main.backgroundColor);
    }

    /// <summary>
    /// Empty input is ignored, so leaving the field without typing keeps the colour. Otherwise the
    /// field is cleared afterwards and the placeholder shows the result.
    /// </summary>
    void ChangeColor() //when user types color change color
    {
        if (colorInput.text != "")
        {
            // Every '#' is stripped so that input with or without one takes the same path.
            string inp = colorInput.text.Replace("#", "");
            Color fromHtml;
            // Without a leading '#', Unity parses the string as a colour name, so 'red' succeeds
            // here while hex such as 'ff0000' fails and falls through.
            if (ColorUtility.TryParseHtmlString(inp, out fromHtml))
            {
                Camera.main.backgroundColor = fromHtml;
            }
            else
            {
                // The second attempt reads the input as hex: 'ff0000' becomes '#ff0000' and parses
                // to red.
                if (ColorUtility.TryParseHtmlString("#" + inp, out fromHtml))
                {
                    Camera.main.backgroundColor = fromHtml;
                }
                else
                {
                    // Input that is neither a colour name nor valid hex resets the background to
                    // white.
                    Camera.main.backgroundColor = new Color(1, 1, 1);
                }
            }
            colorInput.text = "";
        }
    }

    void BackScene() //unloads current scene and goes back to the menu
    {
        StartCoroutine(LoadAsyncMenu());
    }

    /// <summary>
    /// Loads build index 0, shows the loading panel, and updates the slider once per frame until
    /// the load finishes.
    /// </summary>
    IEnumerator LoadAsyncMenu()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(0);
        loading.SetActive(true);

        while (!operation.isDone)
        {
            // Unity reports async progress only up to 0.9 before activation, so dividing by 0.9
            // maps it onto 0 to 1; for example, 0.45 shows as 0.5.
            float progress = operation.progress / 0.9f;
            slider.value = progress;
            yield return null;
        }
    }

    /// <summary>
    /// Every path ends in the same two steps: copy the main background to the render camera, then
    /// capture. Only when an interstitial is shown is that pair left to InterstitialAdOpenedEvent.
    /// </summary>
    void RenderClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // When the stored Purchase string matches either value below, capture happens with no
            // ad; any other value goes to the ad branch.
            string iapHook = PlayerPrefs.GetString("Purchase");
            if (iapHook == "F3yl0LTNHi" ||
                iapHook == "8swNmDOFFO")
            {
                renderCam.backgroundColor = Camera.main.backgroundColor;
                renderCam.GetComponent<WearablesRender>().CaptureScreenshot();
            }
            else
            {
                if (adsAvailable)
                {
                    // An ad is shown only if it is loaded and the placement is not capped;
                    // otherwise capture runs at once, so the click is never lost.
                    if (IronSource.Agent.isInterstitialReady() && !IronSource.Agent.isInterstitialPlacementCapped(placementId))
                    {
                        // Capture is not called here; it follows from the opened event.
                        IronSource.Agent.showInterstitial(placementId);
                    }
                    else
                    {
                        // No ad can be shown now: render as when none was loaded.
                        renderCam.backgroundColor = Camera.main.backgroundColor;
                        renderCam.GetComponent<WearablesRender>().CaptureScreenshot();
                    }
                } else
                {
                    // No ready event has arrived yet, so the render goes ahead without an ad.
                    renderCam.backgroundColor = Camera.main.backgroundColor;
                    renderCam.GetComponent<WearablesRender>().CaptureScreenshot();
                }
            }
        }
        else
        {
            renderCam.backgroundColor = Camera.main.backgroundColor;
            renderCam.GetComponent<WearablesRender>().CaptureScreenshot();
        }
    }

    /// <summary>
    /// Unsubscribes the handlers added in Start; removing a handler that was never added leaves the
    /// event unchanged.
    /// </summary>
    void OnDestroy()
    {
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
    }

    /// <summary>
    /// Sets the flag that RenderClick checks. Nothing here resets it, so after the first ready
    /// event, later clicks rely on isInterstitialReady instead.
    /// </summary>
    void InterstitialAdReadyEvent()
    {
        adsAvailable = true;
    }
    /// <summary>
    /// Performs the deferred capture as soon as the interstitial opens, using the background colour
    /// current at that moment.
    /// </summary>
    void InterstitialAdOpenedEvent()
    {
        renderCam.backgroundColor = Camera.main.backgroundColor;
        renderCam.GetComponent<WearablesRender>().CaptureScreenshot();
    }

    // clear button
    void ClearClick()
    {
        // Shows the confirmation; only ClearYes triggers the clear, and ClearNo hides the prompt.
        clearerPrompt.SetActive(true);
    }
    void ClearYes()
    {
        eh.ClearAll();
    }
    void ClearNo()
    {
        clearerPrompt.SetActive(false);
    }

    //breakerTxt
    void BreakerTxt()
    {
        // Each click calls BreakAll on eh and flips the text, so odd clicks show it and even
        // clicks hide it.
        eh.BreakAll();
        breakerTxt.SetActive(!breakerTxt.activeSelf);
    }
    void StatsOpen()
    {
        // The panel is shown before LoadStats fills it, so the text is rebuilt on every open.
        statsPanel.SetActive(true);
        LoadStats();
    }
    void LoadStats()
    {
        // Walks the category lists in a fixed order and collects the name of each item whose
        // baseObj is active by its own flag (activeSelf, not its parents'). Names already
        // collected are skipped, so an item in two categories, or two items sharing a name, appear
        // once at their first position.
        List<string> itemsEquip = new List<string>();

        foreach (WearablesData wd in wearablesList.hat)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.pants)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.shoes)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.shirt)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.overalls)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.gloves)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.back)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.backHand)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.beard)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.tights)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.masks)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.glasses)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.contactLenses)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.ears)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.eyebrows)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.neck)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.hoodie)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.epicPWR)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.teeth)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.tails)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.weapons)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        foreach (WearablesData wd in wearablesList.hairs)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }
        // This is the last category scanned; the list order from hat down to here sets the order
        // of lines in the text.
        foreach (WearablesData wd in wearablesList.familiars)
        {
            if (wd.baseObj.activeSelf)
            {
                if (!itemsEquip.Contains(wd.name))
                {
                    itemsEquip.Add(wd.name);
                }
            }
        }

        // Bullets are joined by newlines with no trailing break; for example, items Cap and Boots
        // give " • Cap\n • Boots".
        if (itemsEquip.Count > 0)
        {
            string paste = "";
            bool first = true;

            foreach (var stat in itemsEquip)
            {
                if (first)
                {
                    paste += " • " + stat;
                    first = false;
                } else
                {
                    paste += "\n • " + stat;
                }
            }

            statsTxt.text = paste;
            copy.interactable = true;
        }
        else
        {
            // With nothing equipped the hint is shown and copying is disabled, so the hint cannot
            // reach the clipboard.
            statsTxt.text = "Equip some items first before using this.";
            copy.interactable = false;
        }
    }
    void CopyClick()
    {
        // A throwaway TextEditor is Unity's route to the system clipboard: selecting all its text
        // and calling Copy places it there.
        TextEditor textEd = new TextEditor();
        textEd.text = statsTxt.text;
        textEd.SelectAll();
        textEd.Copy();

        // The stats panel closes and the copied notice shows, and OffObject hides the notice again
        // after 0.9 seconds.
        statsPanel.SetActive(false);
        copied.SetActive(true);
        StartCoroutine(OffObject(copied));
    }

    IEnumerator OffObject(GameObject obj)
    {
        // The wait is measured in scaled game time before obj is hidden.
        yield return new WaitForSeconds(0.9f);
        obj.SetActive(false);
    }

    void ExitClick()
    {
        // Closes the stats panel without changing its text or the copy button.
        statsPanel.SetActive(false);
    }
}
