// Scene 1, block menu part: the inventories of the Player's items, the block menu (category buttons, slots, customs
// holder, scrollbar), the variant switcher, the item search and clear all. Runs after PlannerCore, whose objects it uses.
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void PlannerBlockMenu()
        {
            var system = Host.Named("Block Placement").GetComponent<BuildSystem>();
            var search = (TMP_InputField)Host.Get(system.menu, "searchInput");
            Transform canvas = Host.Named("Canvas").transform;

            // The inventory assets; the orbs are specials, so SlotsHandler finds them in that inventory.
            Inventory[] five =
            {
                Inv(ItemType.Blocks, 3, "Soil Block", "Stone Block"),
                Inv(ItemType.Props, 4, "Oil Lantern", "Wooden Chair"),
                Inv(ItemType.Backgrounds, 1, "Soil Background", "Stone Background"),
                Inv(ItemType.Specials, 5, "Artificial Sun", "Portal", "Fire Orb", "Water Orb"),
                Inv(ItemType.Wires, 2, "Wire", "Gold Wire"),
            };
            var orbs = ScriptableObject.CreateInstance<Inventory>();
            orbs.Container.AddRange(five[3].Container.Where(s => s.name.EndsWith(" Orb")).Select(s => new InventorySlot(s.name, s.item)));

            // The slot prefab: a button with an icon; InvDisplay names each copy after its inventory slot.
            var slot = Host.Prefab(new GameObject("Slot", typeof(Image), typeof(Button), typeof(SlotsHandler)));
            var slotsHandler = WireInventories(slot.GetComponent<SlotsHandler>(), five);
            Host.Set(slotsHandler, "icon", Host.Child<Image>(slot.transform, "Icon"));
            Host.Set(slotsHandler, "button", slot.GetComponent<Button>());

            // The block menu: category buttons beside the animated panel, and the panel that slides out with the slots.
            var sideUI = Host.Child<RectTransform>(canvas, "Side UI");
            var blockMenu = sideUI.gameObject.AddComponent<BlockMenu>();
            blockMenu.sideUI = sideUI;
            blockMenu.animationPanel = Host.Child(sideUI, "Animation Panel", typeof(RectTransform), typeof(Animator)).GetComponent<RectTransform>();
            blockMenu.animationPanel.anchoredPosition = new Vector2(-360, 0);
            blockMenu.viewPort = Host.Child<RectTransform>(sideUI, "Block Menu Mask");
            blockMenu.blockSelectUI = Host.Child<RectTransform>(blockMenu.viewPort, "Block Select");
            blockMenu.title = Host.Child<TextMeshProUGUI>(blockMenu.blockSelectUI, "Block Menu Title");
            var slots = Host.Child<GridLayoutGroup>(blockMenu.blockSelectUI, "Block Slots");
            var customHolder = Host.Child(blockMenu.blockSelectUI, "Custom Holder", typeof(RectTransform));
            customHolder.SetActive(false);
            Host.Child(blockMenu.blockSelectUI, "Block Scrollbar", typeof(Scrollbar), typeof(Unclick));
            blockMenu.inv = blockMenu.blockSelectUI.gameObject.AddComponent<InvDisplay>();
            WireInventories(blockMenu.inv, five);
            Host.Set(blockMenu.inv, "invOrbs", orbs);
            Host.Set(blockMenu.inv, "slotPrefab", slot);
            Host.Set(blockMenu.inv, "slotHolder", slots.transform);
            Host.Set(blockMenu.inv, "customHolder", customHolder);
            string[] kinds = { "Blocks", "Props", "Backgrounds", "Specials", "Wirings", "Orbs", "Customs" };
            string[] clicks = { "BlockClick", "PropClick", "BackgroundClick", "SpecialClick", "WiringClick", "OrbClick", "CustomClick" };
            for (int i = 0; i < kinds.Length; i++)
                Host.Child<Button>(sideUI, kinds[i] + " Button").onClick.AddPersistentListener(blockMenu, clicks[i]);

            // The variant switcher and its button prefab (SwitchHandler takes the last Image as the icon).
            var variant = Host.Prefab(new GameObject("Variant", typeof(Image), typeof(Button)));
            Host.Child<Image>(variant.transform, "Icon");
            var switcher = Host.Child<Switcher>(canvas, "Switcher");
            switcher.menu = system.menu;
            Host.Set(switcher, "prefab", variant);
            Host.Set(switcher, "buildSystem", system);

            // The item search on the planner's search field, with its result button prefab.
            var result = Host.Prefab(new GameObject("Search Result", typeof(Image), typeof(Button), typeof(SearchOnClick)));
            WireInventories(result.GetComponent<SearchOnClick>(), five);
            Host.Child<TextMeshProUGUI>(result.transform, "Text");
            var searchHandler = WireInventories(search.gameObject.AddComponent<SearchHandler>(), five);
            var results = Host.Child<VerticalLayoutGroup>(canvas, "Search Results");
            results.gameObject.SetActive(false);
            Host.Set(searchHandler, "txt", search);
            Host.Set(searchHandler, "temp", results.transform);
            Host.Set(searchHandler, "prefab", result);
            Host.Set(searchHandler, "system", system);
            Host.Set(searchHandler, "bm", blockMenu);

            // Clear all: the button and its confirm panel, a prompt box in the middle of the canvas with Yes and No.
            var clearer = Host.Child(canvas, "Clear Button", typeof(Button), typeof(Clearer)).GetComponent<Clearer>();
            var panel = Host.Child(canvas, "Clear Panel", typeof(RectTransform));
            var prompt = Host.Child<Image>(panel.transform, "Clear Prompt");
            prompt.rectTransform.sizeDelta = new Vector2(600, 300);
            var yes = Host.Child<Button>(prompt.transform, "Clear Yes");
            var no = Host.Child<Button>(prompt.transform, "Clear No");
            panel.SetActive(false);
            Host.Set(clearer, "placeholder", system.transform);
            Host.Set(clearer, "searchField", search);
            Host.Set(clearer, "yesBtn", yes);
            Host.Set(clearer, "noBtn", no);
            Host.Set(clearer, "panel", panel);
            Host.Set(clearer, "prompt", prompt.gameObject);
        }

        /// <summary>An inventory asset with one item asset per name, its sprite from Planner/&lt;type&gt;/&lt;name&gt;.</summary>
        static Inventory Inv(ItemType type, int zIndex, params string[] names)
        {
            var inv = ScriptableObject.CreateInstance<Inventory>();
            foreach (string n in names)
            {
                var item = ScriptableObject.CreateInstance<Items>();
                item.name = n;
                item.type = type;
                item.ZIndex = zIndex;
                item.sprite = Resources.Load<Sprite>("Planner/" + type + "/" + n);
                inv.Container.Add(new InventorySlot(n, item));
            }
            return inv;
        }

        /// <summary>Sets the five inventory fields (invBlocks ... invWires) that SlotsHandler, SearchOnClick, SearchHandler and InvDisplay share.</summary>
        static T WireInventories<T>(T c, Inventory[] five) where T : Component
        {
            string[] fields = { "invBlocks", "invProps", "invBackgrounds", "invSpecials", "invWires" };
            for (int i = 0; i < fields.Length; i++) Host.Set(c, fields[i], five[i]);
            return c;
        }
    }
}
