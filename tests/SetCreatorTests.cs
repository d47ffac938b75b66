/*
 * Drives the set creator scene, loaded by Start(2), by clicking its buttons, then checks which
 * body and item objects are active. A body button opens the equip screen, and items are put on and
 * taken off by clicking them. Render, Info, Clear and Back then act on what is worn. Renders are
 * checked through the PPM files written under Pictures, and private render and ad state is read
 * through Host.Get and reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SetCreatorTests : TestHost
    {
        /// <summary>
        /// Uses activeInHierarchy, so an object counts as off when any parent is inactive.
        /// </summary>
        static bool On(string name) => Find(name).activeInHierarchy;

        [Theory]
        [InlineData("Male", "maleHead", "femaleHead")]
        [InlineData("Female", "femaleHead", "maleHead")]
        public void PickingABodyShowsTheEquipScreenWithThatBody(string button, string shown, string hidden)
        {
            Start(2);
            Run($"click {button}", "click \"Shirts Tab\"", "click \"Plain Tee\"");
            Assert.False(On("Start Screen"));
            Assert.True(On("Equip") && On(shown));
            Assert.False(On(hidden));
            // Only the female body shows the female idle variant of the tee.
            Assert.Equal(button == "Female", On("shirt_tee_fIdle"));
        }

        [Fact]
        public void CategoriesSwitchGridsAndAnEpicPowerShirtPowersTheWeaponUntilTakenOff()
        {
            Start(2);
            Run("click Male", "click \"Weapons Tab\"");
            Assert.True(On("Weapons"));
            Assert.False(On("Hats"));
            Assert.Equal("Laser Gun,Wooden Sword", Names("Weapons"));
            Run("click \"Laser Gun\"", "click \"Shirts Tab\"", "click \"Electric Shirt\"");
            // With the laser gun worn, Electric Shirt brings in the special base, the powered gun
            // and the shooting arm, and hides the torso, the normal base and the plain gun.
            Assert.True(On("shirt_electric") && On("specialBase") && On("weapon_laser_epwr") && On("maleTopArmShoot"));
            Assert.False(On("maleTorso") || On("normalBase") || On("weapon_laser"));
            Run("click \"Electric Shirt\"");
            Assert.True(On("normalBase") && On("weapon_laser"));
        }

        [Fact]
        public void BreakLetsItemsOfOneSlotStack()
        {
            Start(2);
            // Break lets two hats from the same slot be worn together.
            Run("click Male", "click Break", "click \"Hats Tab\"", "click \"Top Hat\"", "click \"Party Hat\"");
            Assert.True(On("Break Text") && On("hat_top") && On("hat_party"));
        }

        [Fact]
        public void ClearAsksThenTakesEverythingOffAndGoesBackToTheStart()
        {
            Start(2);
            Run("click Male", "click Break", "click \"Hats Tab\"", "click \"Top Hat\"", "click Clear", "click No");
            Assert.False(On("Clear Prompt"));
            // Yes takes two frames to return to the start screen.
            Run("click Clear", "click Yes", "frames 2");
            Assert.True(On("Start Screen"));
            Assert.False(Find("hat_top").activeSelf || Find("Break Text").activeSelf);
        }

        [Fact]
        public void SearchListsTenNamesAndClickingOneEquipsIt()
        {
            Start(2);
            // The misspelled "lazer" still yields ten results.
            Run("click Male", "type Search lazer");
            Assert.Equal(10, Find("Search Results").transform.childCount);
            Run("click \"Laser Gun\"");
            Assert.True(On("weapon_laser"));
            Assert.Equal("", Find<TMP_InputField>("Search").text);
            Assert.False(On("Search Results"));
            Assert.Equal(0, Find("Search Results").transform.childCount);
        }

        [Fact]
        public void RenderWritesTheCharacterOnTheBackgroundToPictures()
        {
            Start(2);
            Run("click Male", "type Colour #ff8800", "enter Colour", "click Render");
            string dir = Path.Combine(Pictures, "PWToolsScreenshots");
            // The P6 header "P6\n2880 2160\n255\n" is 17 bytes and each pixel takes 3, so the file
            // is complete at 17 + 2880·2160·3 bytes; SpinUntil polls for up to 10 s.
            Assert.True(SpinWait.SpinUntil(() => Directory.GetFiles(dir).Select(f => new FileInfo(f).Length).FirstOrDefault() == 17 + 2880 * 2160 * 3, 10000));
            string file = Directory.GetFiles(dir).Single();
            Assert.Matches(@"/Player_\d{8}_\d{6}_0\.ppm$", file);
            Assert.Equal("Wrote screenshot to " + file, Find<TMP_Text>("Notice(Clone)").text);
            // Byte 17 is the first pixel's red channel: 0xFF, from the #ff8800 background.
            Assert.Equal(0xFF, ReadWritten(file)[17]);
        }

        [Fact]
        public void InfoListsTheWornItemsAndCopiesThem()
        {
            Start(2);
            Run("click Male", "click Info");
            Assert.Equal("Equip some items first before using this.", Find<TMP_Text>("Stats Text").text);
            Assert.False(Find<Button>("Copy").interactable);
            Run("click Exit", "click \"Top Hat\"", "click \"Shirts Tab\"", "click \"Plain Tee\"", "click Info", "click Copy");
            // Copy writes the worn items as bullet lines, in the order they were put on.
            Assert.Equal(" • Top Hat\n • Plain Tee", Host.ClipBoard);
            Assert.True(On("Copied"));
        }

        [Fact]
        public void BackLoadsTheMainMenu()
        {
            Start(2);
            Run("click Male", "click Back");
            Assert.True(On("Loading"));
            // Two frames after Loading shows, scene 0 is active.
            Run("frames 2");
            Assert.Equal(0, Host.ActiveScene);
        }

        [Theory]
        [InlineData("Hats Tab", "Top Hat", "hat_top", "Party Hat", "hat_party")]
        [InlineData("Weapons Tab", "Laser Gun", "weapon_laser", "Wooden Sword", "weapon_sword")]
        [InlineData("Shirts Tab", "Plain Tee", "shirt_tee", "Electric Shirt", "shirt_electric")]
        public void AnotherItemOfTheSameSlotReplacesTheFirst(string tab, string first, string firstObj, string second, string secondObj)
        {
            Start(2);
            Run("click Male", $"click \"{tab}\"", $"click \"{first}\"", $"click \"{second}\"");
            Assert.False(On(firstObj));
            Assert.True(On(secondObj));
        }

        [Theory]
        [InlineData("Masks Tab", "Knight Helmet", "mask_knight", "maleHead")]
        [InlineData("Weapons Tab", "Laser Gun", "weapon_laser", "maleTopArm")]
        [InlineData("Shirts Tab", "Electric Shirt", "shirt_electric", "maleTorso")]
        public void ClickingAWornItemTakesItOffAndGivesBackTheBodyPart(string tab, string item, string obj, string part)
        {
            Start(2);
            Run("click Male", $"click \"{tab}\"", $"click \"{item}\"");
            Assert.True(On(obj));
            Assert.False(On(part));
            Run($"click \"{item}\"");
            Assert.False(On(obj));
            Assert.True(On(part));
        }

        [Theory]
        [InlineData("00ff00", "#00FF00")]
        [InlineData("navy", "#000080")]
        [InlineData("nonsense", "#FFFFFF")]
        public void ATypedColourBecomesTheBackground(string typed, string hex)
        {
            Start(2);
            Run("click Male", $"type Colour {typed}", "enter Colour");
            Assert.Equal(hex, "#" + ColorUtility.ToHtmlStringRGB(Camera.main.backgroundColor));
            Assert.Equal(hex, Find<TMP_Text>("Placeholder").text);
        }

        [Fact]
        public void SearchRanksBySimilarityIgnoringCase()
        {
            Start(2);
            Run("click Male", "type Search PARTY HAT");
            var names = Names("Search Results").Split(',');
            Assert.Equal(10, names.Length);
            // The exact match, Party Hat, comes last, and unrelated names such as Wooden Sword and
            // Sneakers are left out.
            Assert.Equal(new[] { "Top Hat", "Cowboy Hat", "Party Hat" }, names.TakeLast(3));
            Assert.DoesNotContain("Wooden Sword", names);
            Assert.DoesNotContain("Sneakers", names);
        }

        [Theory]
        [InlineData("Gloves Tab,Ghost Ring,Ghost Ring", "maleHead", "gloves_ghost,ghostHead")]
        [InlineData("Weapons Tab,Laser Gun,Gloves Tab,Ghost Ring", "gloves_ghost,ghostTopArmShoot,weapon_laser", "maleTopArmShoot")]
        [InlineData("Gloves Tab,Ghost Ring,Weapons Tab,Laser Gun", "gloves_ghost,ghostTopArmShoot,weapon_laser", "maleTopArmShoot")]
        [InlineData("Gloves Tab,Ghost Ring,Overalls Tab,Overalls", "overalls_denim", "gloves_ghost,ghostTorso,maleTorso,maleLegs")]
        public void AGhostRingWithoutPoseChildrenComesOnAndOff(string clicks, string shown, string hidden)
        {
            Start(2);
            Run("click Male");
            Run(clicks.Split(',').Select(c => $"click \"{c}\"").ToArray());
            Assert.All(shown.Split(','), o => Assert.True(On(o), o));
            Assert.All(hidden.Split(','), o => Assert.False(On(o), o));
        }

        [Fact]
        public void SwitchingBackToMaleHidesTheFemaleBody()
        {
            Start(2);
            Run("click Female");
            var eh = Find<EquipHandle>("Equip");
            // Clears the flag and calls ChangeGender directly to return to the male body.
            eh.female = false;
            eh.ChangeGender();
            Run("click \"Top Hat\"");
            Assert.True(On("maleHead") && On("maleTorso"));
            Assert.False(On("femaleHead") || On("femaleTorso") || On("femaleShirt"));
        }

        [Fact]
        public void TakingOffAFemaleDumbHeadHatBringsBackTheHead()
        {
            Start(2);
            // On the female body, the Dunce Cap swaps the head for femaleDumb.
            Run("click Female", "click \"Dunce Cap\"");
            Assert.True(On("femaleDumb"));
            Assert.False(On("femaleHead"));
            Run("click \"Dunce Cap\"");
            Assert.True(On("femaleHead"));
            Assert.False(On("femaleDumb"));
        }

        /// <summary>Makes captures small (and so quick), renders as the clicks say, then waits until <paramref name="n"/> full screenshots are written.</summary>
        string[] Shots(int n, params string[] clicks)
        {
            var render = Find<WearablesRender>("Render Camera");
            // A 4×4 capture has the 11-byte header "P6\n4 4\n255\n" plus 4·4·3 = 48 pixel bytes;
            // the 59-byte total is the size counted below.
            render.captureWidth = render.captureHeight = 4;
            Run(clicks);
            string dir = Path.Combine(Pictures, "PWToolsScreenshots");
            // Counts only complete files, polling for up to 5 s.
            Assert.True(SpinWait.SpinUntil(() => Directory.GetFiles(dir).Count(f => new FileInfo(f).Length == 11 + 4 * 4 * 3) == n, 5000));
            return Directory.GetFiles(dir);
        }

        [Fact]
        public void TwoRendersInOneSecondWriteTwoFiles()
        {
            Start(2);
            // Two renders in quick succession must still produce two distinct files.
            Assert.Equal(2, Shots(2, "click Male", "click Render", "click Render").Length);
        }

        [Fact]
        public void RenderWithoutKeepingTexturesFreesBoth()
        {
            Start(2);
            var render = Find<WearablesRender>("Render Camera");
            Shots(1, "click Male", "click Render");
            var shot = (Texture2D)Host.Get(render, "screenShot");
            render.optimizeForManyScreenshots = false;
            Shots(2, "click Render", "frames 1");
            // Unity's == reports a destroyed object as null, so this shows the render freed the
            // earlier texture.
            Assert.True(shot == null);
        }

        /// <summary>
        /// Reads a private static event field of IronSourceEvents and returns its handlers, or an
        /// empty array when nothing is subscribed.
        /// </summary>
        static Delegate[] Handlers(string e) => ((Delegate)typeof(IronSourceEvents).GetField(e, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))?.GetInvocationList() ?? new Delegate[0];

        [Fact]
        public void OnAndroidRenderCapturesWhenTheAdOnceReadyCannotBeShown()
        {
            Host.Platform = RuntimePlatform.Android;
            Start(2);
            Run("click Male");
            // Marks an ad as available before Render is clicked.
            Host.Set(Find<WearablesButtons>("Wearables Buttons"), "adsAvailable", true);
            Player.Commands.Click("Render"); // no frame: on Android the capture would write under /storage
            Assert.True((bool)Host.Get(Find<WearablesRender>("Render Camera"), "captureScreenshot"));
        }

        [Fact]
        public void ReloadingTheSetCreatorOnAndroidLeavesOneAdHandler()
        {
            Host.Platform = RuntimePlatform.Android;
            Start(2);
            // Clear and Yes reload the scene, and picking a body again subscribes anew.
            Run("click Male", "click Clear", "click Yes", "frames 2", "click Male");
            // Exactly one WearablesButtons handler per event shows the earlier scene's
            // subscription was not kept alongside the new one.
            Assert.Single(Handlers("onInterstitialAdOpenedEvent"), h => h.Target is WearablesButtons);
            Assert.Single(Handlers("onInterstitialAdReadyEvent"), h => h.Target is WearablesButtons);
        }
    }
}
