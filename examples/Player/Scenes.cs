// The scene builders: what Unity's scene files hold, made in code. Each scene is split into parts, one file a part.
using System;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        public static void Register()
        {
            Host.RegisterScene(0, MainMenu);
            Host.RegisterScene(1, Planner);
            Host.RegisterScene(2, SetCreator);
        }

        // Scene 0: the main menu.
        static void MainMenu()
        {
            MainMenuPanels();
            MainMenuPlanners();
        }
        static partial void MainMenuPanels();
        static partial void MainMenuPlanners();

        // Scene 1: the block planner.
        static void Planner()
        {
            PlannerCore();
            PlannerBlockMenu();
            PlannerSaving();
            PlannerCustoms();
        }
        static partial void PlannerCore();
        static partial void PlannerBlockMenu();
        static partial void PlannerSaving();
        static partial void PlannerCustoms();

        // Scene 2: the wearables set creator.
        static void SetCreator()
        {
            SetCreatorScene();
        }
        static partial void SetCreatorScene();

        /// <summary>A new "World Manager" (its WorldManager holds the planner's name) with these components before it.</summary>
        static GameObject WorldManager(params Type[] more) => new GameObject("World Manager", more.Append(typeof(global::WorldManager)).ToArray());
        static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
        static TMP_Text Label(Transform parent, string name, string text)
        {
            var t = Host.Child<TextMeshProUGUI>(parent, name);
            t.text = text;
            return t;
        }
    }
}
