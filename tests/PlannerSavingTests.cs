using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Threading;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlannerSavingTests : TestHost
    {
        string Data => Path.Combine(Documents, "PW Tools Data");
        static byte[] Png => new Texture2D(32, 32).EncodeToPNG();

        // What a block menu slot (or a custom slot) does: selects the item to place.
        static void Select(string name, ItemType type, int z)
        {
            var i = ScriptableObject.CreateInstance<Items>();
            i.name = name; i.type = type; i.ZIndex = z;
            i.sprite = Resources.Load<Sprite>("Planner/" + type + "/" + name);
            if (name.StartsWith("Custom")) { var t = new Texture2D(2, 2); t.LoadImage(Png); i.sprite = Sprite.Create(t, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32); i.sprite.name = name; }
            Find<BuildSystem>("Block Placement").item = i;
        }
        static string Placed() => string.Join(" | ", Find("Block Placement").transform.Cast<Transform>().Select(t =>
        {
            var r = t.GetComponent<SpriteRenderer>();
            var i = t.GetComponent<BlockSystem>().item;
            return $"{t.name}@{t.position} {i.type} layer {t.gameObject.layer} order {r.sortingOrder} {r.sprite?.name} {r.color.a}";
        }).OrderBy(s => s));
        T Load<T>(string world) { using var fs = File.OpenRead(Path.Combine(Data, world + ".pwt")); return (T)new BinaryFormatter().Deserialize(fs); }
        void Write(string world, object data)
        {
            Directory.CreateDirectory(Data);
            using var fs = File.Create(Path.Combine(Data, world + ".pwt"));
            new BinaryFormatter().Serialize(fs, data);
        }

        [Fact]
        public void SaveAndReopen()
        {
            Start();
            Run("click Planner", "wait 1", "click New", "type Name mine", "click Create", "frames 2");
            var manager = Find<XMLManager>("Save Manager");
            manager.worldList.custom.Add(new CustomData { name = "Custom1", normal = Png });
            manager.worldList.adsWatched = 2;
            Run("cell 0 0");
            Select("Wooden Chair", ItemType.Props, 4); Run("cell 1 0");
            Select("Stone Background", ItemType.Backgrounds, 1); Run("cell 1 1");
            Select("Artificial Sun", ItemType.Specials, 5); Run("cell 2 1");
            Select("Wire", ItemType.Wires, 6); Run("cell 3 1");
            Select("Custom1", ItemType.Blocks, 3); Run("cell 4 0");
            Run("click Menu", "click \"Night Button\"", "click Save");
            Assert.True(File.Exists(Path.Combine(Data, "MINE.pwt")));
            Run("click Menu", "cell 5 0", "frames 1");
            string placed = Placed();
            Run("click Menu", "click Back", "frames 2");

            Assert.Single(Host.AllNamed("World Manager"));
            Assert.Equal(1440, Find("MINE").transform.Find("Planner/Image").GetComponent<Image>().sprite.texture.width);
            Run("click MINE/Image", "frames 2");
            Assert.Equal(placed, Placed());
            Assert.Contains("Custom1@(4.00, 0.00, 0.00) Blocks layer 8 order 3 Custom1 1", placed);
            Assert.Equal((false, true, false), (Find("Sky").activeSelf, Find("Night").activeSelf, Find<Button>("Night Button").interactable));
            manager = Find<XMLManager>("Save Manager");
            Assert.Equal(("Custom1", 2), (manager.worldList.custom.Single().name, manager.worldList.adsWatched));
        }

        [Fact]
        public void OldPlanners()
        {
            Directory.CreateDirectory(Data);
            File.WriteAllText(Path.Combine(Data, "OLD.xml"), "<BlockList><list><BlockEntry><name>Stone Block</name><sprite>Stone Block</sprite>" +
                "<type>Blocks</type><zIndex>3</zIndex><pos><x>3</x><y>-2</y></pos></BlockEntry><BlockEntry><name>Wooden Chair</name>" +
                "<sprite>Wooden Chair</sprite><type>Props</type><zIndex>4</zIndex><pos><x>5</x><y>6</y></pos></BlockEntry></list></BlockList>");
            Start();
            Run("click Planner", "wait 1", "click OLD/Image", "frames 2");
            Assert.Equal("Stone Block@(3.00, -2.00, 0.00) Blocks layer 8 order 3 Stone Block 1 | " +
                "Wooden Chair@(5.00, 6.00, 0.00) Props layer 9 order 4 Wooden Chair 1", Placed());
        }

        [Fact]
        public void Background()
        {
            Start(1);
            Run("click Menu", "click \"Night Button\"");
            Assert.Equal((false, true, false), (Find("Sky").activeSelf, Find("Night").activeSelf, Find("Cave").activeSelf));
            Assert.Equal((true, false, true), (Find<Button>("Sky Button").interactable, Find<Button>("Night Button").interactable, Find<Button>("Cave Button").interactable));
            Run("click \"Cave Button\"");
            Assert.Equal((false, false, true), (Find("Sky").activeSelf, Find("Night").activeSelf, Find("Cave").activeSelf));
            Assert.Equal((true, true, false), (Find<Button>("Sky Button").interactable, Find<Button>("Night Button").interactable, Find<Button>("Cave Button").interactable));
        }

        string[] Shots() => Directory.Exists(Path.Combine(Pictures, "PWToolsScreenshots")) ? Directory.GetFiles(Path.Combine(Pictures, "PWToolsScreenshots")) : new string[0];

        [Fact]
        public void Screenshot()
        {
            Start(1);
            Run("click Menu", "click \"Night Button\"", "click Save", "click Screenshot");
            string file = Shots().Single();
            Assert.Matches(@"^world1_\d{8}_\d{6}\.png$", Path.GetFileName(file));
            Assert.Equal("Wrote screenshot to " + file, Find<TMP_Text>("Screenshot Notice(Clone)").text);
            var image = new Texture2D(2, 2);
            for (int i = 0; i < 100 && !image.LoadImage(File.ReadAllBytes(file)); i++) Thread.Sleep(100);
            Assert.Equal((2880, 2160), (image.width, image.height));
            var render = Find("Render Camera");
            Assert.Equal((Vector3.one, Vector3.one, 30f, new Vector3(0.5f, 0.5f, -10)), (Find("Block Placement").transform.localScale,
                Find("Base").transform.localScale, render.GetComponent<Camera>().orthographicSize, render.transform.position));
            Assert.Equal((false, true, true, true), (Find("Night Render").activeSelf, Find("Background").activeSelf, Find("Night").activeSelf, Find("Brush").activeSelf));
            Run("wait 2");
            Assert.Null(Host.Named("Screenshot Notice(Clone)"));
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void SKeyCapturesUnlessTypingInSearch(bool typing, int shots)
        {
            Start(1);
            if (typing) Run("type \"Search Field\" s");
            Run("key s");
            Assert.Equal(shots, Shots().Length);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not a planner")]
        public void MissingOrUnreadablePlannerOpensEmpty(string content)
        {
            if (content != null) { Directory.CreateDirectory(Data); File.WriteAllText(Path.Combine(Data, "world1.pwt"), content); }
            Start(1);
            Assert.Equal("", Placed());
            Assert.Equal(content != null, Output.Any(l => l.StartsWith("Could not read")));
            Run("cell 0 0", "click Menu", "click Save");
            Assert.Single(Load<WorldData>("world1").list);
        }

        // A planner's blocks come back from its file with every field and are saved again with the same ones;
        // an old planner's file (a BlockList) opens the same way.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EveryBlockFieldRoundTrips(bool blockList)
        {
            var entries = new[]
            {
                new BlockEntry { name = "Soil Block", sprite = "Soil Block alt", type = ItemType.Blocks, zIndex = 3, x = -5, y = 7, z = 1, bg = 2 },
                new BlockEntry { name = "Oil Lantern", sprite = "Oil Lantern", type = ItemType.Props, zIndex = 4, x = 40, y = 30, bg = 2 },
            }.ToList();
            var world = new WorldData { adsWatched = 1, list = entries.Append(
                new BlockEntry { name = "Custom1", sprite = "Custom1", type = ItemType.Specials, zIndex = 5, x = 2, y = 3, bg = 2 }).ToList() };
            world.custom.Add(new CustomData { name = "Custom1", normal = Png, type = 3 });
            Write("world1", blockList ? new BlockList { list = entries } : world);
            Start(1);
            Assert.Equal((blockList ? "" : "Custom1@(2.00, 3.00, 0.00) Specials layer 11 order 5 Custom1 1 | ") +
                "Oil Lantern@(40.00, 30.00, 0.00) Props layer 9 order 4 Oil Lantern 1 | Soil Block@(-5.00, 7.00, 1.00) Blocks layer 8 order 3 Soil Block alt 1", Placed());
            Assert.Equal((false, true), (Find("Sky").activeSelf, Find("Cave").activeSelf));
            Run("click Menu", "click Save");
            var saved = Load<WorldData>("world1");
            string Fields(BlockEntry e) => $"{e.name} {e.sprite} {e.type} {e.zIndex} {e.x} {e.y} {e.z} {e.bg}";
            Assert.Equal((blockList ? entries : world.list).Select(Fields), saved.list.Select(Fields));
            Assert.Equal(blockList ? 0 : 1, saved.adsWatched);
        }
    }
}
