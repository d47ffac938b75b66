// Scene 1, saving part: the backgrounds and their buttons (BackgroundChanger), the render camera with ToPNG and its
// screenshot button, and the save manager's fields.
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
        /// Must run after PlannerCore, because it looks up Canvas, Menu Panel, Main Camera, Save
        /// Manager, Brush, Search Field, Block Placement and Base by name.
        /// </summary>
        static partial void PlannerSaving()
        {
            var ui = Host.Named("Canvas").transform;
            var menuPanel = Host.Named("Menu Panel").transform;
            // The editor background is the object Cam already holds as its background.
            var editorBg = Host.Named("Main Camera").GetComponent<Cam>().background.gameObject;

            // The backgrounds to choose from: shown behind the grid (under the main camera's background), and their
            // copies under the render camera that only a capture shows. The first one is chosen at start.
            var changer = new GameObject("Background Changer", typeof(BackgroundChanger)).GetComponent<BackgroundChanger>();
            var render = new GameObject("Render Camera", typeof(Camera), typeof(ToPNG));
            render.transform.position = new Vector3(0.5f, 0.5f, -10);
            var renderBgs = Host.Child(render.transform, "Render Backgrounds");
            var shown = new List<Transform>();
            var captured = new List<GameObject>();
            changer.buttons = new List<Button>();
            string[] names = { "Sky", "Night", "Cave" };
            for (int i = 0; i < names.Length; i++)
            {
                var bg = Host.Child(editorBg.transform, names[i], typeof(SpriteRenderer));
                bg.GetComponent<SpriteRenderer>().sprite = BlankSprite(names[i]);
                // Only the first background starts active.
                bg.SetActive(i == 0);
                shown.Add(bg.transform);
                var copy = Host.Child(renderBgs.transform, names[i] + " Render", typeof(SpriteRenderer));
                copy.GetComponent<SpriteRenderer>().sprite = BlankSprite(names[i]);
                // All render copies start inactive; shown and captured stay parallel by index.
                copy.SetActive(false);
                captured.Add(copy);
                var button = UiButton(menuPanel, names[i] + " Button");
                // Each button sends its index to Change and itself to ChangeInteract.
                button.onClick.AddPersistentListener(changer, "Change", i);
                button.onClick.AddPersistentListener(changer, "ChangeInteract", button);
                // The first button starts non-interactable, matching the first background being
                // the one shown.
                button.interactable = i != 0;
                changer.buttons.Add(button);
            }
            Host.Set(changer, "backgrounds", shown);

            // The render camera draws only when ToPNG renders it.
            var camera = render.GetComponent<Camera>();
            // Starts disabled, so it draws only when rendered on demand.
            camera.enabled = false;
            camera.backgroundColor = new Color(0.53f, 0.81f, 0.92f, 1);
            var manager = Host.Named("Save Manager").GetComponent<XMLManager>();
            var toPNG = render.GetComponent<ToPNG>();
            toPNG.thisCam = camera;
            toPNG.format = ToPNG.Format.PNG;
            // tempBlockPlacement receives the Brush object.
            toPNG.tempBlockPlacement = Host.Named("Brush");
            var notice = Host.Prefab(new GameObject("Screenshot Notice", typeof(TextMeshProUGUI)));
            Host.Set(toPNG, "prefab", notice);
            Host.Set(toPNG, "canvas", ui);
            Host.Set(toPNG, "manager", manager);
            Host.Set(toPNG, "bg", renderBgs.transform);
            Host.Set(toPNG, "mainBG", editorBg);
            Host.Set(toPNG, "bgc", changer);
            Host.Set(toPNG, "backgrounds", captured);
            Host.Set(toPNG, "searchField", Host.Named("Search Field").GetComponent<TMP_InputField>());
            Host.Set(toPNG, "blockPlacement", Host.Named("Block Placement").transform);
            Host.Set(toPNG, "baseArea", Host.Named("Base").transform);
            UiButton(menuPanel, "Screenshot").onClick.AddPersistentListener(toPNG, "CaptureScreenshot");

            // The save manager and ToPNG reference each other, and both share the same
            // BackgroundChanger.
            Host.Set(manager, "system", Host.Named("Block Placement").GetComponent<BuildSystem>());
            Host.Set(manager, "bgc", changer);
            Host.Set(manager, "toPNG", toPNG);
        }
    }
}
