/*
 * Acts as one variant button created by Switcher. It shows its sprite, writes that sprite onto the
 * selected item when clicked, and leaves remove mode. It stays disabled while the item already
 * uses this sprite, unless remove mode is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchHandler : MonoBehaviour
{
    [HideInInspector]
    public Sprite sprite;
    private Image img;
    private Button btn;
    [HideInInspector]
    public BuildSystem buildSystem;

    void Start()
    {
        Image[] imgs = GetComponentsInChildren<Image>();
        // The last Image in the hierarchy search order is used as the icon.
        img = imgs[imgs.Length - 1];
        img.sprite = sprite;

        btn = GetComponentInChildren<Button>();

        if (buildSystem.item.name == name)
        {
            btn.interactable = false;
        }

        btn.onClick.AddListener(ChangeSprite);
    }

    private void Update()
    {
        if (buildSystem.item.sprite == sprite)
        {
            if (buildSystem.remove)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }
        else if (!btn.interactable)
        {
            btn.interactable = true;
        }
    }

    public void ChangeSprite()
    {
        buildSystem.item.sprite = sprite;

        if (buildSystem.remove)
        {
            buildSystem.remove = false;
        }
    }
}
