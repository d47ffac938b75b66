/*
 * Checks planner saving and reopening: the .pwt files, conversion of old XML planners,
 * backgrounds, screenshots, PPM thumbnails, and round-tripping every block field. The tests build
 * worlds through the menu or write files directly. They then save through the planner menu and
 * read the result back with Read, Placed or the thumbnail sprite. ToPNG writes screenshots
 * asynchronously, so the Shots helper polls the folder instead of reading it at once.
 */
using System.IO;
using System.Linq;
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
        static byte[] Png => new Texture2D(32, 32).EncodeToPNG();

        [Fact]
        public void SaveAndReopen()
        {
            Start();
            // The first cell click places the default Soil Block. The chair is placed after
            // Select.
            Run("click Planner", "wait 1", "click New", "type Name mine", "click Create", "frames 2", "cell 0 0");
            Select("Props", "Wooden Chair");
            Run("cell 1 0", "click Menu", "click Save");
            Assert.True(File.Exists(Path.Combine(DataDir, "MINE.pwt")));
            // The chair at 5,0 is placed after the save, but leaving through Back still keeps it,
            // as the final check shows.
            Run("click Menu", "cell 5 0", "frames 1", "click Menu", "click Back", "frames 2");

            // Going back to the menu must not leave a second World Manager.
            Assert.Single(Host.AllNamed("World Manager"));
            Assert.Equal(1440, Find("MINE").transform.Find("Planner/Image").GetComponent<Image>().sprite.texture.width);
            Run("click MINE/Image", "frames 2");
            Assert.Equal("Soil Block@0,0 | Wooden Chair@1,0 | Wooden Chair@5,0", Placed());
        }

        [Fact]
        public void AnOldXmlPlannerOpensWithItsBlocks()
        {
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(DataDir, "OLD.xml"), "<BlockList><list><BlockEntry><name>Stone Block</name><sprite>Stone Block</sprite>" +
                "<type>Blocks</type><zIndex>3</zIndex><pos><x>3</x><y>-2</y></pos></BlockEntry><BlockEntry><name>Wooden Chair</name>" +
                "<sprite>Wooden Chair</sprite><type>Props</type><zIndex>4</zIndex><pos><x>5</x><y>6</y></pos></BlockEntry></list></BlockList>");
            Start();
            Run("click Planner", "wait 1", "click OLD/Image", "frames 2");
            // In the detailed format, Blocks go on layer 8 and Props on layer 9, and the sort
            // order comes from zIndex.
            Assert.Equal("Stone Block@3,-2,0 Blocks layer 8 order 3 Stone Block 1 | Wooden Chair@5,6,0 Props layer 9 order 4 Wooden Chair 1", Placed(true));
        }

        [Fact]
        public void Background()
        {
            Start(1);
            Run("click Menu", "click \"Night Button\"");
            Assert.Equal((false, true, false), (Find("Sky").activeSelf, Find("Night").activeSelf, Find("Cave").activeSelf));
            // The button for the chosen background is disabled and the other two stay enabled.
            Assert.Equal((true, false, true), (Find<Button>("Sky Button").interactable, Find<Button>("Night Button").interactable, Find<Button>("Cave Button").interactable));
        }

        // ToPNG writes the file on a thread of its own: wait up to 5 s for the expected count.
        string[] Shots(int expected = 1)
        {
            string dir = Path.Combine(Pictures, "PWToolsScreenshots");
            string[] files = new string[0];
            // The array is filled inside the predicate so the last listing is returned even if the
            // timeout runs out.
            SpinWait.SpinUntil(() => (files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0]).Length >= expected, 5000);
            return files;
        }

        // A thumbnail made after a screenshot is again thumbnail-sized.
        [Theory]
        [InlineData("mine")]
        [InlineData("a{b}")]
        public void Screenshot(string world)
        {
            Start();
            Run("click Planner", "wait 1", "click New", "type Name " + world, "click Create", "frames 2");
            Run("click Menu", "click \"Night Button\"", "click Save", "click Screenshot");
            string file = Shots().Single();
            Assert.Matches(@"^" + Regex.Escape(world.ToUpper()) + @"_\d{8}_\d{6}\.png$", Path.GetFileName(file));
            Assert.Equal("Wrote screenshot to " + file, Find<TMP_Text>("Screenshot Notice(Clone)").text);
            var image = new Texture2D(2, 2);
            // LoadImage can fail while the file is still being written, so it is retried every 100
            // ms for up to ten seconds.
            for (int i = 0; i < 100 && !image.LoadImage(ReadWritten(file)); i++) Thread.Sleep(100);
            Assert.Equal((2880, 2160), (image.width, image.height));
            var render = Find("Render Camera");
            // After the capture, the scales, the camera size and the camera position are back to
            // their normal values.
            Assert.Equal((Vector3.one, Vector3.one, 30f, new Vector3(0.5f, 0.5f, -10)), (Find("Block Placement").transform.localScale,
                Find("Base").transform.localScale, render.GetComponent<Camera>().orthographicSize, render.transform.position));
            Assert.Equal((false, true, true, true), (Find("Night Render").activeSelf, Find("Background").activeSelf, Find("Night").activeSelf, Find("Brush").activeSelf));
            Run("wait 2");
            Assert.Null(Host.Named("Screenshot Notice(Clone)"));
            Run("click Save");
            // Saving after a screenshot stores a 1440-pixel thumbnail, not the 2880-pixel
            // screenshot size.
            Assert.True(image.LoadImage(Read<WorldData>(world.ToUpper()).tempImg));
            Assert.Equal(1440, image.width);
        }

        [Fact]
        public void PpmThumbnailHasItsHeader()
        {
            Start(1);
            Find<ToPNG>("Render Camera").format = ToPNG.Format.PPM;
            Run("click Menu", "click Save");
            byte[] image = Read<WorldData>("world1").tempImg;
            // The header is 17 bytes, followed by 1440 × 1080 × 3 = 4,665,600 bytes of RGB pixels.
            // The first 20 bytes read as ASCII therefore begin with the header.
            Assert.Equal("P6\n1440 1080\n255\n".Length + 1440 * 1080 * 3, image.Length);
            Assert.StartsWith("P6\n1440 1080\n255\n", System.Text.Encoding.ASCII.GetString(image, 0, 20));
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void SKeyCapturesUnlessTypingInSearch(bool typing, int shots)
        {
            Start(1);
            if (typing) Run("type \"Search Field\" s");
            Run("key s");
            // Shots(0) returns at once when the count is zero, so the typing case does not wait
            // the full five seconds.
            Assert.Equal(shots, Shots(shots).Length);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not a planner")]
        public void MissingOrUnreadablePlannerOpensEmpty(string content)
        {
            if (content != null) { Directory.CreateDirectory(DataDir); File.WriteAllText(Path.Combine(DataDir, "world1.pwt"), content); }
            Start(1);
            Assert.Equal("", Placed());
            // The "Could not read" line appears only when a file existed and could not be read,
            // not when it was missing.
            Assert.Equal(content != null, Output.Any(l => l.StartsWith("Could not read")));
            Run("cell 0 0", "click Menu", "click Save");
            // A planner that opened empty still saves normally, with only the one new block.
            Assert.Single(Read<WorldData>("world1").list);
        }

        // A planner's blocks come back from its file with every field and are saved again with the same ones.
        [Fact]
        public void EveryBlockFieldRoundTrips()
        {
            // Each entry sets a different sprite, type, z and position, so a field mixed up on
            // load or save would change the result.
            var world = new WorldData { adsWatched = 1, list = new[]
            {
                new BlockEntry { name = "Soil Block", sprite = "Soil Block alt", type = ItemType.Blocks, zIndex = 3, x = -5, y = 7, z = 1, bg = 2 },
                new BlockEntry { name = "Oil Lantern", sprite = "Oil Lantern", type = ItemType.Props, zIndex = 4, x = 40, y = 30, bg = 2 },
                new BlockEntry { name = "Custom1", sprite = "Custom1", type = ItemType.Specials, zIndex = 5, x = 2, y = 3, bg = 2 },
            }.ToList() };
            world.custom.Add(new CustomData { name = "Custom1", normal = Png, type = 3 });
            Write("world1", world);
            Start(1);
            // Custom data type 3 gives Specials on layer 11. The detailed entries come back
            // ordered by name.
            Assert.Equal("Custom1@2,3,0 Specials layer 11 order 5 Custom1 1 | Oil Lantern@40,30,0 Props layer 9 order 4 Oil Lantern 1 | " +
                "Soil Block@-5,7,1 Blocks layer 8 order 3 Soil Block alt 1", Placed(true));
            // With bg 2 on every entry, the planner opens with Cave shown and Sky hidden.
            Assert.Equal((false, true), (Find("Sky").activeSelf, Find("Cave").activeSelf));
            Run("click Menu", "click Save");
            var saved = Read<WorldData>("world1");
            string Fields(BlockEntry e) => $"{e.name} {e.sprite} {e.type} {e.zIndex} {e.x} {e.y} {e.z} {e.bg}";
            Assert.Equal(world.list.Select(Fields), saved.list.Select(Fields));
            Assert.Equal(1, saved.adsWatched);
        }
    }
}
