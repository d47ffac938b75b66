/*
 * Runs an on-screen keypad calculator that sums weighted counts from five lists of number fields,
 * one list per gem. Start wires each keypad button to a handler, and each handler edits only the
 * text of the field or fields named by lastActive. Update does everything else on every frame: it
 * sizes the keypad and gem columns from the safe area, then fills empty fields with "0", records
 * the focused field, cuts fields to five characters, and finally parses every field and writes the
 * sum to total. lastActive is the only state the handlers share with Update.
 */
using TMPro;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Unity.Mathematics;

/// <summary>
/// Holds no running total of its own: the field texts are the whole state, and total is rebuilt
/// from them on every Update.
/// </summary>
public class MiningCal : MonoBehaviour
{
    /// <summary>
    /// Keypad grid; Update sets its cells to a square size taken from the safe area.
    /// </summary>
    [SerializeField] private GridLayoutGroup grid; 
    [SerializeField] private Button btnAC; 
    [SerializeField] private Button btnC; 
    [SerializeField] private Button btnDel;
    [SerializeField] private Button btn1; 
    [SerializeField] private Button btn2; 
    [SerializeField] private Button btn3; 
    [SerializeField] private Button btn4; 
    [SerializeField] private Button btn5; 
    [SerializeField] private Button btn6; 
    [SerializeField] private Button btn7; 
    [SerializeField] private Button btn8; 
    [SerializeField] private Button btn9; 
    [SerializeField] private Button btn0; 
    /// <summary>
    /// Double-zero key, sized in Update to two keypad cells plus 10 units and placed midway between
    /// btn8 and btn9.
    /// </summary>
    [SerializeField] private Button btn00;
    /// <summary>
    /// Each gem list needs at least five fields, because Cal reads indexes 0 to 4, while the other
    /// methods loop over every entry.
    /// </summary>
    [SerializeField] private List<TMP_InputField> topaz; 
    [SerializeField] private List<TMP_InputField> emerald; 
    [SerializeField] private List<TMP_InputField> sapphire; 
    [SerializeField] private List<TMP_InputField> ruby; 
    [SerializeField] private List<TMP_InputField> diamond; 
    /// <summary>
    /// Label that Cal overwrites with "Total: " followed by the sum.
    /// </summary>
    [SerializeField] private TMP_Text total;
    /// <summary>
    /// Name of the most recently focused field; keypad handlers edit every field in all five lists
    /// whose name equals it. It is null until a field gains focus, so before that no field matches
    /// and the keypad changes nothing.
    /// </summary>
    private string lastActive;

    //gem size adj
    [SerializeField] private RectTransform gemPanel;
    [SerializeField] private GridLayoutGroup gemGrid;
    /// <summary>
    /// Each of these lists needs at least two grids, because Update sizes index 0 as a 20-high row
    /// and index 1 as a 40-high row.
    /// </summary>
    [SerializeField] private List<GridLayoutGroup> topazGrids;
    [SerializeField] private List<GridLayoutGroup> emeraldGrids;
    [SerializeField] private List<GridLayoutGroup> sapphireGrids;
    [SerializeField] private List<GridLayoutGroup> rubyGrids;
    [SerializeField] private List<GridLayoutGroup> diamondGrids;
    /// <summary>
    /// Hidden in the narrowest layout; in wider ones even indices are drawn at half scale and odd
    /// ones at half scale mirrored horizontally.
    /// </summary>
    [SerializeField] private List<GameObject> gemIcons;

