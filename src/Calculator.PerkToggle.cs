/*
 * Shows or hides the perk rows, using the toggle button's own label as the state: "-" means shown
 * and "+" means hidden. Hiding moves the total box to y 0 and the fish box bottom offset to 50;
 * showing restores 100 and 150. Any other label leaves everything unchanged.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public partial class Calculator : MonoBehaviour
{
    [SerializeField] GameObject totalBox;
    [SerializeField] GameObject fishBox;

    [SerializeField] List<GameObject> perkBox;
    [SerializeField] TMP_Text toggleBtnText;

    public void PerkToggle()
    {
        if (toggleBtnText.text == "-")
        {
            foreach (var item in perkBox)
            {
                item.SetActive(false);
            }
            totalBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            fishBox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 50);
            toggleBtnText.text = "+";
        }
        else if (toggleBtnText.text == "+")
        {
            foreach (var item in perkBox)
            {
                item.SetActive(true);
            }
            totalBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
            fishBox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 150);
            toggleBtnText.text = "-";
        }
    }
}
