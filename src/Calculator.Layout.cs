/*
 * Resizes the keypad and the fish panel every frame from the safe area, then drives the per-frame
 * input cycle. Update reads the safe rectangle, and on Android and iPhone it swaps width and
 * height and adds 20 to every divisor. It then picks a keypad cell size and icon arrangement from
 * the width band, places the double-zero key, and sizes each fish's two column grids. It ends by
 * calling InputReset, LastInput, InputCap and Cal in that order, so empty fields become "0" before
 * anything parses them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Calculator : MonoBehaviour
{
    /// <summary>
    /// Keypad grid whose square cell side is the height divided by a band-dependent count.
    /// </summary>
    [SerializeField] GridLayoutGroup grid;

    [SerializeField] RectTransform fishPanel;
    [SerializeField] GridLayoutGroup fishGrid;

    /// <summary>
    /// Each list needs at least two grids: index 0 gets 20-high cells and index 1 gets 40-high
    /// cells, both five columns wide.
    /// </summary>
    [SerializeField] List<GridLayoutGroup> dumbFishGrids;
    [SerializeField] List<GridLayoutGroup> kingFishGrids;
    [SerializeField] List<GridLayoutGroup> herringGrids;
    [SerializeField] List<GridLayoutGroup> goldFishGrids;
    [SerializeField] List<GridLayoutGroup> butterflyFishGrids;
    [SerializeField] List<GridLayoutGroup> halibutGrids;
    [SerializeField] List<GridLayoutGroup> carpGrids;
    [SerializeField] List<GridLayoutGroup> seaAnglerGrids;
    [SerializeField] List<GridLayoutGroup> piranhaGrids;
    [SerializeField] List<GridLayoutGroup> tunaGrids;
    [SerializeField] List<GridLayoutGroup> acidPufferGrids;
    [SerializeField] List<GridLayoutGroup> crabGrids;

    /// <summary>
    /// Runs every frame, so rotation or window resizing is picked up without any event.
    /// </summary>
    void Update()
    {
        Rect safebox = SafeArea.ins.GetSafeArea();

        float w = safebox.width;
        float h = safebox.height;
        int notch = 0;

        // On phones the safe rectangle's sides are swapped and 20 is added to the divisor. For a
        // 2000 × 1000 safe area, w becomes 1000 and h 2000, the 800–1024 band applies, and the
        // cell side is 2000 / 29 ≈ 69.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            w = safebox.height;
            h = safebox.width;
            notch = 20;
        }

        // Bands by w: up to 800 uses 10 cells per height and hides the icons, up to 1024 uses 9,
        // up to 1280 uses 8, and anything wider uses 7.
        if(w <= 800)
        {
            grid.cellSize = new Vector2(h / (10 + notch), h / (10 + notch));
            // The double-zero key is two cells wide plus 10 units and one cell high.
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2((h / (10 + notch)) * 2 + 10, h / (10 + notch));
            for (int i = 0; i < fishIcons.Count; i++)
            {
                fishIcons[i].SetActive(false);
            }
        }
        else if(1024 >= w && w > 800)
        {
            grid.cellSize = new Vector2(h / (9 + notch), h / (9 + notch));
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2((h / (9 + notch)) * 2 + 10, h / (9 + notch));
            for (int i = 0; i < fishIcons.Count; i++)
            {
                fishIcons[i].SetActive(true);
                RectTransform icon = fishIcons[i].GetComponent<RectTransform>();
                // Even-indexed icons are halved and shifted right by half their rect width. Odd
                // ones are halved, mirrored horizontally by the negative x scale, and kept at the
                // anchor.
                if (i % 2 == 0)
                {
                    icon.localScale = new Vector2(0.5f, 0.5f);
                    icon.anchoredPosition = new Vector2(icon.rect.width / 2, 0);
                }
                else
                {
                    icon.localScale = new Vector2(-0.5f, 0.5f);
                    icon.anchoredPosition = new Vector2(0, 0);
                }
            }
        }
        else if (1280 >= w && w > 1024)
        {
            grid.cellSize = new Vector2(h / (8 + notch), h / (8 + notch));
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2((h / (8 + notch)) * 2 + 10, h / (8 + notch));
            for (int i = 0; i < fishIcons.Count; i++)
            {
                fishIcons[i].SetActive(true);
                RectTransform icon = fishIcons[i].GetComponent<RectTransform>();
                if (i % 2 == 0)
                {
                    icon.localScale = new Vector2(0.5f, 0.5f);
                    icon.anchoredPosition = new Vector2(icon.rect.width / 2, 0);
                }
                else
                {
                    icon.localScale = new Vector2(-0.5f, 0.5f);
                    icon.anchoredPosition = new Vector2(0, 0);
                }
            }
        }
        else
        {
            grid.cellSize = new Vector2(h / (7 + notch), h / (7 + notch));
            // With h = 900 on desktop a cell is 900 / 7 ≈ 128.6, so the double-zero key is about
            // 267.1 wide.
            btn00.GetComponent<RectTransform>().sizeDelta = new Vector2((h / (7 + notch)) * 2 + 10, h / (7 + notch));
            // Icons are only re-shown here; their scale and position stay as the last middle band
            // left them.
            for (int i = 0; i < fishIcons.Count; i++)
            {
                fishIcons[i].SetActive(true);
            }
        }

        float btn8X = btn8.GetComponent<RectTransform>().anchoredPosition.x;
        float btn9X = btn9.GetComponent<RectTransform>().anchoredPosition.x;
        // Centres the double-zero key midway between the 8 and 9 keys on the 0 key's row; for
        // example, x values of 100 and 200 put it at 150.
        float btn00X = btn8X + ((btn9X - btn8X) / 2);
        float btn00Y = btn0.GetComponent<RectTransform>().anchoredPosition.y;

        btn00.GetComponent<RectTransform>().anchoredPosition = new Vector2(btn00X, btn00Y);

        fishGrid.cellSize = new Vector2(fishPanel.rect.width, 150);

        // Panel width less 26 and 60 units is split into five equal columns, matching the five
        // fields per fish that Cal reads; a 386-wide panel gives 300 / 5 = 60 per column.
        float columnsWidth = fishPanel.rect.width - 26 - 60;
        dumbFishGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        dumbFishGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        kingFishGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        kingFishGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        herringGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        herringGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        goldFishGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        goldFishGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        butterflyFishGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        butterflyFishGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        halibutGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        halibutGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        carpGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        carpGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        seaAnglerGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        seaAnglerGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        piranhaGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        piranhaGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        tunaGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        tunaGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        acidPufferGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        acidPufferGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        crabGrids[0].cellSize = new Vector2(columnsWidth / 5, 20);
        crabGrids[1].cellSize = new Vector2(columnsWidth / 5, 40);

        // Order matters: InputReset must precede Cal, whose long.Parse needs non-empty text, and
        // InputCap precedes Cal so the totals use the trimmed values.
        InputReset();
        LastInput();
        InputCap();
        Cal();
    }

    /// <summary>
    /// Writes "0" into every empty field, e.g. after ClickDel removes the last digit or the user
    /// clears a field.
    /// </summary>
    void InputReset()
    {
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.text == "")
                {
                    input.text = "0";
                }
            }
        }
    }
}
