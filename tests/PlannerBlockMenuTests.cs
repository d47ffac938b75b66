/*
 * Checks the planner's block menu: the category buttons, the item slots, sprite variants, search,
 * and the clear-all prompt. Each test opens the planner scene directly with Start(1) and drives it
 * through Run. The results are read from the BuildSystem on "Block Placement" and from the Menu
 * summary string, which joins the title, the menu's position and its visible slots.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlannerBlockMenuTests : TestHost
    {
        BuildSystem Build => Find<BuildSystem>("Block Placement");
        /// <summary>Title, the menu's x (60 open, -1000 closed) and the slots shown, or the custom holder.</summary>
        static string Menu() => $"{Find<TMP_Text>("Block Menu Title").text} {Find<RectTransform>("Block Select").anchoredPosition.x} "
            + (Find("Custom Holder").activeSelf && !Find("Block Slots").activeSelf ? "customs holder" : Names("Block Slots"));
        /// <summary>
        /// Waits 0.6 seconds after the click so the menu has finished moving before its position is
        /// read.
        /// </summary>
        void Category(string kind) => Run($"click \"{kind} Button\"", "wait 0.6");

        [Fact]
        public void CategoryButtonsOpenSwitchAndCloseTheMenuAndSlotsSelectTheirItem()
        {
            Host.Platform = RuntimePlatform.Android;
            // Android is set before Start so this test runs the menu on that platform.
            Start(1);
            Category("Blocks");
            Assert.Equal("blocks 60 Soil Block,Stone Block", Menu());
            Category("Props");
            Assert.Equal("props 60 Oil Lantern,Wooden Chair", Menu());
            // Clicking the category that is already open closes the menu but keeps its slots.
            Category("Props");
            Assert.Equal("props -1000 Oil Lantern,Wooden Chair", Menu());
            Category("Blocks");
            // Choosing a slot while remove mode is on turns remove mode off. The chosen slot's
            // button is then disabled while the others stay enabled.
            Run("click \"Remove Button\"", "click \"Stone Block\"");
            Assert.Equal(("Stone Block", false), (Build.item.name, Build.remove));
            var slots = Find("Block Slots").transform;
            Assert.Equal((true, false), (slots.Find("Soil Block").GetComponent<Button>().interactable, slots.Find("Stone Block").GetComponent<Button>().interactable));
        }

        [Fact]
        public void VariantsGiveTheSelectedItemTheirSpriteUntilAnotherSlotIsChosen()
        {
            Start(1);
            Category("Blocks");
            // The frame lets the switcher fill in the variants of the selected item.
            Run("click \"Soil Block\"", "frames 1");
            var soil = Build.item;
            Assert.Equal("Soil Block,Soil Block 1,Soil Block 2", Names("Switcher"));
            Run("click \"Soil Block 1\"");
            Assert.Equal("Soil Block 1", soil.sprite.name);
            // Number keys pick a variant by position, so 3 selects the third entry. "w" steps back
            // one entry.
            Run("key 3");
            Assert.Equal("Soil Block 2", soil.sprite.name);
            Run("key w");
            Assert.Equal("Soil Block 1", soil.sprite.name);
            // Choosing another slot gives the earlier item back its base sprite and replaces the
            // switcher's list.
            Run("click \"Stone Block\"", "frames 1");
            Assert.Equal(("Soil Block", "Stone Block"), (soil.sprite.name, Names("Switcher")));
        }

        [Fact]
        public void SearchListsClosestNamesAndAResultSelectsItsItem()
        {
            Start(1);
            // The frame lets the search results be built before one of them is clicked.
            Run("type \"Search Field\" stone", "frames 1", "click \"Stone Block\"");
            Assert.Equal(("Stone Block", "", false), (Build.item.name, Find<TMP_InputField>("Search Field").text, Find("Search Results").activeSelf));
            Run("type \"Search Field\" wire");
            Assert.True(Find("Search Results").activeSelf);
            // Typing a single space still empties and hides the results.
            Run("type \"Search Field\" ");
            Assert.Equal(("", false), (Names("Search Results"), Find("Search Results").activeSelf));
        }

        [Fact]
        public void ClearAllRemovesEveryPlacedItemOnYes()
        {
            Start(1);
            // The two cell clicks place blocks, and Clear Yes removes every child of Block
            // Placement.
            Run("cell 0 0", "cell 1 0", "click \"Clear Button\"", "click \"Clear Yes\"");
            Assert.Equal(("", false), (Names("Block Placement"), Find("Clear Panel").activeSelf));
        }

        /// <summary>
        /// The commands are split on "|". In every case the block placed at 3 3 must survive. "n"
        /// typed into the search field does not open the prompt. With the pointer over UI, a click
        /// at 0 0 keeps the prompt open and one at 8 8 closes it.
        /// </summary>
        [Theory]
        [InlineData("key n", true)]
        [InlineData("type \"Search Field\" n|key n", false)]
        [InlineData("key n|click \"Clear No\"", false)]
        [InlineData("key n|ui on|cell 0 0", true)]
        [InlineData("key n|ui on|cell 8 8", false)]
        public void ClearPanelOpensOnNUnlessTypingAndClosesOnNoOrAClickOutside(string commands, bool open)
        {
            Start(1);
            Run("cell 3 3");
            Run(commands.Split('|'));
            Assert.Equal((open, "Soil Block"), (Find("Clear Panel").activeSelf, Names("Block Placement")));
        }

        /// <summary>
        /// The full result list is checked in order, so any change to the ranking or to the
        /// inventory order changes these strings.
        /// </summary>
        [Theory]
        [InlineData("Soil Block", "Soil Block,Stone Block,Oil Lantern,Soil Background,Portal,Fire Orb,Gold Wire,Water Orb,Wire,Wooden Chair")]
        [InlineData("wire", "Wire,Portal,Fire Orb,Gold Wire,Water Orb,Soil Block,Oil Lantern,Stone Block,Wooden Chair,Soil Background")]
        public void SearchRanksTheTenClosestNamesTiesInInventoryOrder(string query, string results)
        {
            Start(1);
            Run($"type \"Search Field\" {query}");
            Assert.Equal(results, Names("Search Results"));
        }

        /// <summary>
        /// Clicking Orbs twice closes that menu before Specials opens. Customs shows the custom
        /// holder and hides the slots. Moving from Customs to Wirings brings the slots back.
        /// </summary>
        [Theory]
        [InlineData("Orbs,Orbs,Specials", "specials 60 Artificial Sun,Portal,Fire Orb,Water Orb")]
        [InlineData("Customs", "customs 60 customs holder")]
        [InlineData("Customs,Wirings", "wirings 60 Wire,Gold Wire")]
        public void CategorySwitchingStates(string clicks, string state)
        {
            Start(1);
            foreach (var kind in clicks.Split(',')) Category(kind);
            Assert.Equal(state, Menu());
        }

        [Theory]
        [InlineData("on", true)]
        [InlineData("off", false)]
        public void MenuScrollbarIsEnabledOnlyWhileThePointerIsOverUI(string ui, bool enabled)
        {
            Start(1);
            // The "ui off" step resets the pointer state first, so each case starts from the same
            // place.
            Run("ui off", "ui " + ui);
            Assert.Equal(enabled, Find<Scrollbar>("Block Scrollbar").enabled);
        }
    }
}
