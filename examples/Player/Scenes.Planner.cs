// Scene 1, core part: save manager, block placement, cameras, brush, undo/redo, the planner menu, base rows, grid and background.
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>A blank one-unit sprite, as the scene's own sprite assets.</summary>
        static Sprite BlankSprite(string name)
        {
            // A 32x32 texture at 32 pixels per unit gives a one-unit sprite, pivoted at its
            // centre.
            var s = Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32);
            s.name = name;
            return s;
        }

        /// <summary>
        /// Creates a child with both an Image and a Button, and returns the Button.
        /// </summary>
        static Button UiButton(Transform parent, string name) => Host.Child(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();

        /// <summary>
        /// Builds the planner's core objects and links them. PlannerSaving later looks several of
        /// them up by name, so the names here must not change.
        /// </summary>
        static partial void PlannerCore()
        {
            // Normally kept from the main menu; a planner built on its own gets one.
            if (Host.Named("World Manager") == null) WorldManager();
            new GameObject("Save Manager", typeof(XMLManager));
            new GameObject("Safe Area", typeof(SafeArea));
            new GameObject("EventSystem", typeof(EventSystem));

            // A one-unit sprite scaled 80x60 around (0.5, 0.5) spans x from -39.5 to 40.5 and y
            // from -29.5 to 30.5.
            var grid = new GameObject("Grid", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            grid.sprite = BlankSprite("Grid");
            grid.transform.position = new Vector3(0.5f, 0.5f);
            grid.transform.localScale = new Vector3(80, 60, 1);
            var background = new GameObject("Background", typeof(SpriteRenderer));
            background.GetComponent<SpriteRenderer>().sprite = BlankSprite("Background");
            background.transform.position = new Vector3(0.5f, 0.5f);

            var camera = new GameObject("Main Camera", typeof(Camera), typeof(Cam));
            camera.transform.position = new Vector3(0.5f, 0.5f, -10);
            // With orthographic size 10, the view is 20 units tall.
            camera.GetComponent<Camera>().orthographicSize = 10;
            var prediction = new GameObject("Prediction Camera", typeof(Camera), typeof(PredictionCam));
            // The prediction camera starts disabled.
            prediction.GetComponent<Camera>().enabled = false;

            // The UI: a canvas that follows the main camera's view.
            var canvasGo = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
            var canvas = canvasGo.GetComponent<Canvas>();
            // The canvas renders through the main camera, so the UI follows that camera's view.
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = camera.GetComponent<Camera>();
            var ui = canvasGo.transform;
            var notch = (RectTransform)Host.Child(ui, "Notch", typeof(RectTransform)).transform;
            // Sized to the screen, with left, right and bottom children at its edges: on
            // 1920x1080, Notch Left sits at (-960, 0) and Notch Bottom at (0, -540).
            notch.sizeDelta = new Vector2(Screen.width, Screen.height);
            Host.Child(notch, "Notch Left").transform.localPosition = new Vector3(-Screen.width / 2f, 0);
            Host.Child(notch, "Notch Right").transform.localPosition = new Vector3(Screen.width / 2f, 0);
            Host.Child(notch, "Notch Bottom").transform.localPosition = new Vector3(0, -Screen.height / 2f);
            var viewPort = (RectTransform)Host.Child(ui, "View Port", typeof(RectTransform)).transform;
            viewPort.sizeDelta = new Vector2(Screen.width, Screen.height);
            var coord = Host.Child<TextMeshProUGUI>(ui, "Coordinates");
            var removeBtn = UiButton(ui, "Remove Button");
            // The remove button starts hidden.
            removeBtn.gameObject.SetActive(false);
            var search = Host.Child<TMP_InputField>(ui, "Search Field");

            // PlannerMenu lives on its own object, while the UI pieces it controls sit on the
            // canvas.
            var menuGo = new GameObject("Planner Menu", typeof(PlannerMenu));
            var menu = menuGo.GetComponent<PlannerMenu>();
            var menuPanel = Host.Child(ui, "Menu Panel", typeof(Image));
            var statsPanel = Host.Child(ui, "Stats Panel", typeof(Image));
            var moveBtn = UiButton(ui, "Move");
            Host.Set(menu, "searchInput", search);
            Host.Set(menu, "moveBtn", moveBtn);
            Host.Set(menu, "menuBtn", UiButton(ui, "Menu"));
            Host.Set(menu, "statsBtn", UiButton(ui, "Stats"));
            Host.Set(menu, "saveBtn", UiButton(menuPanel.transform, "Save"));
            Host.Set(menu, "backBtn", UiButton(menuPanel.transform, "Back"));
            Host.Set(menu, "menuPanel", menuPanel);
            Host.Set(menu, "statsPanel", statsPanel);

            var cam = camera.GetComponent<Cam>();
            cam.grid = grid;
            cam.background = background.transform;
            cam.notch = notch;
            // Found by child name, so these strings must match the names the notch children were
            // created with.
            cam.notchLeft = notch.Find("Notch Left");
            cam.notchRight = notch.Find("Notch Right");
            cam.notchBottom = notch.Find("Notch Bottom");
            cam.canvas = canvasGo.GetComponent<CanvasScaler>();
            cam.moveButton = moveBtn;
            cam.viewPort = viewPort;
            cam.menu = menu;

            var undoRedo = new GameObject("Undo Redo", typeof(UndoRedo)).GetComponent<UndoRedo>();
            var placement = new GameObject("Block Placement", typeof(BuildSystem));
            var build = placement.GetComponent<BuildSystem>();
            // Every mask holds the base rows; blocks and props share their cells.
            int baseMask = LayerMask.GetMask("Base");
            // Blocks and props get identical masks.
            Host.Set(build, "blockLayer", (LayerMask)(LayerMask.GetMask("Blocks", "Props") | baseMask));
            Host.Set(build, "propsLayer", (LayerMask)(LayerMask.GetMask("Blocks", "Props") | baseMask));
            Host.Set(build, "backgroundLayer", (LayerMask)(LayerMask.GetMask("Backgrounds") | baseMask));
            Host.Set(build, "specialLayer", (LayerMask)(LayerMask.GetMask("Specials") | baseMask));
            Host.Set(build, "wireLayer", (LayerMask)(LayerMask.GetMask("Wires") | baseMask));
            Host.Set(build, "coord", coord);
            Host.Set(build, "removeBtn", removeBtn);
            Host.Set(build, "undoredo", undoRedo);
            build.menu = menu;

            // The brush: its object holds only what it makes (Reset clears its children).
            var brush = new GameObject("Brush", typeof(Brush)).GetComponent<Brush>();
            // Brush and BuildSystem hold references to each other.
            brush.bs = build;
            build.brush = brush;
            brush.pos1Sprite = BlankSprite("Position 1");
            brush.pos2Sprite = BlankSprite("Position 2");
            brush.highlightSprite = BlankSprite("Highlight");
            brush.brushBtn = UiButton(ui, "Brush Button");
            brush.brushSettings = Host.Child(ui, "Brush Settings", typeof(Image));
            brush.allBtns = new List<Button>();
            // Shape numbers start at 1: index i sends "i+1, true" to ChangeShape, so "Lines", at
            // index 4, sends "5, true".
            string[] shapes = { "Outline", "Filled", "Checkered Outline", "Checkered Fill", "Lines", "Triangle", "Inverted Triangle", "Diamond" };
            for (int i = 0; i < shapes.Length; i++)
            {
                var b = UiButton(brush.brushSettings.transform, shapes[i]);
                b.onClick.AddPersistentListener(brush, "ChangeShape", (i + 1) + ", true");
                // Each shape button also passes itself to LockBtn.
                b.onClick.AddPersistentListener(brush, "LockBtn", b);
                brush.allBtns.Add(b);
            }
            UiButton(brush.brushSettings.transform, "Accept").onClick.AddPersistentListener(brush, "OnAccept");
            Host.Set(brush, "ur", undoRedo);

            // The base rows: lava, mix and base block prefabs, layer 13, each with its item.
            var baseHandler = new GameObject("Base", typeof(BaseHandler)).GetComponent<BaseHandler>();
            foreach (var (field, name) in new[] { ("baseLava", "Lava"), ("baseMix", "Lava Mix"), ("baseBlock", "Bedrock") })
            {
                // Each base row is a prefab with a sprite, a collider and a BlockSystem that holds
                // its item.
                var row = Host.Prefab(new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BlockSystem)));
                row.layer = 13;
                var item = ScriptableObject.CreateInstance<Items>();
                item.name = name;
                // The renderer and the item share one sprite, loaded from paths such as
                // "Planner/Base/Lava Mix".
                item.sprite = row.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Planner/Base/" + name);
                item.type = ItemType.Blocks;
                item.ZIndex = 3;
                row.GetComponent<BlockSystem>().item = item;
                Host.Set(baseHandler, field, row);
            }
        }
    }
}
