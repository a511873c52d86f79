/*
 * Drives a two-option toggle control as a user or binding would, through taps sent to named panels
 * and property sets in code. Each test then reads back the selected item, the panel and label
 * colours, the label text and the parameters the selection command received. Together the tests
 * pin down that only a tap that changes the selection runs the command.
 */
namespace Component.Core.Forms.Tests
{
    using System.Collections.Generic;
    using Component.Core.Forms.CustomControls;
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;
    using Xunit;

    public class ToggleViewTests
    {
        /// <summary>
        /// The command appends each parameter it receives here, so tests can check both how many
        /// runs happened and with what value.
        /// </summary>
        private readonly List<object> _commandParameters = new List<object>();
        private readonly ToggleView _toggle;

        public ToggleViewTests()
        {
            _toggle = new ToggleView
            {
                LeftText = "On",
                RightText = "Off",
                SelectedItemChangedCommand = new Command(_commandParameters.Add)
            };
        }

        private PancakeView Panel(string name) => _toggle.FindByName<PancakeView>(name);

        /// <summary>
        /// The panel's first gesture recognizer is cast to a tap recognizer, so any other kind
        /// throws; SendTapped then fires it as a user tap would.
        /// </summary>
        private void Tap(string panelName)
        {
            var panel = Panel(panelName);
            ((TapGestureRecognizer)panel.GestureRecognizers[0]).SendTapped(panel);
        }

        [Fact]
        public void TapOnOtherPanel_FlipsSelectionSwapsColoursAndRunsCommand()
        {
            Assert.Equal("On", _toggle.SelectedItem);

            Tap("RightPancake");

            Assert.Equal("Off", _toggle.SelectedItem);
            Assert.Equal(_toggle.SelectedBackgroundColor, Panel("RightPancake").BackgroundColor);
            Assert.Equal(_toggle.NonSelectedBackgroundColor, Panel("LeftPancake").BackgroundColor);
            Assert.Equal(_toggle.SelectedTextColor, _toggle.FindByName<Label>("RightLabel").TextColor);
            Assert.Equal("Off", _toggle.FindByName<Label>("RightLabel").Text);
            // Exactly one command run, carrying the newly selected text.
            Assert.Equal(new object[] { "Off" }, _commandParameters);
        }

        [Fact]
        public void TapOnSelectedPanel_ChangesNothingAndRunsNoCommand()
        {
            Tap("LeftPancake");

            Assert.Equal("On", _toggle.SelectedItem);
            Assert.Equal(_toggle.SelectedBackgroundColor, Panel("LeftPancake").BackgroundColor);
            Assert.Empty(_commandParameters);
        }

        [Fact]
        public void SelectedItemSetInCode_RehighlightsWithoutCommand_AndNullFallsBackToLeftText()
        {
            _toggle.SelectedItem = "Off";
            Assert.Equal(_toggle.SelectedBackgroundColor, Panel("RightPancake").BackgroundColor);

            // Null is replaced by the left text rather than leaving nothing highlighted.
            _toggle.SelectedItem = null;

            Assert.Equal("On", _toggle.SelectedItem);
            Assert.Equal(_toggle.SelectedBackgroundColor, Panel("LeftPancake").BackgroundColor);
            Assert.Empty(_commandParameters);
        }

        [Fact]
        public void SelectedItemSetBeforeLeftText_HighlightsLeftOnceLeftTextMatches()
        {
            // The initializer sets SelectedItem while LeftText is still unset, so the left
            // highlight only holds if setting LeftText later re-checks the selection.
            var toggle = new ToggleView { SelectedItem = "Yes", LeftText = "Yes", RightText = "No" };

            Assert.Equal(toggle.SelectedBackgroundColor, toggle.FindByName<PancakeView>("LeftPancake").BackgroundColor);
            Assert.Equal(toggle.NonSelectedBackgroundColor, toggle.FindByName<PancakeView>("RightPancake").BackgroundColor);
        }

        [Fact]
        public void ColourChange_RecoloursThePanelHoldingThatState()
        {
            // The left panel is selected and the right one is not, so these two changes should
            // reach the left background and the right label.
            _toggle.SelectedBackgroundColor = Color.Red;
            _toggle.NonSelectedTextColor = Color.Blue;

            Assert.Equal(Color.Red, Panel("LeftPancake").BackgroundColor);
            Assert.Equal(Color.Blue, _toggle.FindByName<Label>("RightLabel").TextColor);
        }
    }
}
