/*
 * Keeps a row of sprite-variant buttons in step with the build system's selected item. Whenever
 * the item changes, it destroys the old buttons and builds one SwitchHandler button for the item's
 * own sprite, plus one for each variant found in Resources. Number keys 1 to 6, or their
 * configured hotkeys, press the matching button by position while the planner's input field is not
 * focused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Switcher : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;

    private Sprite alt;
    private List<Sprite> alts = new List<Sprite>();
    private List<GameObject> objs = new List<GameObject>();

    [SerializeField]
    private BuildSystem buildSystem;
    private Items current;

    public PlannerMenu menu;

    void Start()
    {
        current = buildSystem.item;
        Switch();
    }

    void Update()
    {
        if (current != buildSystem.item)
        {
            current = buildSystem.item;
            Switch();
        }

        if (!menu.inputFocused)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(Hotkeys.hotkeys.alt1))
            {
                // Pressing a key beyond the number of buttons indexes past the list, and the empty
                // catch ignores that. The else-if chain handles only one key per frame, with the
                // lowest number first.
                try { objs[0].GetComponent<SwitchHandler>().ChangeSprite(); } catch { }
            }

            else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(Hotkeys.hotkeys.alt2))
            {
                try { objs[1].GetComponent<SwitchHandler>().ChangeSprite(); } catch { }
            }

            else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(Hotkeys.hotkeys.alt3))
            {
                try { objs[2].GetComponent<SwitchHandler>().ChangeSprite(); } catch { }
            }

            else if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(Hotkeys.hotkeys.alt4))
            {
                try { objs[3].GetComponent<SwitchHandler>().ChangeSprite(); } catch { }
            }

            else if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(Hotkeys.hotkeys.alt5))
            {
                try { objs[4].GetComponent<SwitchHandler>().ChangeSprite(); } catch { }
            }

            else if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(Hotkeys.hotkeys.alt6))
            {
                try { objs[5].GetComponent<SwitchHandler>().ChangeSprite(); } catch { }
            }
        }
    }

    //EWWWWWWWWWWWWWWWWWWWWWWWWW
    void Switch()
    {
        // With no item selected, the previous buttons stay as they are.
        if (current == null)
        {
            return;
        }

        if (objs != null)
        {
            foreach (GameObject obj in objs)
                Destroy(obj);

            objs.Clear();
        }

        for (int i = 0; i < 6; i++)
        {
            if (i == 0)
            {
                alts.Add(current.sprite);
            }
            else
            {
                // Variants are named after the item plus a suffix from 1 to 5. Missing ones are
                // skipped, so button positions close up: if only suffix 3 exists, it sits at index
                // 1 and is reached with key 2.
                alt = Resources.Load<Sprite>("Planner/Switch/" + current.name + " " + i);

                if (alt != null)
                    alts.Add(alt);
            }
        }

        foreach (Sprite sprite in alts)
        {
            GameObject temp = Instantiate(prefab, Vector3.zero, Quaternion.identity, transform);

            temp.name = sprite.name;
            temp.AddComponent<SwitchHandler>();
            SwitchHandler script = temp.GetComponent<SwitchHandler>();

            script.sprite = sprite;
            script.buildSystem = buildSystem;
            objs.Add(temp);
        }

        // The list is cleared so the next Switch starts from an empty list.
        alts.Clear();
    }
}
