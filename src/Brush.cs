/*
 * Lets the player mark two corner cells on the whole-number grid, previews a pattern of the build
 * system's current item inside the rectangle they span, and on accept turns that preview into real
 * pieces under the build system. Update drives the mode each frame: it moves a cursor marker,
 * places the two corner markers on clicks, resizes a translucent highlight and calls ChangeShape
 * whenever the inclusive cell bounds minPos and maxPos change. ChangeShape draws one of eight
 * patterns as child objects whose names start with "Temp", and Clear and OnAccept find the preview
 * by that prefix. OnAccept removes same-layer pieces in the rectangle, creates the new ones, hands
 * both sets of actions to the undo object and calls Reset, which also runs every frame while the
 * mode is off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Children of this object's transform are the brush's own objects; every loop over
/// GetComponentsInChildren skips its first entry, which is this object's own transform.
/// </summary>
public class Brush : MonoBehaviour
{
    /// <summary>
    /// True while brush mode is on. OnBrush flips it, Reset clears it, and Update reads it each
    /// frame to choose between drawing and resetting.
    /// </summary>
    [HideInInspector]
    public bool brush;

    /// <summary>
    /// Which corner the next click sets: true for the first, false for the second. Each placed
    /// corner flips it, and Reset leaves it as it is, so after a reset the next click sets
    /// whichever corner was due.
    /// </summary>
    bool isItPos1 = true;
    /// <summary>
    /// Source of the item being painted (bs.item gives name, sprite, type and ZIndex) and the
    /// parent whose children are the placed pieces that OnAccept searches and adds to.
    /// </summary>
    public BuildSystem bs;
    /// <summary>
    /// Used by the first corner marker and by the cursor template while the first corner is due.
    /// </summary>
    public Sprite pos1Sprite;
    /// <summary>
    /// Used by the second corner marker and by the cursor template while the second corner is due.
    /// </summary>
    public Sprite pos2Sprite;
    /// <summary>
    /// Stretched over the whole rectangle by setting the highlight's localScale to its size in
    /// cells.
    /// </summary>
    public Sprite highlightSprite;

    /// <summary>
    /// Corner cells in world units, whole numbers because Update rounds the pointer before storing
    /// them. Reset sets both to zero.
    /// </summary>
    private Vector2 position1;
    private Vector2 position2;
    /// <summary>
    /// Inclusive cell bounds of the rectangle, derived from the highlight renderer's bounds. Every
    /// shape loop and the removal in OnAccept run from min to max inclusive, so a min above max
    /// means an empty area.
    /// </summary>
    private Vector2 minPos;
    private Vector2 maxPos;
    /// <summary>
    /// Corner markers, children of this object, created on the first click for each corner and
    /// moved on later ones. Reset destroys them; destroyed Unity objects compare equal to null, so
    /// Update creates them afresh.
    /// </summary>
    private GameObject pos1Block;
    private GameObject pos2Block;
    /// <summary>
    /// Translucent rectangle over the area, created once both markers exist.
    /// </summary>
    private GameObject highlight;
    /// <summary>
    /// Cursor marker that follows the rounded pointer. It is never parented to this object, so
    /// Reset destroys it separately instead of through the child loop.
    /// </summary>
    private GameObject blockTemplate;
    /// <summary>
    /// Renderer of blockTemplate, kept so its sprite can be swapped each frame without a
    /// GetComponent call.
    /// </summary>
    private SpriteRenderer tempRenderer;

    public Button brushBtn;
    /// <summary>
    /// Copy of the button's ColorBlock. ColorBlock is a struct, so changes to the copy show only
    /// after it is assigned back to brushBtn.colors.
    /// </summary>
    ColorBlock btnColor;
    /// <summary>
    /// Read once in Start: the pressed colour is shown as the normal colour while the mode is on,
    /// and the normal colour restores it in Reset.
    /// </summary>
    Color btnPressed;
    Color btnNormal;
    /// <summary>
    /// Every button in this list is made interactable again by Reset.
    /// </summary>
    public List<Button> allBtns;
    /// <summary>
    /// Settings panel, flipped together with the mode by OnBrush and hidden by Reset.
    /// </summary>
    public GameObject brushSettings;
    /// <summary>
    /// Shape number last passed to ChangeShape. Update redraws this shape when the area changes; 0
    /// matches no case, so nothing is drawn until a shape is chosen. ChangeShape also compares it
    /// with the new shape to decide whether the variant flips.
    /// </summary>
    int lastShape = 0;
    /// <summary>
    /// Variant flag for shapes 3 to 8, flipped when the same shape is chosen again with a true
    /// variant argument. Each shape reads it differently: the phase of a checker (3, 4), rows or
    /// columns (5), outline or filled (6 to 8).
    /// </summary>
    private bool inBetween;
    /// <summary>
    /// Receives the removals and additions of one OnAccept in a single call.
    /// </summary>
    [SerializeField]
    UndoRedo ur;


    /// <summary>
    /// Hooks the button to OnBrush and records its colours before Update starts overwriting them.
    /// </summary>
    void Start()
    {
        brushBtn.onClick.AddListener(OnBrush);
        btnPressed = brushBtn.colors.pressedColor;
        btnNormal = brushBtn.colors.normalColor;
        btnColor = brushBtn.colors;
    }

    /// <summary>
    /// Runs the brush each frame. While on, it shows the button as pressed; when the pointer is not
    /// over UI it moves the cursor, handles corner clicks and may return early. The highlight and
    /// preview refresh after that whenever both corners exist, even with the pointer over UI. While
    /// off it calls Reset every frame.
    /// </summary>
    void Update()
    {
        if (brush == true)
        {
            // Showing the pressed colour as normal and selected keeps the button looking held down
            // for as long as the mode is on.
            btnColor.normalColor = btnPressed;
            btnColor.selectedColor = btnPressed;
            brushBtn.colors = btnColor;
            // Clicks that land on UI elements are not treated as grid clicks, and the cursor stays
            // where it was.
            if (!IsPointerOverUIObject())
            {
                // The cursor shows the sprite of whichever corner the next click will set.
                if (isItPos1)
                {
                    // Created on the first frame the pointer is over the grid; later frames only
                    // change its sprite.
                    if (blockTemplate == null)
                    {
                        blockTemplate = new GameObject("Position Block Template");  //creating empty object to represent spot of pos1
                        tempRenderer = blockTemplate.AddComponent<SpriteRenderer>();
                        tempRenderer.sprite = pos1Sprite; //setting its picture
                        tempRenderer.color = new Color(1f, 1f, 1f, 0.5f); //making it transparent
                        tempRenderer.sortingOrder = 20; //moving it above checkpoints (on top)
                        // On iPhone and Android the cursor is fully transparent; it still follows
                        // the input position, so clicks behave the same.
                        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                        {
                            tempRenderer.color = new Color(1f, 1f, 1f, 0f);
                        }
                    }
                    else
                    {
                        tempRenderer.sprite = pos1Sprite;
                    }
                }
                else
                {
                    // Same set-up with the second corner's sprite; whichever branch runs first
                    // creates the single template.
                    if (blockTemplate == null)
                    {
                        blockTemplate = new GameObject("Position Block Template");
                        tempRenderer = blockTemplate.AddComponent<SpriteRenderer>();
                        tempRenderer.sprite = pos2Sprite;
                        tempRenderer.color = new Color(1f, 1f, 1f, 0.5f);
                        tempRenderer.sortingOrder = 20;
                        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                        {
                            tempRenderer.color = new Color(1f, 1f, 1f, 0f);
                        }
                    }
                    else
                    {
                        tempRenderer.sprite = pos2Sprite;
                    }
                }
                // Pointer in world units, rounded to the nearest whole cell. Mathf.Round sends
                // exact halves to the even integer, so 2.5 gives 2 and 3.5 gives 4.
                float roundedX = Mathf.Round(Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
                float roundedY = Mathf.Round(Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                // Cells outside x -39..40 and y -29..30 are ignored. Returning here ends the whole
                // Update for this frame, so the cursor keeps its last spot and the highlight and
                // preview are not refreshed until the pointer comes back.
                if (roundedX > 40 || roundedX < -39 || roundedY > 30 || roundedY < -29)
                {
                    return;
                }
                // The cursor snaps to the rounded cell every frame the pointer is inside the
                // range.
                blockTemplate.transform.position = new Vector2(roundedX, roundedY);
                // True only on the frame the left button goes down, so holding it does not keep
                // moving a corner.
                if (Input.GetMouseButtonDown(0))
                {
                    // Already rounded, so the stored corners are whole numbers.
                    Vector2 temp = blockTemplate.transform.position;
                    if (isItPos1)
                    {
                        // A first corner on the cell of the current second corner is refused and
                        // the click does nothing; the second corner is refused on the first
                        // corner's cell in the same way. The turn does not pass on, so the next
                        // click tries the same corner again.
                        if (temp == position2)
                        {
                            return;
                        }
                        // Created once, then reused by moving it.
                        if (pos1Block == null)
                        {
                            pos1Block = new GameObject("Position 1 Block");
                            SpriteRenderer rend = pos1Block.AddComponent<SpriteRenderer>();
                            rend.sprite = pos1Sprite; //setting its picture
                            // Markers sit at 19, above the preview cells (18) and the highlight
                            // (17) and below the cursor (20).
                            rend.sortingOrder = 19;
                            // As a child it is removed by Reset's child loop.
                            pos1Block.transform.parent = this.transform;
                        }
                        pos1Block.transform.position = temp; //placing it
                        // The next click sets the second corner.
                        isItPos1 = false;
                        position1 = temp;
                    }
                    else
                    {
                        if (temp == position1)
                        {
                            return;
                        }
                        if (pos2Block == null)
                        {
                            pos2Block = new GameObject("Position 2 Block");
                            SpriteRenderer rend = pos2Block.AddComponent<SpriteRenderer>();
                            rend.sprite = pos2Sprite; //setting its picture
                            rend.sortingOrder = 19;
                            pos2Block.transform.parent = this.transform;
                        }
                        pos2Block.transform.position = temp; //placing it
                        // Back to the first corner, so later clicks alternate and each moves one
                        // corner of the existing rectangle.
                        isItPos1 = true;
                        position2 = temp;
                    }
                }
            }

            // Only with both markers present is there a rectangle to highlight and fill.
            if (pos1Block != null && pos2Block != null)
            {
                // Kept to detect whether this frame's corners change the cell bounds.
                Vector2 previousMinPos = minPos;
                Vector2 previousMaxPos = maxPos;
                // Created once and then only resized and moved.
                if (highlight == null)
                {
                    highlight = new GameObject("Highlight Area");  //creating empty object to represent spot of highlight
                    SpriteRenderer rend = highlight.AddComponent<SpriteRenderer>();
                    rend.sprite = highlightSprite; //setting its picture
                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                    rend.sortingOrder = 17; //moving it above checkpoints (on top)
                    pos2Block.transform.parent = this.transform;
                }
                // Centre of the two corner cells, on a half cell when their distance is odd:
                // corners (2,3) and (5,1) give (3.5,2).
                Vector2 pos = new Vector2((position1.x + position2.x) / 2, (position1.y + position2.y) / 2);//find middle
                // Size counts cells inclusively: the same corners give (|2-5|+1, |3-1|+1) = (4,3).
                Vector2 size = new Vector2(math.abs(position1.x - position2.x) + 1, math.abs(position1.y - position2.y) + 1);
                highlight.transform.localScale = size;
                highlight.transform.position = pos;
                // Parented here each frame so Reset's child loop destroys it.
                highlight.transform.parent = this.transform;

                // Bounds come from the renderer and so depend on the sprite's own size. With a
                // one-unit sprite centred on its pivot, the example gives min (1.5,0.5) and max
                // (5.5,3.5); subtracting 1 from max and rounding both up yields cells (2,1) to
                // (5,3), the corners' inclusive range.
                minPos = new Vector2(highlight.GetComponent<SpriteRenderer>().bounds.min.x, highlight.GetComponent<SpriteRenderer>().bounds.min.y);
                maxPos = new Vector2(highlight.GetComponent<SpriteRenderer>().bounds.max.x - 1, highlight.GetComponent<SpriteRenderer>().bounds.max.y - 1);
                minPos = math.ceil(minPos);
                maxPos = math.ceil(maxPos);
                // Redraws only when the bounds change, because ChangeShape destroys and recreates
                // every preview cell. Passing false keeps the current variant.
                if (previousMinPos != minPos || previousMaxPos != maxPos)
                {
                    ChangeShape(lastShape.ToString() + ", false");
                }
            }
        }
        else
        {
            // Runs every frame while the mode is off, so anything left from the last session is
            // removed and the panel stays hidden.
            Reset();
        }
    }
    #region Setting Up Brush
    /// <summary>
    /// Leaves brush mode completely. Every child (markers, highlight, previews) and the cursor
    /// template are destroyed, the corners go back to zero and the area is emptied.
    /// </summary>
    public void Reset()
    {
        brush = false;
        btnColor.normalColor = btnNormal;
        btnColor.selectedColor = btnNormal;
        brushBtn.colors = btnColor;
        // GetComponentsInChildren returns this object's own transform first, so the first entry is
        // skipped and only descendants go: corner markers, highlight and preview cells.
        Transform[] kids = GetComponentsInChildren<Transform>();
        bool first = false;
        foreach (Transform child in kids)
        {
            if (!first)
            {
                first = true;
            }
            else
            {
                // Destroy takes effect at the end of the frame, so these objects still exist for
                // the rest of it.
                Destroy(child.gameObject);
            }
        }
        // The cursor template is not a child, so it is destroyed here.
        if (blockTemplate != null)
        {
            Destroy(blockTemplate);
        }
        position1 = Vector2.zero;
        position2 = Vector2.zero;
        // Min above max: an Accept before both corners replaces nothing, and the next area always
        // differs from this one, so Update builds its preview.
        minPos = Vector2.one;
        maxPos = Vector2.zero;
        foreach (var item in allBtns)
        {
            item.interactable = true;
        }
        brushSettings.SetActive(false);
    }
    /// <summary>
    /// Rebuilds the preview for one shape inside minPos..maxPos. The argument reads "shape,
    /// variant", e.g. "3, true": the integer picks the case, and a true variant flips inBetween
    /// only when this shape was also the last one, so picking a new shape keeps the variant and
    /// picking it again switches it. Each case calls Clear first; numbers outside 1 to 8 draw
    /// nothing and keep the old preview, yet still become lastShape.
    /// </summary>
    public void ChangeShape(string shapeAndVariant)
    {
        // A string without a comma makes split[1] throw, and parts that are not a number or a
        // boolean make the Parse calls throw.
        string[] split = shapeAndVariant.Split(',');
        int brushShape = int.Parse(split[0]);
        // bool.Parse ignores surrounding white space, so the " false" built by Update parses.
        bool inBetweenBoolean = bool.Parse(split[1]);

        switch (brushShape) //squared
        {
            // Hollow rectangle: bottom row, top row, then the left and right columns without their
            // end cells, which the rows already hold. A 3 by 3 area gives 3 + 3 + 1 + 1 = 8 cells.
            case 1:
                Clear();
                for (float i = minPos.x; i <= maxPos.x; i++)
                {
                    // The "Temp" prefix is what Clear and OnAccept look for; the rest of the name
                    // is the item's name.
                    GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                    highTemp.transform.parent = this.transform;
                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                    rend.sprite = bs.item.sprite; //setting its picture
                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                    highTemp.transform.position = new Vector2(i, minPos.y);
                }
                // On a one-row (or one-column) area the second row (or column) would repeat the
                // first one's cells, and Accept would place those pieces twice.
                for (float i = minPos.x; i <= maxPos.x && maxPos.y != minPos.y; i++)
                {
                    GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                    highTemp.transform.parent = this.transform;
                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                    rend.sprite = bs.item.sprite; //setting its picture
                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                    highTemp.transform.position = new Vector2(i, maxPos.y);
                }
                // Columns run from minPos.y + 1 to maxPos.y - 1, so on a one- or two-row area they
                // place nothing.
                for (float i = minPos.y + 1; i <= maxPos.y - 1; i++)
                {
                    GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                    highTemp.transform.parent = this.transform;
                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                    rend.sprite = bs.item.sprite; //setting its picture
                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                    highTemp.transform.position = new Vector2(minPos.x, i);
                }
                for (float i = minPos.y + 1; i <= maxPos.y - 1 && maxPos.x != minPos.x; i++)
                {
                    GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                    highTemp.transform.parent = this.transform;
                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                    rend.sprite = bs.item.sprite; //setting its picture
                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                    highTemp.transform.position = new Vector2(maxPos.x, i);
                }
                break;
            case 2: //filled
                Clear();
                // Every cell of the rectangle: a 4 by 3 area gives 12 preview cells.
                for (float i = minPos.x; i <= maxPos.x; i++)
                {
                    for (float j = minPos.y; j <= maxPos.y; j++)
                    {
                        GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                        highTemp.transform.parent = this.transform;
                        SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                        rend.sprite = bs.item.sprite; //setting its picture
                        rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                        rend.sortingOrder = 18; //moving it above checkpoints (on top)
                        highTemp.transform.position = new Vector2(i, j);
                    }
                }
                break;
            case 3: //outline checkered
                Clear();

                // Choosing this shape again with a true variant flips the phase; cases 4 to 8 use
                // the same rule.
                if (inBetweenBoolean && lastShape == brushShape)
                {
                    inBetween = !inBetween;
                }
                // The checker flips on every visited cell and is never reset between edges, so the
                // alternation follows the visiting order: top row left to right, right column
                // upward, left column upward, bottom row left to right.
                bool checker = inBetween;

                // Top row. Starting with inBetween true fills its first cell, (minPos.x,
                // maxPos.y); false leaves it empty and fills the next.
                for (float i = minPos.x; i <= maxPos.x; i++)
                {
                    if (checker == true)
                    {
                        checker = !checker;
                        GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                        highTemp.transform.parent = this.transform;
                        SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                        rend.sprite = bs.item.sprite; //setting its picture
                        rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                        rend.sortingOrder = 18; //moving it above checkpoints (on top)
                        highTemp.transform.position = new Vector2(i, maxPos.y);
                    }
                    else
                    {
                        checker = !checker;
                    }
                }
                // Right column without its corner cells, which belong to the rows.
                for (float i = minPos.y + 1; i <= maxPos.y - 1; i++)
                {
                    if (checker == true)
                    {
                        checker = !checker;
                        GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                        highTemp.transform.parent = this.transform;
                        SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                        rend.sprite = bs.item.sprite; //setting its picture
                        rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                        rend.sortingOrder = 18; //moving it above checkpoints (on top)
                        highTemp.transform.position = new Vector2(maxPos.x, i);
                    }
                    else
                    {
                        checker = !checker;
                    }
                }
                // As in the plain outline, a one-column or one-row area skips the repeated ones.
                for (float i = minPos.y + 1; i <= maxPos.y - 1 && maxPos.x != minPos.x; i++)
                {
                    if (checker == true)
                    {
                        checker = !checker;
                        GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                        highTemp.transform.parent = this.transform;
                        SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                        rend.sprite = bs.item.sprite; //setting its picture
                        rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                        rend.sortingOrder = 18; //moving it above checkpoints (on top)
                        highTemp.transform.position = new Vector2(minPos.x, i);
                    }
                    else
                    {
                        checker = !checker;
                    }
                }
                // Bottom row, skipped on a one-row area, where it would be the top row again.
                for (float i = minPos.x; i <= maxPos.x && maxPos.y != minPos.y; i++)
                {
                    if (checker == true)
                    {
                        checker = !checker;
                        GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                        highTemp.transform.parent = this.transform;
                        SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                        rend.sprite = bs.item.sprite; //setting its picture
                        rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                        rend.sortingOrder = 18; //moving it above checkpoints (on top)
                        highTemp.transform.position = new Vector2(i, minPos.y);
                    }
                    else
                    {
                        checker = !checker;
                    }
                }
                break;
            case 4: //fill checkered
                Clear();
                if (inBetweenBoolean && lastShape == brushShape)
                {
                    inBetween = !inBetween;
                }
                bool checker2 = inBetween;

                // Inside a column the checker flips once per cell, so a column of h cells flips it
                // h times. When h is odd that alone makes the next column start opposite; when h
                // is even the extra flip before each column does it, so neighbouring columns
                // always start opposite and the cells form a checkerboard.
                for (float i = minPos.x; i <= maxPos.x; i++)
                {
                    // maxPos.y - minPos.y is h - 1, so this fires when h is even. With h = 2,
                    // width 3 and inBetween false, the flip makes the checker true: the first
                    // column fills its bottom cell, the second its top cell and the third its
                    // bottom cell.
                    if ((maxPos.y - minPos.y) % 2 != 0)
                    {
                        checker2 = !checker2;
                    }

                    // Walks the column from bottom to top, filling each cell the checker is on
                    // for.
                    for (float j = minPos.y; j <= maxPos.y; j++)
                    {
                        if (checker2 == true)
                        {
                            checker2 = !checker2;
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = new Vector2(i, j);
                        }
                        else
                        {
                            checker2 = !checker2;
                        }
                    }
                }
                break;
            case 5: //filled custom
                Clear();

                if (inBetweenBoolean && lastShape == brushShape)
                {
                    inBetween = !inBetween;
                }
                // Unlike cases 3 and 4 the checker always starts false here; inBetween chooses
                // between whole rows (true) and whole columns (false).
                bool checker3 = false;

                // Columns are walked with y inside. The flip before each column fires when the
                // height h is odd and cancels the odd number of flips inside it, so every column
                // repeats one pattern and the filled cells line up as whole rows. Rows minPos.y +
                // 1, + 3 and so on are filled when h is even, rows minPos.y, + 2 and so on when h
                // is odd, so the top row is always filled.
                if (inBetween)
                {
                    for (float i = minPos.x; i <= maxPos.x; i++)
                    {
                        if ((maxPos.y - minPos.y) % 2 == 0)
                        {
                            checker3 = !checker3;
                        }

                        for (float j = minPos.y; j <= maxPos.y; j++)
                        {
                            if (checker3 == true)
                            {
                                checker3 = !checker3;
                                GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                highTemp.transform.parent = this.transform;
                                SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                rend.sprite = bs.item.sprite; //setting its picture
                                rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                highTemp.transform.position = new Vector2(i, j);
                            }
                            else
                            {
                                checker3 = !checker3;
                            }
                        }
                    }
                }
                else
                {
                    // Same walk with x and y swapped: rows are walked with x inside, giving whole
                    // columns, and the rightmost column is always filled.
                    for (float i = minPos.y; i <= maxPos.y; i++)
                    {
                        if ((maxPos.x - minPos.x) % 2 == 0)
                        {
                            checker3 = !checker3;
                        }

                        for (float j = minPos.x; j <= maxPos.x; j++)
                        {
                            if (checker3 == true)
                            {
                                checker3 = !checker3;
                                GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                highTemp.transform.parent = this.transform;
                                SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                rend.sprite = bs.item.sprite; //setting its picture
                                rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                highTemp.transform.position = new Vector2(j, i);
                            }
                            else
                            {
                                checker3 = !checker3;
                            }
                        }
                    }
                }
                break;
            case 6: //outline drawn
                Clear();
                if (inBetweenBoolean && lastShape == brushShape)
                {
                    inBetween = !inBetween;
                }
                // Shapes 6 to 8 read the variant the other way round: inBetween false gives a
                // filled figure, true only its outline.
                bool checker4 = !inBetween;

                // Apex in the middle of the top row, on a half cell when the width in cells is
                // even: x from 0 to 3 gives 1.5, which rounding in FindPoints turns into 2 at the
                // end of both edges.
                Vector2 middle = new Vector2(maxPos.x - ((maxPos.x - minPos.x) / 2), maxPos.y);
                Vector2 botRightStart = new Vector2(maxPos.x, minPos.y);
                Vector2 botLeftStart = new Vector2(minPos.x, minPos.y);

                // Sample count for FindPoints: (height - 1) times (half width - 1) plus 2, in
                // cells, raised inside FindPoints when too small. For x and y from 0 to 4: 3 * 1 +
                // 2 = 5.
                float numPoints = math.abs(middle.y - minPos.y) - 1;
                float numPoints2 = math.abs(maxPos.x - middle.x) - 1;
                float numTotalPoints = numPoints * numPoints2 + 2;
                // Both edges run from a bottom corner up to the apex, so index 0 is the corner. In
                // the 0..4 example the left edge gives (0,0), (0,1), (1,2), (2,3) and the right
                // (4,0), (4,1), (3,2), (2,3), each followed by the apex (2,4) when the last sample
                // reaches it.
                List<Vector2> botRightPoints = new List<Vector2>(FindPoints(botRightStart, middle, numTotalPoints));
                List<Vector2> botLeftPoints = new List<Vector2>(FindPoints(botLeftStart, middle, numTotalPoints));

                List<Vector2> addedPoints = new List<Vector2>();

                // Filled: pairs left and right edge points by index and fills the row between them
                // at the left point's height; the example gives rows of 5, 5, 3 and 1 cells. When
                // the right list is shorter, its indexing throws and the outer catch drops that
                // row.
                if (checker4)
                {
                    for (int i = 0; i < botLeftPoints.Count; i++)
                    {
                        try
                        {
                            for (float j = botLeftPoints[i].x; j <= botRightPoints[i].x; j++)
                            {
                                // The search through addedPoints keeps a spot from getting two
                                // preview cells, each of which OnAccept would turn into its own
                                // piece.
                                bool foundIt = false;
                                Vector2 pts = new Vector2(j, botLeftPoints[i].y);
                                try
                                {
                                    foreach (var point in addedPoints)
                                    {
                                        if (point == pts)
                                        {
                                            foundIt = true;
                                        }
                                    }
                                }
                                catch { }
                                if (!foundIt)
                                {
                                    GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                    highTemp.transform.parent = this.transform;
                                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                    rend.sprite = bs.item.sprite; //setting its picture
                                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                    highTemp.transform.position = pts;
                                    addedPoints.Add(pts);
                                }
                            }
                        }
                        catch { }
                    }
                }
                else
                {
                    // Outline: the left edge, the right edge, then the base row between their
                    // first points, each cell placed once.
                    foreach (var item2 in botLeftPoints)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints.Add(item2);
                        }
                    }
                    foreach (var item2 in botRightPoints)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints.Add(item2);
                        }
                    }
                    // Base row at the bottom corners' height, from the left corner to the right
                    // one.
                    for (float i = botLeftPoints[0].x; i <= botRightPoints[0].x; i++)
                    {
                        bool foundIt = false;
                        Vector2 pts = new Vector2(i, botLeftPoints[0].y);
                        try
                        {
                            foreach (var point in addedPoints)
                            {
                                if (point == pts)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = pts;
                            addedPoints.Add(pts);
                        }
                    }
                }
                break;

            case 7: //inverse outline drawn
                Clear();

                if (inBetweenBoolean && lastShape == brushShape)
                {
                    inBetween = !inBetween;
                }
                // Mirror of case 6: the apex is the middle of the bottom row and both edges start
                // at the top corners, so index 0 is the top row and filled rows shrink downward.
                bool checker5 = !inBetween;

                Vector2 topMiddle = new Vector2(maxPos.x - ((maxPos.x - minPos.x) / 2), minPos.y);
                Vector2 topRightStart = new Vector2(maxPos.x, maxPos.y);
                Vector2 topLeftStart = new Vector2(minPos.x, maxPos.y);

                // Full height, as in case 6.
                float numPoints5 = math.abs(maxPos.y - minPos.y) - 1;
                float numPoints6 = math.abs(maxPos.x - topMiddle.x) - 1;
                float numTotalPoints5 = numPoints5 * numPoints6 + 2;

                List<Vector2> TopLeftPoints = new List<Vector2>(FindPoints(topLeftStart, topMiddle, numTotalPoints5));
                List<Vector2> TopRightPoints = new List<Vector2>(FindPoints(topRightStart, topMiddle, numTotalPoints5));

                List<Vector2> addedPoints3 = new List<Vector2>();

                if (checker5)
                {
                    for (int i = 0; i < TopLeftPoints.Count; i++)
                    {
                        try
                        {
                            for (float j = TopLeftPoints[i].x; j <= TopRightPoints[i].x; j++)
                            {
                                bool foundIt = false;
                                Vector2 pts = new Vector2(j, TopLeftPoints[i].y);
                                try
                                {
                                    foreach (var point in addedPoints3)
                                    {
                                        if (point == pts)
                                        {
                                            foundIt = true;
                                        }
                                    }
                                }
                                catch { }
                                if (!foundIt)
                                {
                                    GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                    highTemp.transform.parent = this.transform;
                                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                    rend.sprite = bs.item.sprite; //setting its picture
                                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                    highTemp.transform.position = pts;
                                    addedPoints3.Add(pts);
                                }
                            }
                        }
                        catch { }
                    }
                }
                else
                {
                    foreach (var item2 in TopLeftPoints)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints3)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints3.Add(item2);
                        }
                    }
                    foreach (var item2 in TopRightPoints)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints3)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints3.Add(item2);
                        }
                    }
                    // Base row along the top, between the two top corners.
                    for (float i = TopLeftPoints[0].x; i <= TopRightPoints[0].x; i++)
                    {
                        bool foundIt = false;
                        Vector2 pts = new Vector2(i, TopLeftPoints[0].y);
                        try
                        {
                            foreach (var point in addedPoints3)
                            {
                                if (point == pts)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new GameObject("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = pts;
                            addedPoints3.Add(pts);
                        }
                    }
                }
                break;

            case 8: //outline
                Clear();

                if (inBetweenBoolean && lastShape == brushShape)
                {
                    inBetween = !inBetween;
                }
                bool checker6 = !inBetween;

                // Centre of the area on each axis, a half cell when that side has an even number
                // of cells; the four edge midpoints built from it are the diamond's corners.
                float tempNumXPoint = maxPos.x - ((maxPos.x - minPos.x) / 2);
                float tempNumYPoint = maxPos.y - ((maxPos.y - minPos.y) / 2);
                Vector2 topMid = new(tempNumXPoint, maxPos.y);
                Vector2 botMid = new(tempNumXPoint, minPos.y);
                Vector2 leftMid = new(minPos.x, tempNumYPoint);
                Vector2 rightMid = new(maxPos.x, tempNumYPoint);

                // Same sample count formula as case 6, using the full height and half the width.
                float numPointsY = math.abs(maxPos.y - minPos.y) - 1;
                float numPointsX = math.abs(maxPos.x - topMid.x) - 1;
                float numTotalPoints6 = numPointsY * numPointsX + 2;

                // Each edge runs from the top or bottom midpoint toward the left or right
                // midpoint, so index 0 of each list lies on the top or bottom row and later
                // indices move toward the middle row.
                List<Vector2> TopLeftPoints3 = new(FindPoints(topMid, leftMid, numTotalPoints6));
                List<Vector2> TopRightPoints3 = new(FindPoints(topMid, rightMid, numTotalPoints6));
                List<Vector2> BottomLeftPoints3 = new(FindPoints(botMid, leftMid, numTotalPoints6));
                List<Vector2> BottomRightPoints3 = new(FindPoints(botMid, rightMid, numTotalPoints6));

                List<Vector2> addedPoints4 = new();

                // Filled: columns instead of rows. For each index, the column at the top-left
                // point's x runs from the bottom-left point's y up to the top-left point's y; the
                // right half does the same with the right lists.
                if (checker6)
                {
                    for (int i = 0; i < BottomLeftPoints3.Count; i++)
                    {
                        try
                        {
                            for (float j = BottomLeftPoints3[i].y; j <= TopLeftPoints3[i].y; j++)
                            {
                                bool foundIt = false;
                                Vector2 pts = new(TopLeftPoints3[i].x, j);
                                try
                                {
                                    foreach (var point in addedPoints4)
                                    {
                                        if (point == pts)
                                        {
                                            foundIt = true;
                                        }
                                    }
                                }
                                catch { }
                                if (!foundIt)
                                {
                                    GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                    highTemp.transform.parent = this.transform;
                                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                    rend.sprite = bs.item.sprite; //setting its picture
                                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                    highTemp.transform.position = pts;
                                    addedPoints4.Add(pts);
                                }
                            }
                        }
                        catch { }
                    }

                    for (int i = 0; i < BottomRightPoints3.Count; i++)
                    {
                        try
                        {
                            for (float j = BottomRightPoints3[i].y; j <= TopRightPoints3[i].y; j++)
                            {
                                bool foundIt = false;
                                Vector2 pts = new(TopRightPoints3[i].x, j);
                                try
                                {
                                    foreach (var point in addedPoints4)
                                    {
                                        if (point == pts)
                                        {
                                            foundIt = true;
                                        }
                                    }
                                }
                                catch { }
                                if (!foundIt)
                                {
                                    GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                    highTemp.transform.parent = this.transform;
                                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                    rend.sprite = bs.item.sprite; //setting its picture
                                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                    highTemp.transform.position = pts;
                                    addedPoints4.Add(pts);
                                }
                            }
                        }
                        catch
                        {
                            // Rounding gave the bottom edge more points than the top one: the column
                            // runs up to the top edge's last point, the right corner. Cells already
                            // placed are skipped through addedPoints4.
                            for (float j = BottomRightPoints3[i].y; j <= TopRightPoints3[TopRightPoints3.Count - 1].y; j++)
                            {
                                bool foundIt = false;
                                Vector2 pts = new(TopRightPoints3[TopRightPoints3.Count - 1].x, j);
                                try
                                {
                                    foreach (var point in addedPoints4)
                                    {
                                        if (point == pts)
                                        {
                                            foundIt = true;
                                        }
                                    }
                                }
                                catch { }
                                if (!foundIt)
                                {
                                    GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                                    highTemp.transform.parent = this.transform;
                                    SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                                    rend.sprite = bs.item.sprite; //setting its picture
                                    rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                                    rend.sortingOrder = 18; //moving it above checkpoints (on top)
                                    highTemp.transform.position = pts;
                                    addedPoints4.Add(pts);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outline: the points of the four edges only, each cell placed once through
                    // addedPoints4.
                    foreach (var item2 in TopLeftPoints3)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints4)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints4.Add(item2);
                        }
                    }
                    foreach (var item2 in TopRightPoints3)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints4)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints4.Add(item2);
                        }
                    }
                    foreach (var item2 in BottomLeftPoints3)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints4)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints4.Add(item2);
                        }
                    }
                    foreach (var item2 in BottomRightPoints3)
                    {
                        bool foundIt = false;
                        try
                        {
                            foreach (var point in addedPoints4)
                            {
                                if (point == item2)
                                {
                                    foundIt = true;
                                }
                            }
                        }
                        catch { }
                        if (!foundIt)
                        {
                            GameObject highTemp = new("Temp " + bs.item.name);  //creating empty object to represent spot of highlight
                            highTemp.transform.parent = this.transform;
                            SpriteRenderer rend = highTemp.AddComponent<SpriteRenderer>();
                            rend.sprite = bs.item.sprite; //setting its picture
                            rend.color = new Color(1f, 1f, 1f, 0.25f); //making it transparent
                            rend.sortingOrder = 18; //moving it above checkpoints (on top)
                            highTemp.transform.position = item2;
                            addedPoints4.Add(item2);
                        }
                    }
                }
                break;
        }
        // Stored even for numbers no case handles, so the next redraw in Update and the next
        // variant check use it.
        lastShape = brushShape;
    }

    /// <summary>
    /// Walks the straight line from start to middle in steps of 1/number, rounds each sample to the
    /// nearest cell and keeps it unless it equals the previous kept cell. Only back-to-back repeats
    /// are dropped. Example: start (0,0), middle (2,4), number 5: samples (0.4,0.8), (0.8,1.6),
    /// (1.2,2.4), (1.6,3.2) round to (0,1), (1,2), (1,2), (2,3), and the second (1,2) is dropped.
    /// </summary>
    private List<Vector2> FindPoints(Vector2 start, Vector2 middle, float number)
    {
        List<Vector2> points = new List<Vector2>();

        // The step is 1/number. Larger numbers mean denser sampling, so fewer cells are skipped on
        // steep lines. A thin area makes the callers' count too small, zero or negative (a negative
        // step never ends the loop), so it is at least the cells the line crosses. Float
        // accumulation can make the last sample fall just short of 1. Middle is still reached when
        // rounding lands on it.
        number = Math.Max(number, Math.Max(math.abs(middle.x - start.x), math.abs(middle.y - start.y)));
        for (float i = 0; i <= 1; i += 1 / number)
        {
            Vector2 sample = Vector2.Lerp(start, middle, i);
            Vector2 rounded = new Vector2(Mathf.Round(sample.x), Mathf.Round(sample.y));
            // The first sample, start itself rounded, is always kept; later ones are compared only
            // with the last kept point.
            if (points.Count > 0)
            {
                if (points[points.Count - 1] != rounded)
                {
                    points.Add(rounded);
                }
            }
            else
            {
                points.Add(rounded);
            }
        }
        return points;
    }
    /// <summary>
    /// Destroys only the preview cells, found by their "Temp" name prefix, and leaves the corner
    /// markers and highlight, whose names do not start with it. The first entry, this object's own
    /// transform, is skipped.
    /// </summary>
    private void Clear()
    {
        Transform[] kids = GetComponentsInChildren<Transform>();
        bool first = false;
        foreach (Transform child in kids)
        {
            if (!first)
            {
                first = true;
            }
            else if (child.name.StartsWith("Temp"))
            {
                Destroy(child.gameObject);
            }
        }
    }
    #endregion
    #region Button Commands
    /// <summary>
    /// Button handler: flips the mode and the settings panel together. Turning the mode off lets
    /// the next Update call Reset, which destroys the brush objects and hides the panel.
    /// </summary>
    public void OnBrush()
    {
        brush = !brush;
        brushSettings.SetActive(!brushSettings.activeSelf);
    }
    public void LockBtn(Button btn)
    {
        btn.interactable = false;
        foreach (var item in allBtns)
        {
            item.interactable = true;
        }
    }
    /// <summary>
    /// Commits the preview. It maps the item's type to a layer number, removes every existing piece
    /// on that layer at a whole cell inside minPos..maxPos, creates one real piece per preview
    /// cell, then passes all removals and additions to ur in one call and calls Reset. The removal
    /// covers the whole rectangle, so an outline shape also clears same-layer pieces from its
    /// interior.
    /// </summary>
    public void OnAccept()
    {
        List<Action> actions = new List<Action>();
        int type;
        // The layer decides which existing pieces count as the same kind for removal and is also
        // given to the new pieces; item types not listed here all share the last value.
        if (bs.item.type == ItemType.Blocks)
        {
            type = 8;
        }
        else if (bs.item.type == ItemType.Backgrounds)
        {
            type = 10;
        }
        else if (bs.item.type == ItemType.Props)
        {
            type = 9;
        }
        else if (bs.item.type == ItemType.Wires)
        {
            type = 12;
        }
        else
        {
            type = 11;
        }
        // Children of the build system are the placed pieces; the first entry is its own transform
        // and is skipped.
        Transform[] pieces = bs.gameObject.GetComponentsInChildren<Transform>();
        bool firstChild = false;
        foreach (Transform child in pieces)
        {
            if (!firstChild)
            {
                firstChild = true;
            }
            else
            {
                // Each child is compared with every cell of the rectangle, so it is removed only
                // when its position matches a whole cell; pieces off the grid or on another layer
                // stay.
                for (float i = minPos.x; i <= maxPos.x; i++)
                {
                    for (float j = minPos.y; j <= maxPos.y; j++)
                    {
                        // The cast to Vector2 drops z, so only x and y must match, and Vector2's
                        // == tolerates tiny float differences.
                        if ((Vector2)child.position == new Vector2(i, j) && child.gameObject.layer == type)
                        {
                            // The removal action records the piece's item and position before the
                            // object is destroyed.
                            BlockSystem placedBlock = child.GetComponent<BlockSystem>();
                            actions.Add(new Action(placedBlock.item, child.position, true, false));
                            Destroy(child.gameObject);
                        }
                    }
                }
            }
        }
        // Preview cells are this object's children named with "Temp"; each becomes exactly one
        // piece.
        Transform[] kids = GetComponentsInChildren<Transform>();
        bool first = false;
        foreach (Transform child in kids)
        {
            if (!first)
            {
                first = true;
            }
            else if (child.name.StartsWith("Temp"))
            {
                // Named after the item, not with the preview prefix, so Clear never touches it;
                // its parent is the build system, where the next Accept finds it.
                GameObject tempObj = new GameObject(bs.item.name);
                tempObj.transform.position = child.position;
                tempObj.transform.parent = bs.gameObject.transform;
                SpriteRenderer rend = tempObj.AddComponent<SpriteRenderer>();
                rend.sprite = child.GetComponent<SpriteRenderer>().sprite;
                tempObj.layer = type;
                // Sorting order switches from the preview's 18 to the item's own ZIndex.
                rend.sortingOrder = bs.item.ZIndex;
                tempObj.AddComponent<BoxCollider2D>();
                tempObj.AddComponent<BlockSystem>();
                // Each new piece gets its own Items instance carrying the sprite, type, ZIndex and
                // name, and the add action refers to that instance.
                Items tempItem = ScriptableObject.CreateInstance<Items>();
                tempItem.sprite = child.GetComponent<SpriteRenderer>().sprite;
                tempItem.type = bs.item.type;
                tempItem.ZIndex = bs.item.ZIndex;
                tempItem.name = bs.item.name;
                tempObj.GetComponent<BlockSystem>().item = tempItem;
                actions.Add(new Action(tempItem, tempObj.transform.position, false, true));

            }
        }

        // Removals were added before additions, so the list holds them in that order.
        ur.AddData(actions, true);
        // Ends the mode and destroys the markers, highlight and preview cells.
        Reset();
    }

    #endregion

    /// <summary>
    /// True when any raycaster of the current EventSystem reports a hit at the mouse position;
    /// Update uses it to keep clicks on UI from reaching the grid.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
