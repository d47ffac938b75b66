/*
 * Runs the main menu's tabbed panels: each button opens one panel, disables its own button and
 * hides the others, while the title and shop are shown only on the home view. All panel changes go
 * through the ClosingAnimation coroutine, which plays a short closing overlay when leaving a
 * non-home panel and then reveals the new panel's contents after a delay. Every click stops the
 * running coroutine first, so only the latest transition finishes. The two calculator buttons may
 * also show one IronSource interstitial, driven by flags that the ad events set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelHandler : MonoBehaviour
{
    /// <summary>
    /// Name of the panel now open; ClosingAnimation reads it to decide whether a closing overlay is
    /// needed, so it must hold the previous panel when the coroutine starts.
    /// </summary>
    private string current = "home";

    [Header("Buttons")]
    [SerializeField] private Button homeBtn;
    [SerializeField] private Button plannerBtn, setBtn, calculatorBtn, calculatorBtn2, aboutBtn, discordBtn, instagramBtn, quitBtn;

    [Header("Panels")]
    [SerializeField] private GameObject plannerPanel;
    [SerializeField] private GameObject setPanel, calculatorPanel, calculatorPanel2, aboutPanel;

    [Header("Closing Animations")]
    [SerializeField] private GameObject closingPanel;

    [Header("Stuffs in panel to show")]
    [SerializeField] private GameObject plannerFullPanel;
    [SerializeField] private GameObject setFullPanel, calculatorFullPanel, calculatorFullPanel2, aboutFullPanel;

    [Header("Title")]
    [SerializeField] private GameObject title;

    /// <summary>
    /// Shown only on the home view and hidden by every other panel button.
    /// </summary>
    public GameObject shop;

    //Ads
    private bool haveAds;
    string placementId = "Load";
    /// <summary>
    /// Set once an interstitial opens and never cleared, so each calculator button shows at most
    /// one ad for the life of this object.
    /// </summary>
    private bool displayedAlready = false;

    // Start is called before the first frame update
    void Start()
    {
        // The ready and opened events set the flags that the calculator buttons check, so they are
        // subscribed only where ads run.
        if (Application.platform == RuntimePlatform.Android)
        {
            IronSource.Agent.loadInterstitial();

            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        }

        homeBtn.onClick.AddListener(HomeClick);
        plannerBtn.onClick.AddListener(PlannerClick);
        setBtn.onClick.AddListener(SetClick);
        calculatorBtn.onClick.AddListener(CalculatorClick);
        calculatorBtn2.onClick.AddListener(CalculatorClick2);
        aboutBtn.onClick.AddListener(AboutClick);
        discordBtn.onClick.AddListener(DiscordClick);
        instagramBtn.onClick.AddListener(InstagramClick);
        quitBtn.onClick.AddListener(QuitClick);

        //Disable panels to prevent error
        plannerPanel.SetActive(false);
        setPanel.SetActive(false);
        calculatorPanel.SetActive(false);
        calculatorPanel2.SetActive(false);
        aboutPanel.SetActive(false);

        homeBtn.interactable = false;
    }

    /// <summary>
    /// Switches panels in steps: optional closing overlay, then hiding every panel, then showing
    /// obj and replaying its contents after a delay.
    /// </summary>
    IEnumerator ClosingAnimation(GameObject obj, GameObject full)
    {
        //Panel closing animation (first hide one that a newer click stopped midway)
        closingPanel.SetActive(false);
        // StartCoroutine runs this part at once, before the caller updates current, so this tests
        // the panel being left; going from planner to set plays the 0.25 second overlay, going
        // from home does not.
        if (current != "home")
        {
            // Turning it off and on again restarts the overlay so its enable-triggered animation
            // plays from the start.
            closingPanel.SetActive(false);
            closingPanel.SetActive(true);

            yield return new WaitForSeconds(0.25f);
            closingPanel.SetActive(false);
        }

        // HomeClick passes null, so only the closing overlay runs and no panel is shown.
        if (obj != null)
        {
            plannerPanel.SetActive(false);
            setPanel.SetActive(false);
            calculatorPanel.SetActive(false);
            calculatorPanel2.SetActive(false);
            aboutPanel.SetActive(false);

            obj.SetActive(true);

            //Play the animation
            if (full != null)
            {
                // The contents stay hidden for 0.5 seconds, letting the closing overlay finish,
                // then are turned on again so their enable-triggered animation plays.
                full.SetActive(false);

                yield return new WaitForSeconds(0.5f);

                full.SetActive(true);
            }
        }
    }

    //Main panel
    private void HomeClick()
    {
        // Goes back to the home view: all panels hidden, every button but Home usable, and title
        // and shop shown again.
        homeBtn.interactable = false;
        plannerBtn.interactable = true;
        setBtn.interactable = true;
        calculatorBtn.interactable = true;
        calculatorBtn2.interactable = true;
        aboutBtn.interactable = true;
        quitBtn.interactable = true;

        plannerPanel.SetActive(false);
        setPanel.SetActive(false);
        calculatorPanel.SetActive(false);
        calculatorPanel2.SetActive(false);
        aboutPanel.SetActive(false);

        // Stopping first cuts off any transition still waiting, so an older panel can't reappear
        // after this click.
        StopAllCoroutines();
        StartCoroutine(ClosingAnimation(null, null));

        current = "home";

        title.SetActive(true);
        shop.SetActive(true);
    }

    //Pokeworld Planner panel
    private void PlannerClick()
    {
        // Opens the planner panel; the other tab handlers below follow the same steps for their
        // own panel and button.
        plannerBtn.interactable = false;
        homeBtn.interactable = true;
        setBtn.interactable = true;
        calculatorBtn.interactable = true;
        calculatorBtn2.interactable = true;
        aboutBtn.interactable = true;
        quitBtn.interactable = true;

        setPanel.SetActive(false);
        calculatorPanel.SetActive(false);
        calculatorPanel2.SetActive(false);
        aboutPanel.SetActive(false);

        StopAllCoroutines();
        StartCoroutine(ClosingAnimation(plannerPanel, plannerFullPanel));

        // Set after the coroutine has started, so the coroutine saw the previous value.
        current = "planner";

        title.SetActive(false);
        shop.SetActive(false);
    }

    //Set panel
    private void SetClick()
    {
        setBtn.interactable = false;
        homeBtn.interactable = true;
        plannerBtn.interactable = true;
        calculatorBtn.interactable = true;
        calculatorBtn2.interactable = true;
        aboutBtn.interactable = true;
        quitBtn.interactable = true;

        plannerPanel.SetActive(false);
        calculatorPanel.SetActive(false);
        calculatorPanel2.SetActive(false);
        aboutPanel.SetActive(false);

        StopAllCoroutines();
        StartCoroutine(ClosingAnimation(setPanel, setFullPanel));

        current = "set";

        title.SetActive(false);
        shop.SetActive(false);
    }

    //Calculator panel
    private void CalculatorClick()
    {
        calculatorBtn.interactable = false;
        homeBtn.interactable = true;
        setBtn.interactable = true;
        plannerBtn.interactable = true;
        aboutBtn.interactable = true;
        calculatorBtn2.interactable = true;
        quitBtn.interactable = true;

        setPanel.SetActive(false);
        plannerPanel.SetActive(false);
        aboutPanel.SetActive(false);
        calculatorPanel2.SetActive(false);

        StopAllCoroutines();
        StartCoroutine(ClosingAnimation(calculatorPanel, calculatorFullPanel));

        current = "calculator";

        title.SetActive(false);
        shop.SetActive(false);

        //Check for ads and purchase
        string purchase = PlayerPrefs.GetString("Purchase");

        // An ad is shown only when one has been reported ready, none has opened yet, and the
        // stored "Purchase" value matches neither fixed value.
        if(haveAds && !displayedAlready && purchase != "F3yl0LTNHi" && purchase != "8swNmDOFFO")
        {
            if (IronSource.Agent.isInterstitialReady() && !IronSource.Agent.isInterstitialPlacementCapped(placementId))
            {
                IronSource.Agent.showInterstitial(placementId);
            }
        } 
    }

    //Calculator panel
    private void CalculatorClick2()
    {
        // Same as CalculatorClick but for the second calculator panel, sharing the same ad flags,
        // so one ad shown from either button stops the other.
        calculatorBtn2.interactable = false;
        homeBtn.interactable = true;
        setBtn.interactable = true;
        plannerBtn.interactable = true;
        aboutBtn.interactable = true;
        calculatorBtn.interactable = true;
        quitBtn.interactable = true;

        setPanel.SetActive(false);
        plannerPanel.SetActive(false);
        aboutPanel.SetActive(false);
        calculatorPanel.SetActive(false);

        StopAllCoroutines();
        StartCoroutine(ClosingAnimation(calculatorPanel2, calculatorFullPanel2));

        current = "calculator2";

        title.SetActive(false);
        shop.SetActive(false);

        //Check for ads and purchase
        string purchase = PlayerPrefs.GetString("Purchase");

        if (haveAds && !displayedAlready && purchase != "F3yl0LTNHi" && purchase != "8swNmDOFFO")
        {
            if (IronSource.Agent.isInterstitialReady() && !IronSource.Agent.isInterstitialPlacementCapped(placementId))
            {
                IronSource.Agent.showInterstitial(placementId);
            }
        }
    }

    //About panel
    private void AboutClick()
    {
        aboutBtn.interactable = false;
        homeBtn.interactable = true;
        setBtn.interactable = true;
        calculatorBtn.interactable = true;
        calculatorBtn2.interactable = true;
        plannerBtn.interactable = true;
        quitBtn.interactable = true;

        setPanel.SetActive(false);
        calculatorPanel.SetActive(false);
        plannerPanel.SetActive(false);

        StopAllCoroutines();
        // The panel hiding after this call happens once the coroutine has already reached its
        // first wait.
        StartCoroutine(ClosingAnimation(aboutPanel, aboutFullPanel));

        setPanel.SetActive(false);
        calculatorPanel.SetActive(false);
        calculatorPanel2.SetActive(false);
        plannerPanel.SetActive(false);

        current = "about";

        title.SetActive(false);
        shop.SetActive(false);
    }

    /// <summary>
    /// Opens the community invite link in the system browser or app.
    /// </summary>
    private void DiscordClick()
    {
        Application.OpenURL("https://discord.gg/exampleinvite");
    }

    private void InstagramClick()
    {
        Application.OpenURL("https://www.instagram.com/britevan");
    }

    /// <summary>
    /// Application.Quit has no effect in the editor, so this button only closes built players.
    /// </summary>
    private void QuitClick()
    {
        Application.Quit();
    }

    //Ads

    void OnDestroy()
    {
        // The ad events are static, so the handlers are removed here to stop them from changing
        // flags on a destroyed object.
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
    }

    void InterstitialAdReadyEvent()
    {
        // Stays true afterwards, even if the loaded ad is later used up.
        haveAds = true;
    }

    void InterstitialAdOpenedEvent()
    {
        // Any interstitial that opens while this object is subscribed sets this flag, including
        // one shown by other code.
        displayedAlready = true;
    }
}
