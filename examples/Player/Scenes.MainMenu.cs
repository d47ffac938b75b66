// Scene 0, part 1: "World Manager", the canvas with the menu buttons and panels (PanelHandler), the fish price
// calculator (Calculator) and the gem calculator (MiningCal). The planner list goes in Scenes.MainMenuPlanners.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the world manager and the menu canvas, then wires PanelHandler and both
        /// calculators. Host.Set takes field names as strings, so a misspelt name is caught only at
        /// run time.
        /// </summary>
        static partial void MainMenuPanels()
        {
            var manager = WorldManager(typeof(StartUp), typeof(DDOL));
            // PanelHandler sits on the canvas itself, so panels is read back from the canvas.
            var canvas = new GameObject("Canvas", typeof(Canvas), typeof(CanvasScaler), typeof(SafeArea), typeof(PanelHandler)).transform;
            var panels = canvas.GetComponent<PanelHandler>();

            // The home page: StartUp shows it; it holds the title, the shop and the menu buttons.
            var start = Host.Child(canvas, "Start Panel", typeof(Image));
            start.SetActive(false);
            Host.Set(manager.GetComponent<StartUp>(), "startPanel", start);
            Host.Set(panels, "title", Host.Child(start.transform, "Title", typeof(Image)));
            // shop is assigned directly; the other PanelHandler fields go through Host.Set.
            panels.shop = Host.Child(start.transform, "Shop", typeof(Image));
            var buttons = Host.Child(start.transform, "Menu Buttons", typeof(Image)).transform;
            // Each pair gives the button object's name and the PanelHandler field that receives
            // it.
            foreach (var (name, field) in new[] { ("Home", "homeBtn"), ("Planner", "plannerBtn"), ("Set", "setBtn"), ("Calculator", "calculatorBtn"),
                ("Calculator 2", "calculatorBtn2"), ("About", "aboutBtn"), ("Discord", "discordBtn"), ("Instagram", "instagramBtn"), ("Quit", "quitBtn") })
                Host.Set(panels, field, Host.Child<Button>(buttons, name));

            // Each page: the panel and the "full" part inside it that the opening animation shows last.
            var full = new Dictionary<string, Transform>();
            foreach (var name in new[] { "Planner", "Set", "Calculator", "Calculator 2", "About" })
            {
                // "Calculator 2" yields page "Calculator" and suffix " 2". That produces objects
                // "Calculator Panel 2" and "Calculator Full 2" and fields calculatorPanel2 and
                // calculatorFullPanel2. "Planner" gets no suffix: plannerPanel and
                // plannerFullPanel.
                string page = name.Replace(" 2", ""), two = name.EndsWith(" 2") ? " 2" : "";
                var panel = Host.Child(canvas, page + " Panel" + two, typeof(Image));
                full[name] = Host.Child(panel.transform, page + " Full" + two, typeof(Image)).transform;
                Host.Set(panels, page.ToLower() + "Panel" + two.Trim(), panel);
                Host.Set(panels, page.ToLower() + "FullPanel" + two.Trim(), full[name].gameObject);
            }
            // The closing panel starts inactive.
            var closing = Host.Child(canvas, "Closing Panel", typeof(Image));
            closing.SetActive(false);
            Host.Set(panels, "closingPanel", closing);

            // Both calculators: a keypad whose keys their Start wires, and one row of five grade fields per kind.
            void Keypad(MonoBehaviour cal, Transform parent)
            {
                // Twelve digit and edit keys go inside the grid, but "00" is placed under the
                // parent, outside the grid.
                var grid = Host.Child<GridLayoutGroup>(parent, "Keypad");
                Host.Set(cal, "grid", grid);
                foreach (var key in new[] { "AC", "C", "Del", "7", "8", "9", "4", "5", "6", "1", "2", "3", "0" })
                    Host.Set(cal, "btn" + key, Host.Child<Button>(grid.transform, key));
                Host.Set(cal, "btn00", Host.Child<Button>(parent, "00"));
            }
            void Rows(MonoBehaviour cal, Transform parent, string kindName, string[] kinds)
            {
                var grid = Host.Child<GridLayoutGroup>(parent, kindName + " Panel");
                ((RectTransform)grid.transform).sizeDelta = new Vector2(586, 900);
                // Field names come from kindName: "Fish" gives fishPanel, fishGrid and, later,
                // fishIcons.
                Host.Set(cal, kindName.ToLower() + "Panel", (RectTransform)grid.transform);
                Host.Set(cal, kindName.ToLower() + "Grid", grid);
                var icons = new List<GameObject>();
                foreach (var kind in kinds)
                {
                    var row = Host.Child(grid.transform, kind, typeof(Image)).transform;
                    // Lower-cases the first letter and drops the spaces: "Dumb Fish" gives
                    // dumbFish and dumbFishGrids, "Acid Puffer" gives acidPuffer.
                    string field = char.ToLower(kind[0]) + kind[1..].Replace(" ", "");
                    var grades = Host.Child<GridLayoutGroup>(row, kind + " Grades");
                    var counts = Host.Child<GridLayoutGroup>(row, kind + " Counts");
                    Host.Set(cal, field + "Grids", new List<GridLayoutGroup> { grades, counts });
                    // Five count fields per kind, named "Dumb Fish 1" to "Dumb Fish 5", all inside
                    // the counts grid.
                    Host.Set(cal, field, Enumerable.Range(1, 5).Select(i => Host.Child<TMP_InputField>(counts.transform, kind + " " + i)).ToList());
                    // Every count field starts at "0".
                    foreach (var count in counts.GetComponentsInChildren<TMP_InputField>(true)) count.text = "0";
                    // Each row adds two icons, normal and mirrored, so the icons list holds two
                    // entries per kind in row order.
                    icons.Add(Host.Child(row, kind + " Icon", typeof(Image)));
                    icons.Add(Host.Child(row, kind + " Icon Mirrored", typeof(Image)));
                }
                Host.Set(cal, kindName.ToLower() + "Icons", icons);
            }

            // The calculator component goes on the page panel, the parent of its full part, not on
            // the full part itself.
            var fish = full["Calculator"].parent.gameObject.AddComponent<Calculator>();
            Keypad(fish, full["Calculator"]);
            var fishBox = Host.Child(full["Calculator"], "Fish Box", typeof(Image));
            fishBox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 150);
            Host.Set(fish, "fishBox", fishBox);
            Rows(fish, fishBox.transform, "Fish", new[] { "Dumb Fish", "King Fish", "Herring", "Gold Fish", "Butterfly Fish", "Halibut",
                "Carp", "Sea Angler", "Piranha", "Tuna", "Acid Puffer", "Crab" });
            var totalBox = Host.Child(full["Calculator"], "Total Box", typeof(Image));
            totalBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
            Host.Set(fish, "totalBox", totalBox);
            Host.Set(fish, "total", Host.Child<TextMeshProUGUI>(totalBox.transform, "Fish Total"));
            var perkBoxes = new List<GameObject>();
            // Produces fields perk1, perk3 and perk5; perkBox receives the three boxes in the same
            // order.
            foreach (var perk in new[] { "1", "3", "5" })
            {
                perkBoxes.Add(Host.Child(full["Calculator"], "Perk " + perk + " Box", typeof(Image)));
                Host.Set(fish, "perk" + perk, Host.Child<TextMeshProUGUI>(perkBoxes[^1].transform, "Perk " + perk));
            }
            Host.Set(fish, "perkBox", perkBoxes);
            var perks = Host.Child<Button>(full["Calculator"], "Perks");
            // Perks calls PerkToggle on the fish calculator, bound by method name.
            perks.onClick.AddPersistentListener(fish, "PerkToggle");
            var perksText = Host.Child<TextMeshProUGUI>(perks.transform, "Perks Text");
            // The perks label starts as "-".
            perksText.text = "-";
            Host.Set(fish, "toggleBtnText", perksText);

            // The gem calculator follows the same pattern, but its rows sit directly under the
            // full part, with no surrounding box.
            var gems = full["Calculator 2"].parent.gameObject.AddComponent<MiningCal>();
            Keypad(gems, full["Calculator 2"]);
            Rows(gems, full["Calculator 2"], "Gem", new[] { "Topaz", "Emerald", "Sapphire", "Ruby", "Diamond" });
            Host.Set(gems, "total", Host.Child<TextMeshProUGUI>(full["Calculator 2"], "Gem Total"));
        }
    }
}
