/*
 * Colors a dropdown item's label every frame: selected while its toggle is on, the original color
 * otherwise.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DropdownCheck : MonoBehaviour
{
    [SerializeField]
    private Toggle itemToggle;
    [SerializeField]
    private TMP_Text text;

    [SerializeField]
    private Color ori;
    [SerializeField]
    private Color selected;

    private void Update()
    {
        if (itemToggle.isOn)
        {
            text.color = selected;
        }
        else
        {
            text.color = ori;
        }
    }
}