    /// <summary>
    /// Registers each keypad button with its handler once; the handlers only edit field text and
    /// leave validation and the total to Update.
    /// </summary>
    void Start()
    {
        btnAC.onClick.AddListener(ClickAC);
        btnC.onClick.AddListener(ClickC);
        btnDel.onClick.AddListener(ClickDel);
        
        // Click1 to Click9 differ only in the digit they add.
        btn1.onClick.AddListener(Click1);
        btn2.onClick.AddListener(Click2);
        btn3.onClick.AddListener(Click3);
        btn4.onClick.AddListener(Click4);
        btn5.onClick.AddListener(Click5);
        btn6.onClick.AddListener(Click6);
        btn7.onClick.AddListener(Click7);
        btn8.onClick.AddListener(Click8);
        btn9.onClick.AddListener(Click9);
        
        // 0 and 00 have separate handlers because they leave a field that holds exactly "0"
        // unchanged instead of replacing it.
        btn0.onClick.AddListener(Click0);
        btn00.onClick.AddListener(Click00);
    }
    /// <summary>
    /// Recomputes layout and the total on every frame rather than on events, so a resize, rotation
    /// or new digit shows up on the next frame.
    /// </summary>
    void Update()
    {
        // Every keypad size below is derived from this rect.
        Rect safeArea = SafeArea.ins.GetSafeArea();
        float safeWidth = safeArea.width;
        float safeHeight = safeArea.height;
        // ratio stays 0 on other platforms, so there the divisors are 7 to 10.
        int ratio = 0;
        // On iPhone and Android the safe area's width and height are swapped before the
        // breakpoints are checked, and 20 is added to every divisor, which gives much smaller
        // keys. Example: a 1080 by 2340 safe area becomes safeWidth 2340 and safeHeight 1080,
        // falls in the widest band, and gets cells of 1080 / (7 + 20) = 40 units.
        if ((Application.platform == RuntimePlatform.IPhonePlayer)||((Application.platform == RuntimePlatform.Android)))
        {
            safeWidth = safeArea.height;
            safeHeight = safeArea.width;
            ratio = 20;
        }
        // Breakpoints on safeWidth: up to 800 divides safeHeight by 10, 801 to 1024 by 9, 1025 to
        // 1280 by 8, and anything wider by 7, each plus ratio, so wider screens get larger keys
        // relative to their height.
        if(safeWidth <= 800)
        {
            // Cells are square. Example on desktop: a safe area 800 wide and 600 high gives 600 /
            // 10 = 60-unit keys.
            grid.cellSize = new Vector2(safeHeight / (10 + ratio), safeHeight / (10 + ratio));
            // btn00 is one cell high and two cells wide plus 10 units; with 60-unit cells that is
            // 130 by 60.
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2(safeHeight / (10 + ratio) * 2 + 10, safeHeight / (10 + ratio));
            for (int i = 0; i < gemIcons.Count; i++)
            {
                gemIcons[i].SetActive(false);
            }
        }
        else if((safeWidth <= 1024) && (safeWidth > 800))
        {
            // Example: a 1000-wide, 700-high desktop safe area lands here and gets keys of 700 / 9
            // ≈ 77.8 units and a btn00 about 165.6 wide.
            grid.cellSize = new Vector2(safeHeight / (9 + ratio), safeHeight / (9 + ratio));
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2(safeHeight / (9 + ratio) * 2 + 10, safeHeight / (9 + ratio));
            for (int i = 0; i < gemIcons.Count; i++)
            {
                gemIcons[i].SetActive(true);
                // Even icons sit at half scale, shifted right by half their rect width; odd icons
                // use a negative x scale, which mirrors them, and sit at the anchor origin.
                if(i % 2 == 0)
                {
                    gemIcons[i].GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
                    // rect.width is measured before localScale is applied, so the shift is half
                    // the unscaled width and not half the drawn width.
                    gemIcons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(gemIcons[i].GetComponent<RectTransform>().rect.width / 2, 0); 
                }
                else
                {
                    gemIcons[i].GetComponent<RectTransform>().localScale = new Vector2(-0.5f, 0.5f);
                    gemIcons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                }
            }
        }
        else if((safeWidth <= 1280) && (safeWidth > 1024))
        {
            // Same icon handling as the band above, with divisor 8: a 1200-wide, 900-high safe
            // area gets 112.5-unit keys.
            grid.cellSize = new Vector2(safeHeight / (8 + ratio), safeHeight / (8 + ratio));
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2(safeHeight / (8 + ratio) * 2 + 10, safeHeight / (8 + ratio));
            for (int i = 0; i < gemIcons.Count; i++)
            {
                gemIcons[i].SetActive(true);
                if (i % 2 == 0)
                {
                    gemIcons[i].GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
                    gemIcons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(gemIcons[i].GetComponent<RectTransform>().rect.width / 2, 0);
                }
                else
                {
                    gemIcons[i].GetComponent<RectTransform>().localScale = new Vector2(-0.5f, 0.5f);
                    gemIcons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                }
            }
        }
        else
        {
            // The widest layout shows the gem icons again but leaves their scale and position as
            // they are, so any size set by a narrower layout stays in place.
            grid.cellSize = new Vector2(safeHeight / (7 + ratio), safeHeight / (7 + ratio));
            // Example: a 1920 by 1080 desktop safe area gives keys of 1080 / 7 ≈ 154.3 units and a
            // btn00 about 318.6 wide.
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2(safeHeight / (7 + ratio) * 2 + 10, safeHeight / (7 + ratio));
            for (int i = 0; i < gemIcons.Count; i++)
            {
                gemIcons[i].SetActive(true);
            }
        }

        // btn00 is placed on btn0's row, horizontally midway between btn8 and btn9, so its
        // two-cell width spans those two columns. Example: btn8 at x 100 and btn9 at x 300 put
        // btn00 at x 200.
        float btn8X, btn9X, btn00X, btn00Y;
        btn8X = btn8.GetComponent<RectTransform>().anchoredPosition.x;
        btn9X = btn9.GetComponent<RectTransform>().anchoredPosition.x;
        btn00X = btn8X + (btn9X - btn8X) / 2;
        btn00Y = btn0.GetComponent<RectTransform>().anchoredPosition.y;
        btn00.GetComponent<RectTransform>().anchoredPosition = new Vector2(btn00X, btn00Y);

        //gem size adj
        gemGrid.cellSize = new Vector2(gemPanel.rect.width, 150);
        float columnsWidth;
        // The panel width minus 26 and 60 units is shared equally by five columns. Example: a
        // 586-wide panel leaves 500, so each column cell is 100 wide.
        columnsWidth = gemPanel.rect.width - 26 - 60;
        // For every gem, row 0 cells are 20 high and row 1 cells are 40 high, with the same column
        // width.
        topazGrids[0].cellSize = new Vector2(columnsWidth/5, 20);
        topazGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);
        emeraldGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        emeraldGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);
        sapphireGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        sapphireGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);
        rubyGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        rubyGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);
        diamondGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        diamondGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        // Order matters: InputReset turns empty text into "0" and InputCap cuts text to five
        // characters before Cal parses every field, so Cal reads only text that has been through
        // both. LastInput runs before the next frame's clicks, so those clicks target the field
        // focused now.
        InputReset();
        LastInput();
        InputCap();
        Cal();
    }

    /// <summary>
    /// Writes "0" into each empty field of all five lists; any other text, such as "007" or "12",
    /// stays as it is. Empty text comes from a user erasing a field or from ClickDel removing its
    /// last character.
    /// </summary>
    private void InputReset()
    {
        foreach (var item in topaz)
        {
            if (item.text == "")
            {
                item.text = "0";
            }
        }
        foreach (var item in emerald)
        {
            if (item.text == "")
            {
                item.text = "0";
            }
        }
        foreach (var item in sapphire)
        {
            if (item.text == "")
            {
                item.text = "0";
            }
        }
        foreach (var item in ruby)
        {
            if (item.text == "")
            {
                item.text = "0";
            }
        }
        foreach (var item in diamond)
        {
            if (item.text == "")
            {
                item.text = "0";
            }
        }
    }

    /// <summary>
    /// Sets every field in all five lists to "0", so the next Cal shows "Total: 0".
    /// </summary>
    private void ClickAC()
    {
        foreach (var item in topaz)
        {
            item.text = "0";
        }
        foreach (var item in emerald)
        {
            item.text = "0";
        }
        foreach (var item in sapphire)
        {
            item.text = "0";
        }
        foreach (var item in ruby)
        {
            item.text = "0";
        }
        foreach (var item in diamond)
        {
            item.text = "0";
        }
    }

    /// <summary>
    /// Sets only fields named lastActive to "0"; all five lists are searched, so a name shared
    /// across lists clears each matching field.
    /// </summary>
    private void ClickC()
    {
        foreach (var item in topaz)
        {
            if(item.name == lastActive)
            {
                item.text = "0";
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                item.text = "0";
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                item.text = "0";
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                item.text = "0";
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                item.text = "0";
            }
        }
    }

    /// <summary>
    /// Appends the digit to each field named lastActive, except that a field holding exactly "0" is
    /// replaced so no leading zero builds up. Examples: "0" becomes "1" and "25" becomes "251". A
    /// field already five characters long grows to six here, and InputCap cuts it back in Update.
    /// </summary>
    private void Click1()
    {
        string text = "1";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if(item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule as Click1 with "2": "0" becomes "2" and "40" becomes "402".
    /// </summary>
    private void Click2()
    {
        string text = "2";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "3": "0" becomes "3" and "12" becomes "123".
    /// </summary>
    private void Click3()
    {
        string text = "3";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "4": "0" becomes "4" and "9" becomes "94".
    /// </summary>
    private void Click4()
    {
        string text = "4";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if(item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "5": "0" becomes "5" and "10" becomes "105".
    /// </summary>
    private void Click5()
    {
        string text = "5";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "6": "0" becomes "6" and "7" becomes "76".
    /// </summary>
    private void Click6()
    {
        string text = "6";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "7": "0" becomes "7" and "30" becomes "307".
    /// </summary>
    private void Click7()
    {
        string text = "7";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "8": "0" becomes "8" and "2" becomes "28".
    /// </summary>
    private void Click8()
    {
        string text = "8";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// Same rule with "9": "0" becomes "9" and "99" becomes "999".
    /// </summary>
    private void Click9()
    {
        string text = "9";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }

    /// <summary>
    /// A field holding "0" is set to "0" again, so it stays a single zero, while "3" becomes "30".
    /// </summary>
    private void Click0()
    {
        string text = "0";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = text;
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }
    /// <summary>
    /// Appends two zeros, except that a field holding "0" stays "0". Examples: "7" becomes "700";
    /// "1234" becomes "123400", which InputCap then cuts to "12340".
    /// </summary>
    private void Click00()
    {
        string text = "00";

        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = "0";
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = "0";
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = "0";
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = "0";
                }
                else
                {
                    item.text += text;
                }
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                if (item.text == "0")
                {
                    item.text = "0";
                }
                else
                {
                    item.text += text;
                }
            }
        }
    }
    /// <summary>
    /// Removes the last character of each field named lastActive. Deleting from a one-character
    /// field such as "5" or "0" leaves "", which InputReset turns back into "0" before Cal parses
    /// it.
    /// </summary>
    private void ClickDel()
    {
        foreach (var item in topaz)
        {
            if (item.name == lastActive)
            {
                item.text = item.text.Remove(item.text.Length - 1);
            }
        }
        foreach (var item in emerald)
        {
            if (item.name == lastActive)
            {
                item.text = item.text.Remove(item.text.Length - 1);
            }
        }
        foreach (var item in sapphire)
        {
            if (item.name == lastActive)
            {
                item.text = item.text.Remove(item.text.Length - 1);
            }
        }
        foreach (var item in ruby)
        {
            if (item.name == lastActive)
            {
                item.text = item.text.Remove(item.text.Length - 1);
            }
        }
        foreach (var item in diamond)
        {
            if (item.name == lastActive)
            {
                item.text = item.text.Remove(item.text.Length - 1);
            }
        }
    }

    /// <summary>
    /// Stores the name of a focused field in lastActive, checking topaz, emerald, sapphire, ruby
    /// and diamond in that order, so if more than one reports focus the last one checked wins. When
    /// no field is focused, lastActive keeps its previous value, so keypad buttons go on editing
    /// the field that was focused last.
    /// </summary>
    private void LastInput()
    {
        foreach (var item in topaz)
        {
            if (item.isFocused == true)
            {
                lastActive = item.name;
            }
        }

        foreach (var item in emerald)
        {
            if (item.isFocused == true)
            {
                lastActive = item.name;
            }
        }

        foreach (var item in sapphire)
        {
            if (item.isFocused == true)
            {
                lastActive = item.name;
            }
        }

        foreach (var item in ruby)
        {
            if (item.isFocused == true)
            {
                lastActive = item.name;
            }
        }

        foreach (var item in diamond)
        {
            if (item.isFocused == true)
            {
                lastActive = item.name;
            }
        }
    }

    /// <summary>
    /// Turns the field's component off; its text stays in place, and Cal still reads it.
    /// </summary>
    public void OffInput(TMP_InputField input)
    {
        input.enabled = false;
    }
    
    /// <summary>
    /// Turns the field back on and activates it, giving it focus so LastInput can record its name
    /// on a following Update.
    /// </summary>
    public void OnInput(TMP_InputField input)
    {
        input.enabled = true;
        input.ActivateInputField();
    }

    /// <summary>
    /// Each gem's five fields are weighted by the gem's base value times 1, 2, 4, 10 and 30, with
    /// bases 3 for topaz, 5 for emerald, 10 for sapphire, 20 for ruby and 30 for diamond. Example:
    /// topaz[2] = "4" adds 48 and diamond[4] = "1" adds 900, so those two alone show "Total: 948".
    /// </summary>
    private void Cal()
    {
        // With every field cut to five digits the sum is at most 99999 × 3196, the total of all 25
        // weights, which is 319,596,804 and fits easily in a long.
        long result = 0;
        
        //Topaz
        result += long.Parse(topaz[0].text) * 3;
        // Topaz weights are 3, 6, 12, 30 and 90; the lists below follow the same 1, 2, 4, 10, 30
        // steps.
        result += long.Parse(topaz[1].text) * 6;
        result += long.Parse(topaz[2].text) * 12;
        result += long.Parse(topaz[3].text) * 30;
        result += long.Parse(topaz[4].text) * 90;

        //Emerald
        result += long.Parse(emerald[0].text) * 5;
        result += long.Parse(emerald[1].text) * 10;
        result += long.Parse(emerald[2].text) * 20;
        result += long.Parse(emerald[3].text) * 50;
        result += long.Parse(emerald[4].text) * 150;

        //Sapphire
        result += long.Parse(sapphire[0].text) * 10;
        result += long.Parse(sapphire[1].text) * 20;
        result += long.Parse(sapphire[2].text) * 40;
        result += long.Parse(sapphire[3].text) * 100;
        result += long.Parse(sapphire[4].text) * 300;

        //Ruby
        result += long.Parse(ruby[0].text) * 20;
        result += long.Parse(ruby[1].text) * 40;
        result += long.Parse(ruby[2].text) * 80;
        result += long.Parse(ruby[3].text) * 200;
        result += long.Parse(ruby[4].text) * 600;

        //Diamond
        result += long.Parse(diamond[0].text) * 30;
        result += long.Parse(diamond[1].text) * 60;
        result += long.Parse(diamond[2].text) * 120;
        result += long.Parse(diamond[3].text) * 300;
        result += long.Parse(diamond[4].text) * 900;



        // Rewritten on every Update, so the label follows the field text within one frame.
        total.text = "Total: " + result.ToString();
    }

    /// <summary>
    /// Keeps only the first five characters of any longer field text, so "123456" becomes "12345";
    /// shorter text is untouched. For digit text this caps each field at 99999.
    /// </summary>
    private void InputCap()
    {
        foreach (var item in topaz)
        {
            if(item.text.Length > 5)
            {
                item.text = item.text.Remove(5);
            }
        }
        foreach (var item in emerald)
        {
            if (item.text.Length > 5)
            {
                item.text = item.text.Remove(5);
            }
        }
        foreach (var item in sapphire)
        {
            if (item.text.Length > 5)
            {
                item.text = item.text.Remove(5);
            }
        }
        foreach (var item in ruby)
        {
            if (item.text.Length > 5)
            {
                item.text = item.text.Remove(5);
            }
        }
        foreach (var item in diamond)
        {
            if (item.text.Length > 5)
            {
                item.text = item.text.Remove(5);
            }
        }
    }
}
