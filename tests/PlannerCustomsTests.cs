/*
 * Checks custom images: how they become slots, how they are applied into the world data, placed,
 * removed and renumbered, and how the bought tier sets the slot count. Png writes test images into
 * the Custom folder before the planner starts. Open starts a scene and opens the Customs menu.
 * Slots, World and Placed then read the slot components, the save manager's WorldData and the
 * placed blocks. Several tests save, call Host.Reset and reopen, so what they check must come from
 * the saved file.
 */
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class PlannerCustomsTests : TestHost
    {
        string Custom => Path.Combine(DataDir, "Custom");

        /// <summary>A size x size PNG of one red shade in the Custom folder.</summary>
        byte[] Png(string name, int size, byte red = 200)
        {
            var t = new Texture2D(size, size);
            t.SetPixels(Enumerable.Repeat((Color)new Color32(red, 0, 0, 255), size * size).ToArray());
            Directory.CreateDirectory(Custom);
            File.WriteAllBytes(Path.Combine(Custom, name + ".png"), t.EncodeToPNG());
            // The bytes are read back from disk, so a test can compare them exactly with what
            // apply stores.
            return File.ReadAllBytes(Path.Combine(Custom, name + ".png"));
        }

        void Open(int scene = 1) { Start(scene); Run("click \"Customs Button\""); }
        static CustomBlocks[] Slots => Find("Custom Holder").GetComponentsInChildren<CustomBlocks>();
        static WorldData World => Find<XMLManager>("Save Manager").worldList;
        static Transform Placed(string name) => Find("Block Placement").transform.Find(name);

        [Fact]
        public void SlotsListTheImagesTwoFreeThenOneLockedForPatreon()
        {
            foreach (var n in new[] { "Custom1", "Custom2", "Custom3" }) Png(n, 32);
            Open();
            Assert.Equal(new[] { "Custom1", "Custom2", "Custom3" }, Slots.Select(s => s.name));
            // Only the first two images are free. The third slot shows the locked state instead of
            // its image.
            Assert.Equal(new[] { true, true, false }, Slots.Select(s => s.normalImage.activeSelf));
            Assert.Equal("Join patreon to unlock", Slots[2].buyText.text);
            Run("click Unlock");
            Assert.Contains("OpenURL: https://patreon.com/ExampleCreator", Output);
        }

        [Fact]
        public void ApplyStoresTheImageAndItsTypeAndPlacedBlocksComeBackAfterReopening()
        {
            var image = Png("Custom1", 32, 100);
            Open();
            // Type 1 is the "Item 1: Props" choice. Apply moves the image into the world data, and
            // the block placed at 0 0 then uses it.
            Run("click Type", "click \"Item 1: Props\"", "click Apply", "click Custom1", "cell 0 0");
            var data = Assert.Single(World.custom);
            Assert.Equal(("Custom1", 1), (data.name, data.type));
            Assert.Equal(image, data.normal);
            // After apply, the PNG is deleted from the Custom folder, so the world data holds the
            // only copy.
            Assert.False(File.Exists(Path.Combine(Custom, "Custom1.png")));
            AssertPlaced();

            Run("click Menu", "click Save");
            // A new image added before reopening fills the second slot from disk, with type 0 and
            // not from the data.
            Png("Custom7", 32);
            Host.Reset();
            Open();
            AssertPlaced();
            Assert.Equal(new[] { (true, 1), (false, 0) }, Slots.Take(2).Select(s => (s.fromData, s.dropdown.value)));
            Assert.True(Slots[1].normalImage.activeSelf);

            void AssertPlaced()
            {
                Run("frames 1");
                var block = Placed("Custom1");
                Assert.Equal(9, block.gameObject.layer);
                // The red channel is 100/255, about 0.392, compared to three decimals. This shows
                // that the stored bytes, not a placeholder, were decoded.
                Assert.Equal(100 / 255f, block.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(5, 5).r, 3);
            }
        }

        [Fact]
        public void RemoveAsksThenDropsTheSlotAndItsBlocksAndRenumbersTheNext()
        {
            Png("Custom1", 32, 10); Png("Custom2", 32, 20);
            Open();
            // Remove with "Remove No" keeps both entries and the Custom2 block.
            Run("click Apply", "click Apply", "click Custom1", "cell 0 0", "click Custom2", "cell 1 0", "click Remove", "click \"Remove No\"");
            Assert.Equal(new[] { "Custom1", "Custom2" }, World.custom.Select(c => c.name));
            Assert.NotNull(Placed("Custom2"));
            var second = World.custom[1].normal;

            Run("click Remove");
            Assert.True(Find("Remove Prompt").activeSelf);
            Run("click \"Remove Yes\"");
            // Removing Custom1 drops its block at x 0. Custom2 then becomes Custom1, keeps its
            // image bytes, and its block at x 1 is renamed.
            Assert.Equal("Custom1", World.custom.Single().name);
            Assert.Equal(second, World.custom.Single().normal);
            Assert.Equal(new[] { 1f }, Find("Block Placement").transform.Cast<Transform>().Where(t => t.name.StartsWith("Custom")).Select(t => t.position.x));
            Assert.Equal("Custom1", Placed("Custom1").name);
            // After a removal the selected item goes back to Soil Block.
            Assert.Equal("Soil Block", Find<BuildSystem>("Block Placement").item.name);
            Assert.True(Slots[0].fromData);
            Assert.False(Find("Remove Prompt").activeSelf);
        }

        [Fact]
        public void ARenumberedBlockReopensUnderItsNewNumberWithItsImage()
        {
            Png("Custom1", 32, 10); Png("Custom2", 32, 20);
            Open();
            // The renumbered block at 3,6 must reopen as Custom1 with the same pixel colour as
            // before the save.
            Run("click Apply", "click Apply", "click Custom1", "cell 3 4", "click Custom2", "cell 3 6", "click Custom1/Remove", "click \"Remove Yes\"", "frames 1");
            float red = Red();
            Run("click Menu", "click Save");
            Host.Reset();
            Open();
            Run("frames 1");
            Assert.Equal("Custom1@3,6", TestHost.Placed());
            Assert.Equal(red, Red());

            static float Red() => Placed("Custom1").GetComponent<SpriteRenderer>().sprite.texture.GetPixel(5, 5).r;
        }

        [Fact]
        public void RemovingTheLastCustomRenumbersNothing()
        {
            Png("Custom1", 32); Png("Custom2", 32);
            Open();
            // Removing the highest number leaves the lower entry and its block where they were.
            Run("click Apply", "click Apply", "click Custom1", "cell 0 0", "click Custom2/Remove", "click \"Remove Yes\"");
            Assert.Equal("Custom1", World.custom.Single().name);
            Assert.Equal(0f, Placed("Custom1").position.x);
        }

        [Fact]
        public void AStoredKeyThatTheServerCannotCheckKeepsTheFreeTier()
        {
            // The saved key cannot be checked because no licence server answers, so the free tier
            // of two slots applies.
            PlayerPrefs.SetString("key", "ABCD-1234");
            foreach (var n in new[] { "Custom1", "Custom2", "Custom3" }) Png(n, 32);
            Open();
            Assert.Equal(3, Slots.Length);
            Assert.True(Slots[2].buyBlock.activeSelf);
            Assert.False(Find("Pro Shapes").activeSelf);
        }

        [Theory]
        [InlineData("Lite", 10, false)]
        [InlineData("Pro", 50, true)]
        public void ABoughtTierGivesItsSlotsAndTheProOnlyShapes(string pack, int free, bool shapes)
        {
            // The 51 images are more than either tier allows, so both cases end with one locked
            // slot after the free ones.
            for (int i = 1; i <= 51; i++) Png("Custom" + i, 32);
            Start(0);
            // The purchase is made in the menu scene, and the reset then proves it was saved and
            // read again.
            Find<IAPButton>(pack).SimulatePurchase();
            Host.Reset();
            Open();
            Assert.Equal(free, Slots.Count(s => s.normalImage.activeSelf));
            Assert.Equal(free + 1, Slots.Length);
            Assert.Equal(shapes, Find("Pro Shapes").activeSelf);
        }

        [Fact]
        public void TheChosenTypeTakesTheSelectedColourInTheOpenList()
        {
            Png("Custom1", 32);
            Open();
            Run("click Custom1/Type", "click \"Item 2: Backgrounds\"", "click Custom1/Type");
            var labels = Find("Dropdown List").GetComponentsInChildren<TMP_Text>().Select(t => t.color).ToArray();
            // The open list has four labels. Only the third, index 2 for the chosen Backgrounds
            // type, has a full red channel. The others stay at 0.2.
            Assert.Equal(new[] { 0.2f, 0.2f, 1f, 0.2f }, labels.Select(c => c.r));
            Assert.Equal(2, Find<TMP_Dropdown>("Type").value);
        }

        [Theory]
        [InlineData(32, 32, true, true)]
        [InlineData(32, 16, true, false)]
        [InlineData(16, 32, false, false)]
        public void OnlyA32PixelImageGetsASlotOrAnAlternate(int size, int altSize, bool image, bool alt)
        {
            // The "alt" suffix marks an alternate image for Custom1. It shows only when the main
            // image and the alternate are both 32 pixels.
            Png("Custom1", size); Png("Custom1alt", altSize);
            Open();
            Assert.Equal((image, alt), (Slots[0].normalImage.activeSelf, Slots[0].altImage.activeSelf));
        }
    }
}
