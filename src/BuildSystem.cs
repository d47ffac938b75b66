/*
 * Grid editor input for a planner scene: each frame it snaps the pointer to an integer cell inside
 * an 80 by 60 area, moves a translucent preview there and checks whether that cell is taken on the
 * layer of the selected item type. Left button paints new blocks or, in remove mode, deletes.
 * Right button deletes and middle button picks the item under the cursor. Every placement and
 * deletion is passed to undoredo as an Action, and AddBackItem and RemoveBackItem let undoredo
 * rebuild or delete blocks without recording anything again. Remove mode is shared state between
 * the mobile remove button and Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using System;

public class BuildSystem : MonoBehaviour
{
    [HideInInspector]
    public Items item;

    [HideInInspector]
    public bool remove = false;

    private GameObject blockTemplate;
    private SpriteRenderer tempRenderer;

    [SerializeField]
    private LayerMask blockLayer;

    [SerializeField]
    private LayerMask backgroundLayer;

    [SerializeField]
    private LayerMask propsLayer;

    [SerializeField]
    private LayerMask specialLayer;

    [SerializeField]
    private LayerMask wireLayer;

    private bool blocked = false;

    [SerializeField]
    private TMP_Text coord;

    [SerializeField]
    private Button removeBtn;

    public PlannerMenu menu;

    [SerializeField]
    private RectTransform buildArea;

    public Brush brush;

    [SerializeField]
    private UndoRedo undoredo;

    /// <summary>
    /// Builds a default soil selection at runtime so item is never null at start; the remove button
    /// is only shown and wired on Android and iOS.
    /// </summary>
    private void Awake()
    {
        Sprite soil = Resources.Load<Sprite>("Planner/Blocks/Soil Block");
        Items soilBlock = ScriptableObject.CreateInstance<Items>();
        soilBlock.name = soil.name;
        soilBlock.sprite = soil;
        soilBlock.type = ItemType.Blocks;
        soilBlock.ZIndex = 3;
        item = soilBlock;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            removeBtn.gameObject.SetActive(true);
            removeBtn.onClick.AddListener(Remover);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Remover sets remove and disables the button, so remove stays set while the button is
        // non-interactable; once the button is made interactable again, the next frame clears
        // remove.
        if (remove)
        {
            if (removeBtn.interactable)
            {
                remove = false;
            }
        }
        else
        {
            removeBtn.interactable = true;
        }

        // While a menu, move mode or the brush is active, the preview is destroyed so it is
        // rebuilt from the current item when placing resumes.
        if (menu.move || menu.statsActive || menu.menuActive || brush.brush)
        {
            if (blockTemplate != null)
            {
                Destroy(blockTemplate);
            }
            return;
        }
        // Two or more touches skip editing so a multi-finger gesture does not paint cells.
        if (Input.touchCount >= 2)
        {
            return;
        }
        if (IsPointerOverUIObject())
        {
            return;
        }

        if (item == null)
        {
            return;
        }

        // The preview is created lazily and refreshed every frame, so a new selection shows at
        // once; on mobile it is fully transparent because there is no hover.
        if (blockTemplate == null)
        {
            blockTemplate = new GameObject("Current Block Template");
            tempRenderer = blockTemplate.AddComponent<SpriteRenderer>();
            tempRenderer.sprite = item.sprite;
            tempRenderer.color = new Color(1, 1, 1, 0.5f);
            tempRenderer.sortingOrder = 20;

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                tempRenderer.color = new Color(1, 1, 1, 0);
            }
        }
        else if (tempRenderer != null)
        {
            tempRenderer.sprite = item.sprite;
            tempRenderer.color = new Color(1, 1, 1, 0.5f);
            tempRenderer.sortingOrder = 20;

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                tempRenderer.color = new Color(1, 1, 1, 0);
            }
        }

        // Rounding snaps to whole world units, for example a pointer at (3.6, -2.4) becomes cell
        // (4, -2).
        var x = Mathf.Round(Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
        var y = Mathf.Round(Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

        // Valid cells are x from -39 to 40 and y from -29 to 30; outside them the frame ends
        // before the preview moves or the coordinate label changes.
        if ((x > 40) || (x < -39) || (y > 30) || (y < -29))
        {
            return;
        }

        blockTemplate.transform.position = new Vector2(x, y);

        // A zero direction makes each raycast a point test at the cell centre, and the mask
        // follows the item type, so items of different types can share one cell.
        RaycastHit2D hit;

        if (item.type == ItemType.Blocks)
        {
            hit = Physics2D.Raycast(blockTemplate.transform.position, Vector2.zero, Mathf.Infinity, blockLayer);
        }
        else if (item.type == ItemType.Backgrounds)
        {
            hit = Physics2D.Raycast(blockTemplate.transform.position, Vector2.zero, Mathf.Infinity, backgroundLayer);
        }
        else if (item.type == ItemType.Props)
        {
            hit = Physics2D.Raycast(blockTemplate.transform.position, Vector2.zero, Mathf.Infinity, propsLayer);
        }
        else if (item.type == ItemType.Wires)
        {
            hit = Physics2D.Raycast(blockTemplate.transform.position, Vector2.zero, Mathf.Infinity, wireLayer);
        }
        else
        {
            hit = Physics2D.Raycast(blockTemplate.transform.position, Vector2.zero, Mathf.Infinity, specialLayer);
        }
        
        if (hit.collider != null)
        {
            blocked = true;
        }
        else
        {
            blocked = false;
        }

        if (blocked)
        {
            tempRenderer.color = new Color(1, 0, 0, 0.5f);

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                tempRenderer.color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            tempRenderer.color = new Color(1, 1, 1, 0.5f);

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                tempRenderer.color = new Color(1, 1, 1, 0);
            }
        }

        // GetMouseButton is true while held, so dragging paints; after one placement the new
        // collider makes that cell blocked on later frames.
        if (Input.GetMouseButton(0))
        {
            if (remove && hit.collider != null)
            {
                // These layer numbers match the ones given to new blocks below, so removal targets
                // the same layer as placement for the selected type.
                int removeLayer = 8;

                if (item.type == ItemType.Blocks)
                {
                    removeLayer = 8;
                }
                else if (item.type == ItemType.Backgrounds)
                {
                    removeLayer = 10;
                }
                else if (item.type == ItemType.Props)
                {
                    removeLayer = 9;
                }
                else if (item.type == ItemType.Wires)
                {
                    removeLayer = 12;
                }
                else
                {
                    removeLayer = 11;
                }

                // Only an exact layer match or a cross match between layers 8 and 9 is deleted;
                // for example with a Props item (9) a hit on 8 is removed, but a hit on 10
                // returns, skipping placement, the other buttons and the coordinate label this
                // frame. An object on layer 13 always reaches that return.
                if (hit.collider.gameObject.layer == 13 || hit.collider.gameObject.layer != removeLayer)
                {
                    if (removeLayer == 8 && hit.collider.gameObject.layer == 9)
                    {
                        RemoveUndoStorer(hit.collider.gameObject);
                        Destroy(hit.collider.gameObject);
                    }
                    else if (removeLayer == 9 && hit.collider.gameObject.layer == 8)
                    {
                        RemoveUndoStorer(hit.collider.gameObject);
                        Destroy(hit.collider.gameObject);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    RemoveUndoStorer(hit.collider.gameObject);
                    Destroy(hit.collider.gameObject);
                }
            }

            // Placing is skipped in remove mode even on a free cell, so a tap there does not add a
            // block.
            if (!blocked && !remove)
            {
                GameObject block = new GameObject(item.name);

                block.transform.position = blockTemplate.transform.position;
                block.transform.parent = this.transform;

                SpriteRenderer renderer = block.AddComponent<SpriteRenderer>();

                renderer.sprite = item.sprite;

                if (item.type == ItemType.Blocks)
                {
                    block.layer = 8;
                }
                else if (item.type == ItemType.Backgrounds)
                {
                    block.layer = 10;
                }
                else if (item.type == ItemType.Props)
                {
                    block.layer = 9;
                }
                else if (item.type == ItemType.Wires)
                {
                    block.layer = 12;
                    renderer.color = new Color(1, 1, 1, 0.5f);
                }
                else
                {
                    block.layer = 11;
                }

                renderer.sortingOrder = item.ZIndex;

                block.AddComponent<BoxCollider2D>();
                block.AddComponent<BlockSystem>();

                // Each placed block gets its own Items instance with copied fields, so it does not
                // share the selection object, which middle-click picking can replace.
                Items blockItem = ScriptableObject.CreateInstance<Items>();
                blockItem.sprite = item.sprite;
                blockItem.type = item.type;
                blockItem.ZIndex = item.ZIndex;
                blockItem.name = item.name;
                block.GetComponent<BlockSystem>().item = blockItem;

                List<Action> actions = new List<Action>();

                // Placement is recorded with the flag pair reversed relative to RemoveUndoStorer,
                // one Action per list.
                actions.Add(new Action(blockItem, block.transform.position, false, true));

                undoredo.AddData(actions, false);
            }
        }

        // Right button removes with the same layer rules as touch remove mode, and like it records
        // each removal for undo first, because Destroy is deferred and the object can still be read.
        if (Input.GetMouseButton(1))
        {
            // The layer selection and the early return match the left-button remove path, so a
            // mismatch here also leaves the coordinate label unchanged this frame.
            if (hit.collider != null)
            {
                int removeLayer = 8;

                if (item.type == ItemType.Blocks)
                {
                    removeLayer = 8;
                }
                else if (item.type == ItemType.Backgrounds)
                {
                    removeLayer = 10;
                }
                else if (item.type == ItemType.Props)
                {
                    removeLayer = 9;
                }
                else if (item.type == ItemType.Wires)
                {
                    removeLayer = 12;
                }
                else
                {
                    removeLayer = 11;
                }

                if (hit.collider.gameObject.layer == 13 || hit.collider.gameObject.layer != removeLayer)
                {
                    if (removeLayer == 8 && hit.collider.gameObject.layer == 9)
                    {
                        RemoveUndoStorer(hit.collider.gameObject);
                        Destroy(hit.collider.gameObject);
                    }
                    else if (removeLayer == 9 && hit.collider.gameObject.layer == 8)
                    {
                        RemoveUndoStorer(hit.collider.gameObject);
                        Destroy(hit.collider.gameObject);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    RemoveUndoStorer(hit.collider.gameObject);
                    Destroy(hit.collider.gameObject);
                }
            }
        }

        if (Input.GetMouseButtonDown(2))
        {
            // This raycast has no layer mask, so the topmost collider of any type at the cell can
            // be picked.
            RaycastHit2D newhit = Physics2D.Raycast(blockTemplate.transform.position, Vector2.zero, Mathf.Infinity);
            if (newhit.collider != null)
            {
                Items newItem = newhit.collider.GetComponent<BlockSystem>().item;
                if (newItem != null)
                {
                    // The picked block's own Items instance becomes the selection, and later
                    // placements copy from it.
                    item = newItem;
                }
            }
        }
        // The label is offset so cells read from 1 to 80 and 1 to 60; for example x = -39, y = 30
        // shows "1, 60".
        coord.text = (x + 40).ToString() + ", " + (y + 30).ToString();
    }

    /// <summary>
    /// Button listener; Update reads remove on the next frame.
    /// </summary>
    private void Remover()
    {
        remove = true;
        removeBtn.interactable = false;
    }

    /// <summary>
    /// Any hit from any UI raycaster at the pointer counts as being over the UI, so clicks on
    /// panels never reach the grid.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Stores the object's own Items and position so undo can rebuild the removed block through
    /// AddBackItem.
    /// </summary>
    private void RemoveUndoStorer(GameObject obj)
    {
        List<Action> actions = new List<Action>();

        actions.Add(new Action(obj.GetComponent<BlockSystem>().item, obj.transform.position, true, false));

        undoredo.AddData(actions, false);
    }

    /// <summary>
    /// Rebuilds a block with the same layer, tint, sort order, collider and BlockSystem as a
    /// painted one, but uses the given Items directly and records nothing in undoredo.
    /// </summary>
    public void AddBackItem(Items item, Vector3 location)
    {
        GameObject block = new GameObject(item.name);

        block.transform.position = location;
        block.transform.parent = this.transform;

        SpriteRenderer renderer = block.AddComponent<SpriteRenderer>();

        renderer.sprite = item.sprite;

        if (item.type == ItemType.Blocks)
        {
            block.layer = 8;
        }
        else if (item.type == ItemType.Backgrounds)
        {
            block.layer = 10;
        }
        else if (item.type == ItemType.Props)
        {
            block.layer = 9;
        }
        else if (item.type == ItemType.Wires)
        {
            block.layer = 12;
            renderer.color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            block.layer = 11;
        }

        renderer.sortingOrder = item.ZIndex;

        block.AddComponent<BoxCollider2D>();
        block.AddComponent<BlockSystem>();

        block.GetComponent<BlockSystem>().item = item;
    }

    /// <summary>
    /// Deletes the first child at the given position whose item has the same name or the same type,
    /// so any block of that type at the cell can match.
    /// </summary>
    public void RemoveBackItem(Items item, Vector3 location)
    {
        Transform[] blocksInChildren = GetComponentsInChildren<Transform>();

        bool first = false;

        foreach (Transform transform in blocksInChildren)
        {
            // GetComponentsInChildren also returns this object's own transform first, so it is
            // skipped to avoid testing the container.
            if (!first)
            {
                first = true;
                continue;
            }
            else
            {
                // Unity's Vector3 equality is approximate, so small float drift in a stored
                // position still matches the cell.
                if (transform.position == location)
                {
                    BlockSystem blockSystem = transform.GetComponent<BlockSystem>();
                    // Children without a BlockSystem are ignored, and the return stops after one
                    // deletion, so a single call removes at most one object.
                    if (blockSystem != null && (blockSystem.item.name == item.name || blockSystem.item.type == item.type))
                    {
                        Destroy(transform.gameObject);
                        return;
                    }
                }
            }
        }
    }
}
