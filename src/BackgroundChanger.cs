/*
 * Shows one background from a list and hides the one shown before it. It also keeps a set of
 * buttons so that only the last one clicked is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BackgroundChanger : MonoBehaviour
{
    [SerializeField]
    private List<Transform> backgrounds;
    public int current = 0;

    public List<Button> buttons;

    public void Change(int value)
    {
        for(int i = 0; i < backgrounds.Count; i++)
        {
            // Only an in-range index different from current changes anything. For example, with
            // current 0, Change(2) shows index 2, hides index 0 and sets current to 2.
            if (i == value && i != current)
            {
                backgrounds[i].gameObject.SetActive(true);
                backgrounds[current].gameObject.SetActive(false);
                current = i;
            }
        }
    }

    public void ChangeInteract(Button btn)
    {
        foreach(Button button in buttons)
        {
            if (!button.interactable)
            {
                button.interactable = true;
            }
        }

        // Every listed button is re-enabled first, so the one passed in ends up as the only
        // disabled button.
        btn.interactable = false;
    }
}
