/*
 * Checks the main menu's planner list: how saved planners are listed, shown, opened, created,
 * deleted and converted from older formats. Most tests first put planner files in the data folder
 * with Write or direct file calls. They then call Start and drive the menu with Run commands, and
 * check the UI through Find and the files left on disk. The store, remote-config and licence tests
 * work the same way, but on panels outside the planner grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using StandIn;
using TMPro;
using Unity.Services.RemoteConfig;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MainMenuPlannersTests : TestHost
    {
        /// <summary>
        /// Encodes a blank texture of the given size. Tests compare the decoded width and height of
        /// a slot's sprite against these sizes to tell which thumbnail was shown.
        /// </summary>
        static byte[] Png(int w, int h) => new Texture2D(w, h).EncodeToPNG();
        /// <summary>
        /// Reads the sprite shown in a planner slot, found by the slot's name and then its child
        /// "Planner/Image".
        /// </summary>
        static Sprite Thumb(string slot) => Find(slot).transform.Find("Planner/Image").GetComponent<Image>().sprite;
        static string Text(string name) => Find<TMP_Text>(name).text;

        [Fact]
        public void ListsPlannersNewestFirstWithThumbnails()
        {
            // ALPHA is written with 10 and BETA with 5, and the list shows BETA before ALPHA. OLD
            // is written last and comes first.
            Write("ALPHA", new WorldData { tempImg = Png(4, 2) }, 10);
            Write("BETA", new WorldData { tempImg = Png(3, 3) }, 5);
            // A bare XML block list stands for a planner in the older format, which Start
            // converts.
            File.WriteAllText(Path.Combine(DataDir, "OLD.xml"), "<BlockList><list /></BlockList>");
            Start();
            Assert.Equal("OLD,BETA,ALPHA", Names("Grid"));
            Assert.Equal((4, 2), (Thumb("ALPHA").texture.width, Thumb("ALPHA").texture.height));
            Assert.Equal(3, Thumb("BETA").texture.width);
            // OLD has no stored image, so its slot falls back to the sprite named Temp.
            Assert.Equal("Temp", Thumb("OLD").name);
            // After conversion the original XML is moved into the "old" subfolder and no longer
            // sits beside the planner files.
            Assert.True(File.Exists(Path.Combine(DataDir, "old", "OLD.xml")) && !File.Exists(Path.Combine(DataDir, "OLD.xml")));
            // Start also fills the Custom folder with these three files. The names are sorted so
            // the check does not depend on directory order.
            Assert.Equal(new[] { "Example.png", "Example1.png", "readme.txt" },
                Directory.GetFiles(Path.Combine(DataDir, "Custom")).Select(Path.GetFileName).OrderBy(f => f));
        }

        /// <summary>
        /// Counts every deserialized instance, so a test can prove that loading never built an
        /// object of this type.
        /// </summary>
        [Serializable]
        public class Other { public static int Built; [OnDeserialized] void Done(StreamingContext c) => Built++; }

        /// <summary>
        /// Other.Built is reset first because the counter is static and would otherwise carry over
        /// from earlier runs.
        /// </summary>
        [Fact]
        public void AFileHoldingAnotherTypeIsReadAsUnreadable()
        {
            Other.Built = 0;
            Write("ALPHA", new Other());
            Start();
            Assert.Equal("Temp", Thumb("ALPHA").name);
            Run("click ALPHA/Image", "frames 2");
            Assert.Contains(Output, l => l.StartsWith("Could not read"));
            // A count of zero shows that the file was rejected before any Other object was built,
            // not built and then discarded.
            Assert.Equal(0, Other.Built);
        }

        [Fact]
        public void OnIPhoneAPlannerShowsItsThumbnailAndDeletes()
        {
            // The platform is set before Start so the menu reads planners from the persistent data
            // path, not DataDir.
            Host.Platform = RuntimePlatform.IPhonePlayer;
            string dir = Path.Combine(Application.persistentDataPath, "PW Tools Data");
            Directory.CreateDirectory(dir);
            // The file is serialized by hand into the "PW Tools Data" folder, which is where this
            // platform looks for planners.
            using (var fs = File.Create(Path.Combine(dir, "ALPHA.pwt"))) new BinaryFormatter().Serialize(fs, new WorldData { tempImg = Png(4, 2) });
            Start();
            Assert.Equal(4, Thumb("ALPHA").texture.width);
            Run("click ALPHA/Delete", "click Yes");
            Assert.Equal("", Names("Grid"));
            Assert.False(File.Exists(Path.Combine(dir, "ALPHA.pwt")));
        }

        [Fact]
        public void NewPlannerNamesTheWorldAndLoadsThePlanner()
        {
            Start();
            // Cancel must hide the prompt and also clear the typed text, so a later New starts
            // empty.
            Run("click New", "type Name junk", "click Cancel");
            Assert.False(Find("Name Prompt").activeSelf);
            Assert.Equal("", Find<TMP_InputField>("Name").text);
            // Create with an empty name shows the Error object instead of loading.
            Run("click New", "click Create");
            Assert.True(Find("Error").activeSelf);
            Run("type Name house", "click Create");
            Assert.True(Find("Loading").activeSelf);
            Run("frames 2");
            Assert.Equal(1, Host.ActiveScene);
            // The typed "house" is stored as upper case, so the world is HOUSE.
            Assert.Equal("HOUSE", Find<WorldManager>("World Manager").world);
        }

        /// <summary>
        /// The counter is the lowest free number and not simply one past the highest. With HOUSE
        /// and HOUSE2 taken, the new world is HOUSE1.
        /// </summary>
        [Theory]
        [InlineData("House", "HOUSE", "HOUSE1")]
        [InlineData("house", "HOUSE HOUSE1", "HOUSE2")]
        [InlineData("house", "HOUSE HOUSE2", "HOUSE1")]
        public void TakenNamesGetACounter(string typed, string taken, string world)
        {
            foreach (var name in taken.Split(' ')) Write(name, new WorldData());
            Start();
            Run("click New", "type Name " + typed, "click Create");
            Assert.Equal(world, Find<WorldManager>("World Manager").world);
        }

        [Fact]
        public void ClickingASlotOpensItsPlanner()
        {
            Write("ALPHA", new WorldData());
            Write("BETA", new WorldData());
            Start();
            // The two frames let the scene switch finish before the active scene is checked.
            Run("click BETA/Image", "frames 2");
            Assert.Equal(1, Host.ActiveScene);
            Assert.Equal("BETA", Find<WorldManager>("World Manager").world);
        }

        [Fact]
        public void DeletingAPlannerAsksFirstAndRemovesItsFiles()
        {
            Write("ALPHA", new WorldData());
            Write("BETA", new WorldData());
            Directory.CreateDirectory(Path.Combine(DataDir, "temp"));
            File.WriteAllBytes(Path.Combine(DataDir, "temp", "ALPHA.png"), Png(2, 2));
            Start();
            Run("click ALPHA/Delete", "click No");
            Assert.False(Find("Delete Prompt").activeSelf);
            // A click at cell 0 0 leaves the delete prompt open, while one at cell 8 4 closes it
            // without deleting.
            Run("click ALPHA/Delete", "cell 0 0");
            Assert.True(Find("Delete Prompt").activeSelf);
            Run("cell 8 4");
            Assert.False(Find("Delete Prompt").activeSelf);
            Run("click ALPHA/Delete", "click Yes");
            // Deleting removes both the .pwt file and its old thumbnail in the temp folder.
            Assert.False(File.Exists(Path.Combine(DataDir, "ALPHA.pwt")) || File.Exists(Path.Combine(DataDir, "temp", "ALPHA.png")));
            Assert.Equal("BETA", Names("Grid"));
            // Resetting and starting again shows that the deletion reached the disk and did not
            // just change the grid.
            Host.Reset();
            Start();
            Assert.Equal("BETA", Names("Grid"));
        }

        [Fact]
        public void SetCreatorLoadsScene2()
        {
            Start();
            Run("click \"Set creator\"", "frames 2");
            Assert.Equal(2, Host.ActiveScene);
        }

        /// <summary>
        /// The panel shows only for a latest_version_pc value that differs from the running
        /// version. Here 1.0 leaves the panel hidden, and so do a key without the _pc suffix and a
        /// missing config file.
        /// </summary>
        [Theory]
        [InlineData("{\"latest_version_pc\": \"1.2\"}", "Version 1.2 Available")]
        [InlineData(null, null)]
        [InlineData("{\"latest_version_pc\": \"1.0\"}", null)]
        [InlineData("{\"latest_version\": \"1.2\"}", null)]
        public void UpdatePanelShowsOnlyAnOtherPcVersion(string json, string shown)
        {
            // The remote config is read from a file under Home. When json is null no file is
            // written, which covers the missing-config case.
            RemoteConfigService.ConfigFile = Path.Combine(Home, "config.json");
            if (json != null) File.WriteAllText(RemoteConfigService.ConfigFile, json);
            Start();
            Assert.Equal(shown != null, Find("Update Panel").activeSelf);
            if (shown != null) Assert.Equal(shown, Text("Update Text"));
        }

        [Fact]
        public void RedeemingAKeyFindsNoLicenceServer()
        {
            Start();
            Assert.True(Find("Redeem Panel").activeSelf);
            // Redeem with an empty key field throws InvalidOperationException instead of reporting
            // a notice.
            Assert.Throws<InvalidOperationException>(() => Run("click Redeem"));
            Run("type Key ABCD-1234", "click Redeem");
            Assert.Equal("Service currently unavailable", Text("Notice"));
            // When the server cannot be reached, neither the key nor a purchase flag is saved.
            Assert.False(PlayerPrefs.HasKey("key") || PlayerPrefs.HasKey("Purchase"));
        }

        /// <summary>
        /// The last case reuses the Pro button but simulates a cancelled purchase. The text then
        /// reads "Purchase failed!!" and no Purchase flag is stored.
        /// </summary>
        [Theory]
        [InlineData("Lite", "Thank you for purchasing the lite pack!!")]
        [InlineData("Upgrade", "Thank you for upgrading to the pro pack!!")]
        [InlineData("Pro", "Thank you for purchasing the pro pack!!!!")]
        [InlineData("Pro", "Purchase failed!!")]
        public void OnlyAStoreEventThanksTheBuyer(string product, string thanks)
        {
            Start();
            var iap = Host.Named(product).GetComponent<IAPButton>();
            if (thanks.StartsWith("Purchase failed")) iap.SimulateFailure(PurchaseFailureReason.UserCancelled);
            else iap.SimulatePurchase();
            // The message is written to both the spawned Thanks clone and its shadow text, so they
            // must match.
            Assert.Equal(thanks, Text("Thanks(Clone)"));
            Assert.Equal(thanks, Text("Shadow Text"));
            Assert.Equal(!thanks.StartsWith("Purchase failed"), PlayerPrefs.HasKey("Purchase"));
            // After 1.6 seconds the thanks clone has been destroyed.
            Run("wait 1.6");
            Assert.Null(Host.Named("Thanks(Clone)"));
        }

        /// <summary>
        /// The first entry sets every field. The second sets only a name and x and y, so its other
        /// fields keep their defaults. The broken document yields an empty list, but the file is
        /// still converted and moved.
        /// </summary>
        [Theory]
        [InlineData("<BlockList><list><BlockEntry><name>Soil</name><sprite>Soil</sprite><type>Props</type><zIndex>2</zIndex>" +
                    "<pos><x>3</x><y>-2</y><z>1</z></pos><bg>4</bg></BlockEntry><BlockEntry><name>Tree</name><pos><x>5</x><y>6</y></pos></BlockEntry></list></BlockList>", 2)]
        [InlineData("<BlockList><list><Broken", 0)]
        public void OldXmlPlannersAreConvertedAndMoved(string xml, int blocks)
        {
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(DataDir, "OLD.xml"), xml);
            Start();
            // The converted planner is read back as a BlockList under the same name without the
            // .xml extension.
            var list = Read<BlockList>("OLD");
            Assert.Equal(blocks, list.list.Count);
            if (blocks > 0)
            {
                var soil = list.list[0];
                Assert.Equal(("Soil", "Soil", ItemType.Props, 2, 3f, -2f, 1f, 4), (soil.name, soil.sprite, soil.type, soil.zIndex, soil.x, soil.y, soil.z, soil.bg));
                Assert.Equal((5f, 6f), (list.list[1].x, list.list[1].y));
            }
            // The moved file keeps the exact original text, even when that text could not be
            // parsed.
            Assert.Equal(xml, File.ReadAllText(Path.Combine(DataDir, "old", "OLD.xml")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void APlannerWithoutTempImgShowsItsOldThumbnailElseTemp(bool oldThumbnail)
        {
            Write("OLD", new BlockList());
            if (oldThumbnail)
            {
                Directory.CreateDirectory(Path.Combine(DataDir, "temp"));
                File.WriteAllBytes(Path.Combine(DataDir, "temp", "OLD.png"), Png(5, 5));
            }
            Start();
            // An old thumbnail is loaded from temp/OLD.png at its own size of 5, and it gets an
            // empty sprite name. Without one, the 32-pixel Temp sprite is shown.
            Assert.Equal(oldThumbnail ? 5 : 32, Thumb("OLD").texture.width);
            Assert.Equal(oldThumbnail ? "" : "Temp", Thumb("OLD").name);
        }
    }
}
