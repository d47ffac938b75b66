/*
 * Checks main-menu navigation, the link and quit buttons, and the two price calculators with their
 * shared keypad. Every test calls Start, then sends clicks, typing and waits through Run, and then
 * reads panel visibility, button state and field text. Pages lists every page panel, so each test
 * can check that exactly one page, or none, is showing.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MainMenuTests : TestHost
    {
        static readonly string[] Pages = { "Planner Panel", "Set Panel", "Calculator Panel", "Calculator Panel 2", "About Panel" };

        [Theory]
        [InlineData("Planner", "Planner Panel")]
        [InlineData("Set", "Set Panel")]
        [InlineData("Calculator", "Calculator Panel")]
        [InlineData("Calculator 2", "Calculator Panel 2")]
        [InlineData("About", "About Panel")]
        public void MenuButtonShowsItsPanelAndHomeGoesBack(string button, string panel)
        {
            Start();
            Assert.True(Find("Start Panel").activeSelf);
            // Another page is opened first, so the test also covers switching from one page
            // straight to the next. About uses Set as its first page so that it never opens
            // itself. The one-second waits let each transition finish.
            Run(button == "About" ? "click Set" : "click About", "wait 1", $"click \"{button}\"", "wait 1");
            Assert.All(Pages, p => Assert.Equal(p == panel, Find(p).activeSelf));
            // Each page has a matching "Full" object, named by swapping Panel for Full, for
            // example "Set Panel" becomes "Set Full".
            Assert.True(Find(panel.Replace("Panel", "Full")).activeInHierarchy);
            // The button for the page on screen is disabled while that page shows, and Home
            // enables it again.
            Assert.False(Find<Button>(button).interactable);
            Assert.False(Find("Title").activeSelf || Find("Shop").activeSelf);

            Run("click Home", "wait 1");
            Assert.All(Pages, p => Assert.False(Find(p).activeSelf));
            Assert.True(Find("Title").activeSelf && Find("Shop").activeSelf && Find<Button>(button).interactable);
        }

        [Fact]
        public void HomeDuringAPanelsClosingStaysHome()
        {
            Start();
            // Home is clicked right after Set, while the Planner page is still closing. The menu
            // must still end on the start screen with no page left open.
            Run("click Planner", "wait 1", "click Set", "click Home", "wait 1");
            Assert.All(Pages, p => Assert.False(Find(p).activeSelf));
            Assert.True(Find("Title").activeSelf);
            // The reverse order also works: About chosen right after Home ends on About, and the
            // closing panel is hidden.
            Run("click Set", "wait 1", "click Home", "click About", "wait 1");
            Assert.True(Find("About Panel").activeSelf && !Find("Closing Panel").activeSelf);
        }

        [Fact]
        public void LinksPrintTheirAddressAndQuitEndsThePlayer()
        {
            Start();
            // The link buttons only log their address through OpenURL output, and Quit only sets
            // the host's quit flag.
            Run("click Discord", "click Instagram", "click Quit");
            Assert.Contains("OpenURL: https://discord.gg/exampleinvite", Output);
            Assert.Contains("OpenURL: https://www.instagram.com/britevan", Output);
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void FishCalculatorSumsThePricesAndTogglesThePerks()
        {
            Start();
            // Keypad digits go into the field last focused by type: "2" goes into Crab 5 and "3"
            // into Tuna 1.
            Run("click Calculator", "wait 1", "type \"Crab 5\"", "click 2", "type \"Tuna 1\"", "click 3");
            Assert.Equal("Total: 19320", Find<TMP_Text>("Fish Total").text);
            // The perk values are the total raised by 1, 3 and 5 percent and rounded to the
            // nearest whole number. For example, 19320 × 1.03 = 19899.6, which shows as 19900.
            Assert.Equal(new[] { "+1%: 19513", "+3%: 19900", "+5%: 20286" }, new[] { "Perk 1", "Perk 3", "Perk 5" }.Select(p => Find<TMP_Text>(p).text));

            // The first Perks click hides all three perk boxes and the second click shows them
            // again.
            Run("click Perks");
            Assert.False(Find("Perk 1 Box").activeSelf || Find("Perk 3 Box").activeSelf || Find("Perk 5 Box").activeSelf);
            Run("click Perks");
            Assert.True(Find("Perk 1 Box").activeSelf && Find("Perk 3 Box").activeSelf && Find("Perk 5 Box").activeSelf);
        }

        [Fact]
        public void GemCalculatorSumsThePrices()
        {
            Start();
            Run("click \"Calculator 2\"", "wait 1", "type \"Diamond 5\"", "click 1", "click 2", "type \"Topaz 1\"", "click 3");
            Assert.Equal("Total: 10809", Find<TMP_Text>("Gem Total").text);
        }

        /// <summary>
        /// These cases show the keypad rules. A leading "0" is replaced by the first digit. "00" on
        /// a zero field leaves "0". Del on one digit leaves "0". A field holds at most five digits,
        /// so typing 1234567 keeps 12345 and a sixth key is ignored.
        /// </summary>
        [Theory]
        [InlineData("Calculator", "Crab 1", "0", "7", "7")]
        [InlineData("Calculator", "Crab 1", "12", "3", "123")]
        [InlineData("Calculator", "Crab 1", "0", "00", "0")]
        [InlineData("Calculator", "Crab 1", "5", "00", "500")]
        [InlineData("Calculator", "Crab 1", "123", "Del", "12")]
        [InlineData("Calculator", "Crab 1", "7", "Del", "0")]
        [InlineData("Calculator", "Crab 1", "1234567", "", "12345")]
        [InlineData("Calculator 2", "Ruby 2", "0", "0", "0")]
        [InlineData("Calculator 2", "Ruby 2", "1234", "5 6", "12345")]
        [InlineData("Calculator 2", "Ruby 2", "1", "Del", "0")]
        public void KeypadEditsTheFocusedField(string page, string field, string typed, string keys, string expected)
        {
            Start();
            Run($"click \"{page}\"", "wait 1", $"type \"{field}\" {typed}");
            // Each key becomes its own click command. An empty keys string sends no clicks, so
            // only the typed limit is checked.
            Run(keys.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(k => "click " + k).ToArray());
            Assert.Equal(expected, Find<TMP_InputField>(field).text);
        }

        [Theory]
        [InlineData("Calculator", "Crab 5", "Tuna 1")]
        [InlineData("Calculator 2", "Diamond 5", "Topaz 1")]
        public void CClearsOnlyTheFocusedFieldAndACClearsAll(string page, string other, string focused)
        {
            Start();
            // C sets only the focused field back to "0" and leaves the other field's "12" as it
            // was.
            Run($"click \"{page}\"", "wait 1", $"type \"{other}\" 12", $"type \"{focused}\" 3", "click C");
            Assert.Equal(("12", "0"), (Find<TMP_InputField>(other).text, Find<TMP_InputField>(focused).text));
            Run("click AC");
            Assert.Equal("0", Find<TMP_InputField>(other).text);
        }
    }
}
