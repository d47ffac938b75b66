// Scene 2, the wearables set creator: the start screen, the character (EquipHandle, its parts, the items' objects), the
// wearables list, the category grids, search, the buttons and panels, the render camera, Resize and SafeArea.
using System;
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The tab buttons are made in this order, and the list handed to WearablesHandle as
        /// switchBtn keeps it, so switchBtn[i] is the tab named categories[i] + " Tab".
        /// </summary>
        static readonly string[] categories = { "Hats", "Pants", "Shoes", "Shirts", "Overalls", "Gloves", "Back", "Back Hand", "Beards", "Tights", "Masks", "Glasses",
            "Contact Lenses", "Ears", "Eyebrows", "Necks", "Hoodies", "Epic PWR", "Teeths", "Tails", "Weapons", "Hairs", "Familiars", "Mount" };
        // The plain male body and the normal stand are what the scene shows at first; every other part starts hidden.
        static readonly HashSet<string> shownParts = new() { "maleHead", "maleTorso", "maleTopArm", "maleBotArm", "maleLegs", "malePupils1", "malePupils2",
            "maleEyeballs", "maleEyebrows", "maleUndergarment", "normalBase", "baseObj" };

        /// <summary>
        /// Builds the scene top-down: the cameras, the character and its items, the wearables
        /// database, the start screen, the equip UI, the render camera and Resize. Each component
        /// is created first and then wired by field name through Host.Set.
        /// </summary>
        static partial void SetCreatorScene()
        {
            // Named Main Camera, the name under which Camera.main looks for an active camera.
            new GameObject("Main Camera", typeof(Camera));
            new GameObject("SafeArea", typeof(SafeArea));

            // The character, hidden until a body is picked: one sprite object per serialized part, then the items' objects.
            var equip = new GameObject("Equip", typeof(EquipHandle));
            var eh = Host.Fill(equip.GetComponent<EquipHandle>());
            Host.Set(eh, "baseMat", new Material { name = "Base" });
            foreach (Transform part in equip.transform)
            {
                part.gameObject.AddComponent<SpriteRenderer>();
                // Only parts named in shownParts stay active. For example maleHead is shown, while
                // any other serialized part starts inactive until an item or a body choice turns
                // it on.
                part.gameObject.SetActive(shownParts.Contains(part.name));
            }
            // ch is the character root, and every item's object is created under it as a hidden
            // child.
            Transform ch = equip.transform;
            var db = new WearablesList();
            db.hat.Add(Item(ch, "Top Hat", "hat_top", w => w.hat = true));
            db.hat.Add(Item(ch, "Party Hat", "hat_party", w => w.hat = true));
            db.hat.Add(Item(ch, "Cowboy Hat", "hat_cowboy", w => w.hat = true));
            // The chained assignment sets both hat and dumbHead to true.
            db.hat.Add(Item(ch, "Dunce Cap", "hat_dunce", w => w.hat = w.dumbHead = true));
            db.pants.Add(Item(ch, "Blue Jeans", "pants_jeans", w => w.pants = true));
            db.shoes.Add(Item(ch, "Sneakers", "shoes_sneakers", w => w.shoes = true));
            // Item sets baseObj before it runs this lambda, so the four pose objects are made as
            // hidden children of the shirt's own object rather than of the character.
            db.shirt.Add(Item(ch, "Plain Tee", "shirt_tee", w =>
            {
                w.shirt = true;
                w.idle = Part(w.baseObj.transform, "shirt_tee_idle"); w.shoot = Part(w.baseObj.transform, "shirt_tee_shoot");
                w.fIdle = Part(w.baseObj.transform, "shirt_tee_fIdle"); w.fShoot = Part(w.baseObj.transform, "shirt_tee_fShoot");
            }));
            // The Electric Shirt sets shirt, isEPWR and torso, and adds only an idle pose.
            db.shirt.Add(Item(ch, "Electric Shirt", "shirt_electric", w => { w.shirt = w.isEPWR = w.torso = true; w.idle = Part(w.baseObj.transform, "shirt_electric_idle"); }));
            db.overalls.Add(Item(ch, "Overalls", "overalls_denim", w => w.bottom_Item = w.torso = w.legs = true));
            db.gloves.Add(Item(ch, "Ghost Ring", "gloves_ghost", w => w.gloves = true));
            db.back.Add(Item(ch, "Angel Wings", "back_wings", w => w.back = true));
            db.masks.Add(Item(ch, "Knight Helmet", "mask_knight", w => w.mask = w.head = w.eyeball = w.pupils = true));
            // The laser's ewpr object is made under the character itself, beside the gun's object,
            // not under baseObj.
            db.weapons.Add(Item(ch, "Laser Gun", "weapon_laser", w => { w.weapons = w.gun = true; w.ewpr = Part(ch, "weapon_laser_epwr"); }));
            db.weapons.Add(Item(ch, "Wooden Sword", "weapon_sword", w => w.weapons = true));
            db.hairs.Add(Item(ch, "Long Hair", "hair_long", w => { w.hair = true; w.idle = Part(w.baseObj.transform, "hair_long_idle"); }));
            // Made with the component type on an active object, so Wearables is already awake
            // before wearablesDB is assigned on the next line.
            var wear = new GameObject("Wearables", typeof(Wearables)).GetComponent<Wearables>();
            wear.wearablesDB = db;

            // The start screen.
            var start = Host.Child<WearablesStart>(new GameObject("Start Canvas", typeof(Canvas)).transform, "Start Screen");
            // The start screen receives the Equip GameObject itself, while every other component
            // gets the EquipHandle eh.
            Host.Set(start, "eh", equip);
            Host.Set(start, "male", Host.Child<Button>(start.transform, "Male"));
            Host.Set(start, "female", Host.Child<Button>(start.transform, "Female"));

            // The equip screen's UI: category tabs, the slots' ScrollRect, search, buttons, prompts and panels.
            var canvas = Host.Child(ch, "Equip Canvas", typeof(Canvas), typeof(CanvasScaler));
            var side = Host.Child<RectTransform>(canvas.transform, "Side Panel");
            var tabs = Host.Child<GridLayoutGroup>(side, "Categories");
            var buttons = new List<Button>();
            foreach (var c in categories) buttons.Add(Host.Child<Button>(tabs.transform, c + " Tab"));

            // Grid, Slot, Result and Notice are templates from Host.Prefab. The slot's iconImg and
            // button are wired on the template itself.
            var grid = Host.Prefab(new GameObject("Grid", typeof(GridLayoutGroup)));
            var slot = Host.Prefab(new GameObject("Slot", typeof(Image), typeof(Button), typeof(WearablesSlot)));
            Host.Set(slot.GetComponent<WearablesSlot>(), "iconImg", Host.Child<Image>(slot.transform, "Icon"));
            Host.Set(slot.GetComponent<WearablesSlot>(), "button", slot.GetComponent<Button>());
            // The ScrollRect and the WearablesHandle share one object, so sr is the scroll view
            // the handle sits on.
            var slots = Host.Child(side, "Slots", typeof(ScrollRect), typeof(WearablesHandle));
            var handle = slots.GetComponent<WearablesHandle>();
            Host.Set(handle, "wear", wear);
            Host.Set(handle, "sr", slots.GetComponent<ScrollRect>());
            Host.Set(handle, "gridPrefab", grid);
            Host.Set(handle, "slotPrefab", slot);
            Host.Set(handle, "eh", eh);
            Host.Set(handle, "switchBtn", buttons);

            var result = Host.Prefab(new GameObject("Result", typeof(Button), typeof(TextMeshProUGUI)));
            var search = Host.Child<WearablesSearch>(side, "Wearables Search");
            Host.Set(search, "wearables", wear);
            Host.Set(search, "eh", eh);
            Host.Set(search, "input", Host.Child<TMP_InputField>(side, "Search"));
            var results = Host.Child<GridLayoutGroup>(side, "Search Results");
            // The results grid starts hidden.
            results.gameObject.SetActive(false);
            Host.Set(search, "searchGrid", results.transform);
            Host.Set(search, "prefab", result);

            var wb = Host.Child<WearablesButtons>(side, "Wearables Buttons");
            var colour = Host.Child<TMP_InputField>(side, "Colour");
            Host.Set(wb, "colorInput", colour);
            Host.Set(wb, "placeholder", Host.Child<TextMeshProUGUI>(colour.transform, "Placeholder"));
            // Each pair is a field of WearablesButtons and a child button's name; for example
            // ("clearer", "Clear") puts a button named Clear into the field clearer.
            foreach (var (field, name) in new[] { ("back", "Back"), ("render", "Render"), ("clearer", "Clear"), ("breaker", "Break"), ("infoBtn", "Info") })
                Host.Set(wb, field, Host.Child<Button>(side, name));
            // The prompt panel is hidden, with its text as a label and Yes and No buttons as
            // children.
            var prompt = Panel(canvas.transform, "Clear Prompt", "Clear every item?");
            Host.Set(wb, "clearerPrompt", prompt);
            Host.Set(wb, "clearerYes", Host.Child<Button>(prompt.transform, "Yes"));
            Host.Set(wb, "clearerNo", Host.Child<Button>(prompt.transform, "No"));
            Host.Set(wb, "breakerTxt", Panel(canvas.transform, "Break Text", "Break mode: items stack"));
            // A null text gives a panel with no label, and the stats text is added as its own
            // child instead.
            var stats = Panel(canvas.transform, "Stats Panel", null);
            Host.Set(wb, "statsPanel", stats);
            Host.Set(wb, "statsTxt", Host.Child<TextMeshProUGUI>(stats.transform, "Stats Text"));
            Host.Set(wb, "copy", Host.Child<Button>(stats.transform, "Copy"));
            Host.Set(wb, "exitStats", Host.Child<Button>(stats.transform, "Exit"));
            Host.Set(wb, "copied", Panel(canvas.transform, "Copied", "Copied to clipboard"));
            var loading = Panel(canvas.transform, "Loading", null);
            Host.Set(wb, "loading", loading);
            Host.Set(wb, "slider", Host.Child<Slider>(loading.transform, "Loading Slider"));
            Host.Set(wb, "eh", eh);
            Host.Set(wb, "wear", wear);
            // Notices sits under the equip canvas and becomes the render component's animationObj,
            // under which its Notice template is shown.
            var notices = Host.Child<RectTransform>(canvas.transform, "Notices");

            // The render camera and its notice.
            var renderCam = new GameObject("Render Camera", typeof(Camera), typeof(WearablesRender));
            var render = renderCam.GetComponent<WearablesRender>();
            render.thisCam = renderCam.GetComponent<Camera>();
            Host.Set(render, "animationObj", notices);
            Host.Set(render, "prefab", Host.Prefab(new GameObject("Notice", typeof(TextMeshProUGUI))));
            Host.Set(wb, "renderCam", render.thisCam);

            // The character and its canvas are hidden only after all the wiring is done, and stay
            // hidden until the start screen picks a body.
            equip.SetActive(false);
            // Resize gets the side panel, the Padding child, the CanvasScaler, the tab grid's and
            // slots' rects, and the render camera's transform.
            var resize = new GameObject("Resize", typeof(Resize)).GetComponent<Resize>();
            Host.Set(resize, "paddingObj", Host.Child(side, "Padding"));
            Host.Set(resize, "sidePanel", side);
            Host.Set(resize, "canvas", canvas.GetComponent<CanvasScaler>());
            Host.Set(resize, "wSwitch", tabs.GetComponent<RectTransform>());
            Host.Set(resize, "slots", slots.GetComponent<RectTransform>());
            Host.Set(resize, "renderCam", renderCam.transform);
        }

        /// <summary>A wearable: its icon from Resources/Wearables, its hidden object under the character, its flags.</summary>
        static WearablesData Item(Transform character, string name, string obj, Action<WearablesData> set)
        {
            // The icon path is "Wearables/" + obj, for example "Wearables/hat_top", and is null
            // when there is no such sprite. baseObj is assigned before set runs, so the flag
            // lambdas can add children to it.
            var wd = new WearablesData { name = name, icon = Resources.Load<Sprite>("Wearables/" + obj), baseObj = Part(character, obj) };
            set(wd);
            return wd;
        }
        /// <summary>
        /// Each part is a child with a SpriteRenderer, passed through Hidden before it is returned.
        /// </summary>
        static GameObject Part(Transform parent, string name) => Hidden(Host.Child(parent, name, typeof(SpriteRenderer)));
        /// <summary>A hidden panel with an optional line of text.</summary>
        static GameObject Panel(Transform parent, string name, string text)
        {
            var go = Hidden(Host.Child(parent, name, typeof(Image)));
            // The label is named after the panel, for example "Clear Prompt Label". A null text
            // gives a bare panel.
            if (text != null) Label(go.transform, name + " Label", text);
            return go;
        }
    }
}
