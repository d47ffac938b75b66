/*
 * Drives the planner scene, loaded by Start(1), through text commands passed to Run, then checks
 * what the grid, the undo history, the brush and the camera hold. Placed() is read as name@x,y
 * entries joined by " | ", and as an empty string when nothing is placed. A bare "cell x y" places
 * the selected item. A trailing right, middle or none instead removes, picks, or only moves the
 * pointer. "frames n" and "wait s" let the scene update before a check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlannerTests : TestHost
    {
        /// <summary>
        /// The build system sits on the "Block Placement" object, whose children are the placed
        /// blocks, so tests read and swap its current item here.
        /// </summary>
        BuildSystem Build => Find<BuildSystem>("Block Placement");
        /// <summary>
        /// Ctrl+Z: z must be pressed while left ctrl is held, so the release comes last.
        /// </summary>
        void Undo() => Run("hold left ctrl", "key z", "release left ctrl");
        Camera Cam => Camera.main;
        /// <summary>
        /// Drops z and keeps at most three decimals, so a camera at (-2.5, -1.5, z) reads
        /// "-2.5,-1.5".
        /// </summary>
        static string At(Vector3 v) => $"{v.x:0.###},{v.y:0.###}";

        [Fact]
        public void PlaceAndRemove()
        {
            Start(1);
            Run("cell 0 0");
            var block = Find("Block Placement").transform.GetChild(0).gameObject;
            // A first click on cell 0,0 places a Soil Block, the default selection, at the origin
            // on layer 8.
            Assert.Equal(("Soil Block", 8, (Vector3)Vector2.zero), (block.name, block.layer, block.transform.position));
            Assert.NotNull(block.GetComponent<BoxCollider2D>());
            // Each placed block holds its own item object rather than sharing the selection's
            // reference.
            Assert.NotSame(Build.item, block.GetComponent<BlockSystem>().item);
            // The label offsets grid coordinates by 40 and 30, so cell 0,0 shows "40, 30".
            Assert.Equal("40, 30", Find<TMPro.TMP_Text>("Coordinates").text);
            // Clicking the occupied cell again and then moving to 0,-29 leaves the template tinted
            // half-transparent red, and neither click adds a block.
            Run("cell 0 0", "cell 0 -29");
            Assert.Equal(new Color(1, 0, 0, 0.5f), Find<SpriteRenderer>("Current Block Template").color);
            // Cell 45,0 lies past the right edge: nothing is placed, and the label keeps "40, 1"
            // from cell 0,-29.
            Run("cell 45 0");
            Assert.Equal("Soil Block@0,0", Placed());
            Assert.Equal("40, 1", Find<TMPro.TMP_Text>("Coordinates").text);
            Select("Props", "Oil Lantern");
            // A middle click picks the block under the pointer, so Soil Block replaces the Oil
            // Lantern selection.
            Run("cell 0 0 middle");
            Assert.Equal("Soil Block", Build.item.name);
            Run("cell 0 0 right");
            Assert.Equal("", Placed());
        }

        [Fact]
        public void BlockLooks()
        {
            Start(1);
            // An uncovered soil block shows its alternate sprite; one frame lets the sprite
            // update.
            Run("cell 0 0", "frames 1");
            var soil = Find("Block Placement").transform.Find("Soil Block").GetComponent<SpriteRenderer>();
            Assert.Equal("Soil Block alt", soil.sprite.name);
            // A block placed directly above covers it, and the plain sprite returns.
            Run("cell 0 1", "frames 1");
            Assert.Equal("Soil Block", soil.sprite.name);
            Select("Specials", "Artificial Sun");
            Run("cell 3 0");
            Select("Props", "Oil Lantern");
            Run("cell 5 0");
            Select("Specials", "Portal");
            Run("cell 7 0", "frames 1");
            // The sun's glow sits on its cell, while the lantern's glow is raised by 0.2.
            Assert.Equal(new Vector3(3, 0), Find("Sun Glow").transform.position);
            Assert.Equal(new Vector3(5, 0.2f), Find("Lantern Glow").transform.position);
            var portal = Find("Block Placement").transform.Find("Portal").GetComponent<SpriteRenderer>();
            // The query is lazy, so ToArray runs it: each step reads the sprite and then waits 0.1
            // s, showing three portal frames that wrap back to frame 0 on the fourth read.
            var frames = Enumerable.Range(0, 4).Select(_ => { var n = portal.sprite.name; Run("wait 0.1"); return n; });
            Assert.Equal(new[] { "Portal 0", "Portal 1", "Portal 2", "Portal 0" }, frames.ToArray());
        }

        [Fact]
        public void UndoAndRedo()
        {
            Start(1);
            Run("cell 0 0", "cell 1 0", "cell 0 0 right");
            // The first undo restores the removed block; the second takes back the placement at
            // 1,0.
            Undo();
            Assert.Equal("Soil Block@0,0 | Soil Block@1,0", Placed());
            Undo();
            Assert.Equal("Soil Block@0,0", Placed());
            Run("hold left ctrl", "key y", "release left ctrl");
            Assert.Equal("Soil Block@0,0 | Soil Block@1,0", Placed());
            // Placing at 2,0 drops the remaining redo step, so this Ctrl+Y does not remove the
            // block at 0,0 again.
            Run("cell 2 0", "hold left ctrl", "key y", "release left ctrl");
            Assert.Equal("Soil Block@0,0 | Soil Block@1,0 | Soil Block@2,0", Placed());
        }

        [Fact]
        public void AnAnimatedBlockWithAnAlternateAnimatesWhenCoveredAndKeepsItsAlternateWhenNot()
        {
            // Blank 32×32 PNGs under the Resources root let Resources.Load find a torch sprite,
            // its alternate and two animation frames; the finally block deletes them even when an
            // assert fails.
            var files = new[] { "Blocks/Test Torch", "Alt/Test Torch alt", "Animations/Test Torch 0", "Animations/Test Torch 1" }.Select(n => Path.Combine(Resources.Root, "Planner", n + ".png")).ToArray();
            foreach (var f in files) File.WriteAllBytes(f, new Texture2D(32, 32).EncodeToPNG());
            try
            {
                Start(1);
                // A soil block at 0,1 covers the torch placed below it.
                Run("cell 0 1");
                Build.item = ScriptableObject.CreateInstance<Items>();
                (Build.item.name, Build.item.sprite, Build.item.type) = ("Test Torch", Resources.Load<Sprite>("Planner/Blocks/Test Torch"), ItemType.Blocks);
                Run("cell 0 0", "frames 1");
                var torch = Find("Block Placement").transform.Find("Test Torch").GetComponent<BlockSystem>();
                string Looks() => string.Join(",", Enumerable.Range(0, 3).Select(_ => { var n = torch.GetComponent<SpriteRenderer>().sprite.name; Run("wait 0.1"); return n; }));
                // While covered, the torch cycles its two frames: 0, 1, then 0 again.
                Assert.Equal("Test Torch 0,Test Torch 1,Test Torch 0", Looks());
                Run("cell 0 1 right", "frames 1");
                var item = torch.item;
                // Once uncovered, it shows the alternate on every read, and its item reference
                // stays the same object.
                Assert.Equal("Test Torch alt,Test Torch alt,Test Torch alt", Looks());
                Assert.Same(item, torch.item);
            }
            finally { foreach (var f in files) File.Delete(f); }
        }

        [Fact]
        public void TouchRemoveModeCanBeUndone()
        {
            // On Android the Remove button turns the next tap on a cell into a removal, and that
            // removal is a step undo can take back.
            Host.Platform = RuntimePlatform.Android;
            Start(1);
            Run("cell 0 0", "click \"Remove Button\"", "cell 0 0");
            Assert.Equal("", Placed());
            Undo();
            Assert.Equal("Soil Block@0,0", Placed());
        }

        [Fact]
        public void UndoOfAStepThatPlacesThenRemovesInOneCellLeavesItEmpty()
        {
            Start(1);
            // Pushes one step holding two actions on the same cell, which undo must clear
            // entirely.
            Find<UndoRedo>("Undo Redo").AddData(new List<Action> { new Action(Build.item, Vector3.zero, false, true), new Action(Build.item, Vector3.zero, true, false) }, true);
            Undo();
            Assert.Equal("", Placed());
        }

        [Fact]
        public void UndoInACellWithAnArtificialSunRemovesTheBackgroundOnly()
        {
            Start(1);
            Select("Specials", "Artificial Sun");
            Run("cell 3 4", "frames 1");
            Select("Backgrounds", "Soil Background");
            Run("cell 3 4");
            // Undo takes back only the background step and leaves the sun in the cell.
            Undo();
            Assert.Equal("Artificial Sun@3,4", Placed());
        }

        [Fact]
        public void UndoKeepsTenSteps()
        {
            Start(1);
            for (int x = 0; x < 12; x++) Run($"cell {x} 0");
            for (int i = 0; i < 12; i++) Undo();
            // Only the last ten steps are kept, so of twelve placements 12 − 10 = 2 survive, at
            // 0,0 and 1,0.
            Assert.Equal("Soil Block@0,0 | Soil Block@1,0", Placed());
        }

        [Fact]
        public void BrushReplacesArea()
        {
            Start(1);
            Run("cell 1 1");
            Select("Props", "Oil Lantern");
            Run("cell 2 2");
            Select("Blocks", "Stone Block");
            Run("click \"Brush Button\"");
            Assert.True(Find("Brush Settings").activeSelf);
            // Corners 1,1 and 3,2 mark a 3×2 area; Filled and Accept turn all six cells to stone
            // and close the brush.
            Run("cell 1 1", "cell 3 2", "click Filled", "click Accept");
            Assert.False(Find<Brush>("Brush").brush);
            Assert.False(Find("Brush Settings").activeSelf);
            // The soil at 1,1 is replaced, while the lantern at 2,2 stays beside the stone placed
            // in its cell.
            string stones = "Oil Lantern@2,2 | Stone Block@1,1 | Stone Block@1,2 | Stone Block@2,1 | Stone Block@2,2 | Stone Block@3,1 | Stone Block@3,2";
            Assert.Equal(stones, Placed());
            // One undo takes back the whole stroke as a single step.
            Undo();
            Assert.Equal("Oil Lantern@2,2 | Soil Block@1,1", Placed());
            // The next stroke starts with no area: an early Accept replaces nothing, the same corners preview again.
            Run("click \"Brush Button\"", "click Accept");
            Assert.Equal("Oil Lantern@2,2 | Soil Block@1,1", Placed());
            Run("click \"Brush Button\"", "cell 1 1", "cell 3 2", "click Accept");
            Assert.Equal(stones, Placed());
        }

        /// <summary>
        /// On the default 5×4 area, Outline gives 2·5 + 2·4 − 4 = 14 cells and Filled all 20.
        /// Checkered Fill keeps the cells with even x+y, 10 of 20, and a second click takes the odd
        /// ones. A second click on Lines switches from columns 1, 3, 5 to rows 2 and 4.
        /// </summary>
        [Theory]
        [InlineData("Outline", 1, "1,1 1,2 1,3 1,4 2,1 2,4 3,1 3,4 4,1 4,4 5,1 5,2 5,3 5,4")]
        [InlineData("Filled", 1, "1,1 1,2 1,3 1,4 2,1 2,2 2,3 2,4 3,1 3,2 3,3 3,4 4,1 4,2 4,3 4,4 5,1 5,2 5,3 5,4")]
        [InlineData("Checkered Outline", 1, "1,1 1,2 2,4 3,1 4,4 5,1 5,2")]
        [InlineData("Checkered Outline", 2, "1,3 1,4 2,1 3,4 4,1 5,3 5,4")]
        [InlineData("Checkered Fill", 1, "1,1 1,3 2,2 2,4 3,1 3,3 4,2 4,4 5,1 5,3")]
        [InlineData("Checkered Fill", 2, "1,2 1,4 2,1 2,3 3,2 3,4 4,1 4,3 5,2 5,4")]
        [InlineData("Lines", 1, "1,1 1,2 1,3 1,4 3,1 3,2 3,3 3,4 5,1 5,2 5,3 5,4")]
        [InlineData("Lines", 2, "1,2 1,4 2,2 2,4 3,2 3,4 4,2 4,4 5,2 5,4")]
        [InlineData("Triangle", 1, "1,1 2,1 2,2 2,3 3,1 3,2 3,3 3,4 4,1 4,2 4,3 5,1")]
        [InlineData("Triangle", 2, "1,1 2,1 2,2 2,3 3,1 3,4 4,1 4,2 4,3 5,1")]
        [InlineData("Inverted Triangle", 1, "1,4 2,2 2,3 2,4 3,1 3,2 3,3 3,4 4,2 4,3 4,4 5,4")]
        [InlineData("Inverted Triangle", 2, "1,4 2,2 2,3 2,4 3,1 3,4 4,2 4,3 4,4 5,4")]
        [InlineData("Diamond", 1, "1,2 2,1 2,2 2,3 2,4 3,1 3,2 3,3 3,4 4,1 4,2 4,3 4,4 5,2")]
        [InlineData("Diamond", 2, "1,2 2,1 2,2 2,3 2,4 3,1 3,4 4,1 4,2 4,3 4,4 5,2")]
        [InlineData("Outline", 1, "1,1 2,1 3,1 4,1 5,1", "5 1")]
        [InlineData("Checkered Outline", 1, "1,1 1,2", "1 4")]
        [InlineData("Triangle", 1, "1,1 1,2 1,3 1,4 1,5", "1 5")]
        [InlineData("Diamond", 1, "1,1 1,2 1,3 1,4 1,5", "1 5")]
        [InlineData("Diamond", 1, "1,3 1,4 2,2 2,3 2,4 2,5 3,1 3,2 3,3 3,4 3,5 3,6 4,2 4,3 4,4 4,5 5,3 5,4", "5 6")]
        public async Task BrushShapeCells(string shape, int clicks, string cells, string corner = "5 4")
        {
            Start(1);
            Run("click \"Brush Button\"", "cell 1 1", $"cell {corner}");
            // A thin area once froze the brush: run on another thread, so that a freeze fails the test.
            await Task.Run(() => { for (int i = 0; i < clicks; i++) Run($"click \"{shape}\""); }).WaitAsync(TimeSpan.FromMinutes(1));
            // Preview cells are the brush's children named Temp…; their positions are sorted as
            // strings, which matches numeric order while coordinates stay single digits.
            var temps = Find("Brush").GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("Temp")).Select(t => $"{t.position.x},{t.position.y}");
            Assert.Equal(cells, string.Join(" ", temps.OrderBy(s => s)));
        }

        [Theory]
        [InlineData("Blocks", "Soil Block", "Props", "Oil Lantern", true)]
        [InlineData("Props", "Oil Lantern", "Blocks", "Stone Block", true)]
        [InlineData("Wirings", "Wire", "Wirings", "Gold Wire", true)]
        [InlineData("Backgrounds", "Soil Background", "Blocks", "Stone Block", false)]
        public void RemoveByLayer(string selKind, string selected, string placedKind, string placed, bool removed)
        {
            Start(1);
            Select(placedKind, placed);
            Run("cell 0 0");
            Select(selKind, selected);
            // The second right click targets row -29, and the Base object's 240 children must
            // stay.
            Run("cell 0 0 right", "cell 0 -29 right");
            Assert.Equal(removed ? "" : placed + "@0,0", Placed());
            Assert.Equal(240, Find("Base").transform.childCount);
        }

        [Theory]
        [InlineData(40, 30, true)]
        [InlineData(-40, 0, false)]
        [InlineData(41, 0, false)]
        [InlineData(0, 31, false)]
        [InlineData(0, -30, false)]
        public void GridBounds(int x, int y, bool placed)
        {
            Start(1);
            var label = Find<TMPro.TMP_Text>("Coordinates");
            string before = label.text;
            Run($"cell {x} {y}");
            Assert.Equal(placed ? $"Soil Block@{x},{y}" : "", Placed());
            Assert.Equal(placed ? $"{x + 40}, {y + 30}" : before, label.text);
        }

        [Fact]
        public void CameraZoomAndPan()
        {
            Start(1);
            // Holding space and dragging by 3,2 moves the camera the opposite way: from 0.5,0.5 to
            // 0.5 − 3, 0.5 − 2 = −2.5,−1.5.
            Run("cell 0 0 none", "hold space", "cell 3 2 none", "release space");
            Assert.Equal("-2.5,-1.5", At(Cam.transform.position));
            Run("click Move", "cell 0 0 none", "hold mouse0", "cell 0 3 none", "release mouse0", "click Move");
            Assert.Equal("-2.5,-4.5", At(Cam.transform.position));
            Assert.Equal("", Placed());
            // After 100 frames of held arrow keys, the viewport's bottom-left corner stops at the
            // grid limit of −39.5,−29.5.
            Run("hold left", "frames 100", "release left", "hold down", "frames 100", "release down");
            Assert.Equal("-39.5,-29.5", At(Cam.ViewportToWorldPoint(Vector3.zero)));
            // Three frames of = zoom in to 1080/128 = 8.4375.
            Run("hold =", "frames 3", "release =");
            Assert.Equal(1080 / 128f, Cam.orthographicSize);
            Run("hold -", "frames 20", "release -");
            Assert.Equal((30f, "0.5,0.5"), (Cam.orthographicSize, At(Cam.transform.position)));
            // One scroll step takes size 30 to 28.
            Run("scroll 1 \"Scroll Zoom\"");
            Assert.Equal(28, Cam.orthographicSize);
        }

        // Zooming out by a step at the grid's left limit keeps the view's left edge on the grid's.
        [Theory]
        [InlineData("key -")]
        [InlineData("scroll -1 \"Scroll Zoom\"")]
        [InlineData("pinch")]
        public void ZoomOutAtTheSideKeepsTheViewOnTheGrid(string zoomOut)
        {
            Start(1);
            Run("hold left", "frames 100", "release left");
            Assert.Equal(-39.5f, Cam.ViewportToWorldPoint(Vector3.zero).x, 3);
            if (zoomOut == "pinch")
            {
                StandIn.Host.Platform = RuntimePlatform.Android;
                // Fingers now at 140 and 260, having moved by +40 and −40, started at 100 and 300,
                // so their gap shrinks from 200 to 120.
                StandIn.Host.Touches = new[] { new Touch { position = new Vector2(140, 500), deltaPosition = new Vector2(40, 0), phase = TouchPhase.Moved },
                    new Touch { position = new Vector2(260, 500), deltaPosition = new Vector2(-40, 0), phase = TouchPhase.Moved } };
                zoomOut = "frames 1";
            }
            Run(zoomOut);
            // Every zoom-out route gives size 12, and the left edge stays on −39.5 to three
            // decimals.
            Assert.Equal(12f, Cam.orthographicSize);
            Assert.Equal(-39.5f, Cam.ViewportToWorldPoint(Vector3.zero).x, 3);
        }
    }
}
