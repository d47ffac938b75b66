/*
 * Builds a category-tabbed browser of wearable items and switches which category is shown. Start
 * reads the item lists from the Wearables component and creates one grid object per category as a
 * child of this transform. It fills each grid with one slot per item, handing every slot its
 * WearablesData and the shared EquipHandle. It then shows the hats grid and wires 24 buttons so
 * that button i calls ChangeSection(i). ChangeSection hides every grid, shows the chosen one and
 * makes it the ScrollRect's content, so it relies on Start having created all 24 grids first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WearablesHandle : MonoBehaviour
{

    /// <summary>
    /// Source of the item database; Start reads its wearablesDB once and does not read it again.
    /// </summary>
    [SerializeField] private Wearables wear;

    /// <summary>
    /// Its content is reassigned on every successful ChangeSection so scrolling moves only the
    /// visible grid.
    /// </summary>
    [SerializeField] private ScrollRect sr;
    /// <summary>
    /// Instantiated 24 times, once per category; ChangeSection reads a RectTransform from each
    /// copy, so the prefab needs one for sr.content to be set.
    /// </summary>
    [SerializeField] private GameObject gridPrefab;
    /// <summary>
    /// Must carry a WearablesSlot component, because Start writes data and eh on whatever
    /// GetComponent returns for each copy.
    /// </summary>
    [SerializeField] private GameObject slotPrefab;
    /// <summary>
    /// The same EquipHandle reference is handed to every slot in every category.
    /// </summary>
    [SerializeField] private EquipHandle eh;

    /// <summary>
    /// Cached from wear in Start, so changes made to the database after Start add no slots here.
    /// </summary>
    private WearablesList wearablesList;

    /// <summary>
    /// The 24 grid fields below stay null until Start fills them, so ChangeSection throws a
    /// NullReferenceException if it runs before Start.
    /// </summary>
    GameObject hats;
    GameObject pants;
    GameObject shoes;
    GameObject shirts;
    GameObject overalls;
    GameObject gloves;
    GameObject back;
    GameObject backHand;
    GameObject beards;
    GameObject tights;
    GameObject masks;
    GameObject glasses;
    GameObject contactLenses;
    GameObject ears;
    GameObject eyebrows;
    GameObject necks;
    GameObject hoodies;
    GameObject epicPWR;
    GameObject teeths;
    GameObject tails;
    GameObject weapons;
    GameObject hairs;
    GameObject familiars;
    GameObject mount;

    /// <summary>
    /// Needs at least 24 entries in category order (hats at 0 through mount at 23); with fewer,
    /// Start throws at the first missing index, after all grids and slots have been built.
    /// </summary>
    [SerializeField] private List<Button> switchBtn;

    // Start is called before the first frame update
    void Start()
    {
        // The database is read once, before any grid is built; every loop below goes through this
        // cached reference.
        wearablesList = wear.wearablesDB;

        // Each grid is created at this object's position and parented to it, so all 24 grids sit
        // at the same spot and only ChangeSection's SetActive calls decide which one is seen.
        hats = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        // The names only label the objects in the hierarchy; the code finds grids through the
        // fields, never by name.
        hats.name = "Hats";
        pants = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        pants.name = "Pants";
        shoes = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        shoes.name = "Shoes";
        shirts = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        shirts.name = "Shirts";
        overalls = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        overalls.name = "Overalls";
        gloves = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        gloves.name = "Gloves";
        back = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        back.name = "Back";
        backHand = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        backHand.name = "Back Hand";
        beards = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        beards.name = "Beards";
        tights = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        tights.name = "Tights";
        masks = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        masks.name = "Masks";
        glasses = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        glasses.name = "Glasses";
        contactLenses = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        contactLenses.name = "Contact Lenses";
        ears = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        ears.name = "Ears";
        eyebrows = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        eyebrows.name = "Eyebrows";
        necks = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        necks.name = "Necks";
        hoodies = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        hoodies.name = "Hoodies";
        epicPWR = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        epicPWR.name = "Epic PWR";
        teeths = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        teeths.name = "Teeths";
        tails = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        tails.name = "Tails";
        weapons = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        weapons.name = "Weapons";
        hairs = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        hairs.name = "Hairs";
        familiars = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        familiars.name = "Familiars";
        mount = Instantiate(gridPrefab, this.transform.position, Quaternion.identity, this.transform);
        mount.name = "Mount";

        // Each loop creates one slot per entry in its list, so an empty list leaves its grid with
        // no children and a category that shows nothing.
        foreach (WearablesData wd in wearablesList.hat)
        {
            // Each slot is parented to its category's grid, so hiding the grid hides all of its
            // slots with it.
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,hats.transform).GetComponent<WearablesSlot>();
            // Each slot gets the WearablesData object taken straight from the database list, not a
            // copy made here.
            slot.data = wd;
            // The slot also gets the shared EquipHandle, so every slot reports to the same handler
            // whatever its category.
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.pants)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,pants.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.shoes)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,shoes.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        // The database list is named shirt while the grid is shirts; the pairing of list to grid
        // is fixed only by which fields each loop uses.
        foreach (WearablesData wd in wearablesList.shirt)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,shirts.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.overalls)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,overalls.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.gloves)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,gloves.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.back)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,back.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.backHand)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,backHand.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        // The beard list fills the beards grid, index 8 in ChangeSection.
        foreach (WearablesData wd in wearablesList.beard)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,beards.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.tights)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,tights.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.masks)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,masks.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.glasses)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,glasses.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.contactLenses)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,contactLenses.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.ears)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,ears.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.eyebrows)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,eyebrows.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        // The neck list fills the necks grid, index 15 in ChangeSection.
        foreach (WearablesData wd in wearablesList.neck)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,necks.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        // The hoodie list fills the hoodies grid, index 16 in ChangeSection.
        foreach (WearablesData wd in wearablesList.hoodie)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,hoodies.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.epicPWR)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,epicPWR.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        // The teeth list fills the teeths grid, index 18 in ChangeSection.
        foreach (WearablesData wd in wearablesList.teeth)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,teeths.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.tails)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,tails.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.weapons)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,weapons.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.hairs)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,hairs.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        foreach (WearablesData wd in wearablesList.familiars)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,familiars.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }
        // The last category created; mount is index 23 in both the button wiring and
        // ChangeSection.
        foreach (WearablesData wd in wearablesList.mount)
        {
            WearablesSlot slot = Instantiate(slotPrefab, Vector3.zero, Quaternion.identity,mount.transform).GetComponent<WearablesSlot>();
            slot.data = wd;
            slot.eh = eh;
        }

        // Runs after every grid exists; until this call all 24 grids are active and overlapping,
        // and afterwards only hats is visible with the ScrollRect pointed at it.
        ChangeSection(0);//start with hats

        // Each listener passes a fixed literal, so button 0 always opens hats no matter which
        // button was clicked last.
        switchBtn[0].onClick.AddListener(delegate { ChangeSection(0); });
        // Button 1 maps to pants; the index in switchBtn and the branch index in ChangeSection
        // must agree for a button to open its intended grid.
        switchBtn[1].onClick.AddListener(delegate { ChangeSection(1); });   
        switchBtn[2].onClick.AddListener(delegate { ChangeSection(2); });   
        switchBtn[3].onClick.AddListener(delegate { ChangeSection(3); });   
        switchBtn[4].onClick.AddListener(delegate { ChangeSection(4); });   
        switchBtn[5].onClick.AddListener(delegate { ChangeSection(5); });   
        switchBtn[6].onClick.AddListener(delegate { ChangeSection(6); });   
        switchBtn[7].onClick.AddListener(delegate { ChangeSection(7); });   
        switchBtn[8].onClick.AddListener(delegate { ChangeSection(8); });   
        switchBtn[9].onClick.AddListener(delegate { ChangeSection(9); });   
        switchBtn[10].onClick.AddListener(delegate { ChangeSection(10); });   
        switchBtn[11].onClick.AddListener(delegate { ChangeSection(11); });   
        switchBtn[12].onClick.AddListener(delegate { ChangeSection(12); });   
        switchBtn[13].onClick.AddListener(delegate { ChangeSection(13); });   
        switchBtn[14].onClick.AddListener(delegate { ChangeSection(14); });   
        switchBtn[15].onClick.AddListener(delegate { ChangeSection(15); });   
        switchBtn[16].onClick.AddListener(delegate { ChangeSection(16); });   
        switchBtn[17].onClick.AddListener(delegate { ChangeSection(17); });   
        switchBtn[18].onClick.AddListener(delegate { ChangeSection(18); });   
        switchBtn[19].onClick.AddListener(delegate { ChangeSection(19); });   
        switchBtn[20].onClick.AddListener(delegate { ChangeSection(20); });   
        switchBtn[21].onClick.AddListener(delegate { ChangeSection(21); });   
        switchBtn[22].onClick.AddListener(delegate { ChangeSection(22); });   
        // Listeners are only added here, so if Start ran twice each button would call
        // ChangeSection twice per click.
        switchBtn[23].onClick.AddListener(delegate { ChangeSection(23); });   
    }

    /// <summary>
    /// Shows exactly one category for value 0 to 23, numbered in the order the grids are created in
    /// Start. For example, ChangeSection(12) hides all grids, then shows contactLenses and makes
    /// its RectTransform the ScrollRect content.
    /// </summary>
    public void ChangeSection(int value)
    {
        // Every grid is hidden first, so no branch below has to know which grid was showing
        // before.
        hats.SetActive(false);
        pants.SetActive(false);
        shoes.SetActive(false);
        shirts.SetActive(false);
        overalls.SetActive(false);
        gloves.SetActive(false);
        back.SetActive(false);
        backHand.SetActive(false);
        beards.SetActive(false);
        tights.SetActive(false);
        masks.SetActive(false);
        glasses.SetActive(false);
        contactLenses.SetActive(false);
        ears.SetActive(false);
        eyebrows.SetActive(false);
        necks.SetActive(false);
        hoodies.SetActive(false);
        epicPWR.SetActive(false);
        teeths.SetActive(false);
        tails.SetActive(false);
        weapons.SetActive(false);
        hairs.SetActive(false);
        familiars.SetActive(false);
        mount.SetActive(false);

        // Any value outside 0 to 23 matches no branch, so every grid stays hidden and sr.content
        // keeps pointing at the grid that was shown before, which is now inactive.
        if (value == 0)
        {
            hats.SetActive(true);
            // Setting the content tells the ScrollRect which RectTransform to move when scrolling;
            // without it the ScrollRect would keep scrolling the previously shown, now hidden
            // grid.
            sr.content = hats.GetComponent<RectTransform>();
        }
        else if (value == 1)
        {
            pants.SetActive(true);
            sr.content = pants.GetComponent<RectTransform>();
        }
        else if (value == 2)
        {
            shoes.SetActive(true);
            sr.content = shoes.GetComponent<RectTransform>();
        }
        else if (value == 3)
        {
            shirts.SetActive(true);
            sr.content = shirts.GetComponent<RectTransform>();
        }
        else if (value == 4)
        {
            // Index 4 shows overalls; the branch order here follows the field order, not the
            // alphabet.
            overalls.SetActive(true);
            sr.content = overalls.GetComponent<RectTransform>();
        }
        else if (value == 5)
        {
            gloves.SetActive(true);
            sr.content = gloves.GetComponent<RectTransform>();
        }
        else if (value == 6)
        {
            back.SetActive(true);
            sr.content = back.GetComponent<RectTransform>();
        }
        else if (value == 7)
        {
            backHand.SetActive(true);
            sr.content = backHand.GetComponent<RectTransform>();
        }
        else if (value == 8)
        {
            beards.SetActive(true);
            sr.content = beards.GetComponent<RectTransform>();
        }
        else if (value == 9)
        {
            tights.SetActive(true);
            sr.content = tights.GetComponent<RectTransform>();
        }
        else if (value == 10)
        {
            masks.SetActive(true);
            sr.content = masks.GetComponent<RectTransform>();
        }
        else if (value == 11)
        {
            glasses.SetActive(true);
            sr.content = glasses.GetComponent<RectTransform>();
        }
        else if (value == 12)
        {
            contactLenses.SetActive(true);
            sr.content = contactLenses.GetComponent<RectTransform>();
        }
        else if (value == 13)
        {
            ears.SetActive(true);
            sr.content = ears.GetComponent<RectTransform>();
        }
        else if (value == 14)
        {
            eyebrows.SetActive(true);
            sr.content = eyebrows.GetComponent<RectTransform>();
        }
        else if (value == 15)
        {
            necks.SetActive(true);
            sr.content = necks.GetComponent<RectTransform>();
        }
        else if (value == 16)
        {
            hoodies.SetActive(true);
            sr.content = hoodies.GetComponent<RectTransform>();
        }
        else if (value == 17)
        {
            // Index 17 shows the epicPWR grid, which Start filled from the list of the same name.
            epicPWR.SetActive(true);
            sr.content = epicPWR.GetComponent<RectTransform>();
        }
        else if (value == 18)
        {
            teeths.SetActive(true);
            sr.content = teeths.GetComponent<RectTransform>();
        }
        else if (value == 19)
        {
            tails.SetActive(true);
            sr.content = tails.GetComponent<RectTransform>();
        }
        else if (value == 20)
        {
            weapons.SetActive(true);
            sr.content = weapons.GetComponent<RectTransform>();
        }
        else if (value == 21)
        {
            hairs.SetActive(true);
            sr.content = hairs.GetComponent<RectTransform>();
        }
        else if (value == 22)
        {
            familiars.SetActive(true);
            sr.content = familiars.GetComponent<RectTransform>();
        }
        else if (value == 23)
        {
            // The final branch; adding a category means adding a field, a grid, a fill loop, a
            // button entry and a branch with the next index, all kept in the same order.
            mount.SetActive(true);
            sr.content = mount.GetComponent<RectTransform>();
        }
    }
}
