/*
 * Drives a side menu with one button per item category: blocks, props, backgrounds, specials,
 * wirings, orbs and customs. Each click handler calls the same three-way logic. If the menu is
 * closed, it loads that category into inv and plays the open animation. If another category is
 * open, it only swaps the contents. If the same category is clicked again, it closes the menu. The
 * selection panel is moved off-screen to close it and moved on-screen 0.5 s into the open
 * animation. Every frame, Update resizes the masking viewport to follow the animated panel.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BlockMenu : MonoBehaviour
{
    public RectTransform viewPort;//Mask, information viewer to see the animation
    public RectTransform sideUI;//Side UI Animation
    public RectTransform blockSelectUI;//Block Select Parent

    //The panel that exists on both sides to make the animation work (works by disappearing the content animationYpos=center,xpos goes to the right
    public RectTransform animationPanel;
    private float maxExtend;//The lower limit
    private float minExtend;//The initial location
    /// <summary>
    /// True from the start of an open until a close. The delayed open step reads it to decide
    /// whether to show the panel.
    /// </summary>
    private bool panelOut = false;
    /// <summary>
    /// Holds the type number of the category currently shown, or -1 while the menu is closed.
    /// </summary>
    private int whichOpen = -1;

    public InvDisplay inv;
    public TMP_Text title;

    /// <summary>
    /// Taken from animationPanel in Start. The "Open" and "Close" bools are raised by the click
    /// handlers and cleared by the coroutines.
    /// </summary>
    Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // maxExtend and minExtend are only set here and are not read anywhere else in this class.
        maxExtend = sideUI.rect.width;
        minExtend = blockSelectUI.rect.width;
        anim = animationPanel.GetComponent<Animator>();

        //Instantly close
        blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
    }

    //Change the items to blocks
    public void BlockClick()
    {
        // Each handler passes its own number to inv.ChangeType. Here 0 means blocks, and the same
        // number is stored in whichOpen.
        int type = 0;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "blocks";
            // The panel itself does not move yet. OpeningAnimation shows it after 0.5 s and then
            // clears this bool.
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            // StartCoroutine only runs the coroutine up to its wait, so this flag is already true
            // when the coroutine checks it.
            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                // Switching categories while open reloads the contents and title without replaying
                // any animation.
                inv.ChangeType(type);
                title.text = "blocks";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    //Change the items to props
    public void PropClick()
    {
        // Props use type 1, with the same open, switch or close logic as BlockClick.
        int type = 1;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "props";
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                inv.ChangeType(type);
                title.text = "props";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    //change the items to backgrounds
    public void BackgroundClick()
    {
        // Backgrounds use type 2, with the same open, switch or close logic as BlockClick.
        int type = 2;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "backgrounds";
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                inv.ChangeType(type);
                title.text = "backgrounds";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    //change the items to special
    public void SpecialClick()
    {
        // Specials use type 3, with the same open, switch or close logic as BlockClick.
        int type = 3;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "specials";
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                inv.ChangeType(type);
                title.text = "specials";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    //change the items to wirings
    public void WiringClick()
    {
        // Wirings use type 4, with the same open, switch or close logic as BlockClick.
        int type = 4;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "wirings";
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                inv.ChangeType(type);
                title.text = "wirings";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    //change the items to orbs
    public void OrbClick()
    {
        // Orbs use type 5, with the same open, switch or close logic as BlockClick.
        int type = 5;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "orbs";
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                inv.ChangeType(type);
                title.text = "orbs";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    //change the items to Customs
    public void CustomClick()
    {
        // Customs use type 6, with the same open, switch or close logic as BlockClick.
        int type = 6;



        //Check if block menu is open
        if (!panelOut)
        {
            inv.ChangeType(type);
            title.text = "customs";
            anim.SetBool("Open", true);

            //Wait
            StartCoroutine(OpeningAnimation());

            panelOut = true;
            whichOpen = type;
        }
        else
        {
            //Check if requesting for blocks
            if (whichOpen != type)
            {
                inv.ChangeType(type);
                title.text = "customs";

                whichOpen = type;
            }
            else
            {
                //Close
                blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
                whichOpen = -1;

                panelOut = false;
                anim.SetBool("Close", true);

                //Wait
                StartCoroutine(ClosingAnimation());
            }
        }
    }

    /// <summary>
    /// Waits 0.5 s, roughly the length of the open animation, before showing the panel. If a close
    /// happened during the wait, panelOut is false and the panel stays off-screen, but the Open
    /// bool is still cleared.
    /// </summary>
    private IEnumerator OpeningAnimation()
    {
        //Wait for finish
        yield return new WaitForSeconds(0.5f);

        //Open, unless the panel was closed while waiting
        if (panelOut)
        {
            // An x of 60 is the on-screen resting place for the selection panel.
            blockSelectUI.anchoredPosition = new Vector2(60, blockSelectUI.anchoredPosition.y);
        }

        //Stop
        anim.SetBool("Open", false);
    }

    /// <summary>
    /// Only resets the Close bool after 0.5 s. The panel was already moved away by the caller.
    /// </summary>
    private IEnumerator ClosingAnimation()
    {
        //Wait for finish
        yield return new WaitForSeconds(0.5f);

        //Stop
        anim.SetBool("Close", false);
    }

    // Update is called once per frame
    void Update()
    {
        // The viewport width follows how far the animation panel has moved past x -360. For
        // example, at x -560 the extent is 200, so the viewport becomes 200 wide and is anchored
        // at -100, which keeps its right edge fixed.
        float extent = -360-animationPanel.anchoredPosition.x;

        viewPort.sizeDelta = new Vector2(extent, viewPort.sizeDelta.y);
        viewPort.anchoredPosition = new Vector2(-extent/2, viewPort.anchoredPosition.y);
    }

    /// <summary>
    /// Does the same as the close branch of the click handlers without checking panelOut, so
    /// calling it while closed still triggers the Close animation.
    /// </summary>
    public void CloseMenu()
    {
        //Close
        blockSelectUI.anchoredPosition = new Vector2(-1000, blockSelectUI.anchoredPosition.y);
        whichOpen = -1;

        panelOut = false;
        anim.SetBool("Close", true);

        //Wait
        StartCoroutine(ClosingAnimation());
    }
}
