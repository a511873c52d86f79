/*
 * A two-panel toggle: tapping the unselected panel flips SelectedItem between LeftText and
 * RightText, then runs SelectedItemChangedCommand with the new value. Highlighting works by
 * swapping which of two shared ToggleViewModel instances is each panel's BindingContext. The XAML
 * binds panel background and label text colour to that context, while the label text binds
 * straight to the control. The public colour properties flow one way into those models through
 * bindings set up in the constructor, so recolouring needs no panel lookup. Every change to
 * SelectedItem reaches SetSelectedState through its property-changed handler, whether it comes
 * from a tap, a binding or LeftText seeding it; a change to LeftText re-highlights too.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace Component.Core.Forms.CustomControls
{
    public partial class ToggleView
    {
        /// <summary>
        /// These defaults serve both as the bindable property defaults and as the starting colours
        /// of the two view models, so both agree before the bindings apply.
        /// </summary>
        private static readonly Color _defaultSelectedBackroundColor = Color.FromHex("#696E7B");
        private static readonly Color _defaultNonSelectedBackroundColor = Color.FromHex("#F1F1F1");

        private static readonly Color _defaultSelectedTextColor = Color.White;
        private static readonly Color _defaultNonSelectedTextColor = Color.Black;


        #region Bindable Properties

        /// <summary>
        /// Its change handler seeds SelectedItem while that is still empty, so the left panel
        /// starts selected; otherwise it re-highlights the panels.
        /// </summary>
        public static readonly BindableProperty LeftTextProperty =
            BindableProperty.Create(nameof(LeftText), typeof(string), typeof(ToggleView), string.Empty,
                BindingMode.OneWay, propertyChanged: LeftTextChanged);

        public string LeftText
        {
            get { return (string)GetValue(LeftTextProperty); }
            set { SetValue(LeftTextProperty, value); }
        }

        public static readonly BindableProperty RightTextProperty =
            BindableProperty.Create(nameof(RightText), typeof(string), typeof(ToggleView), string.Empty,
                BindingMode.OneWay);

        public string RightText
        {
            get { return (string)GetValue(RightTextProperty); }
            set { SetValue(RightTextProperty, value); }
        }

        /// <summary>
        /// TwoWay by default, so a tap writes the new side back to a bound source; its change
        /// handler drives all re-highlighting.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(string), typeof(ToggleView), string.Empty,
                BindingMode.TwoWay, propertyChanged: SelectedItemChanged);

        public string SelectedItem
        {
            get { return (string)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Receives the new SelectedItem as its parameter, and only after a tap that changes sides;
        /// setting SelectedItem in code does not run it.
        /// </summary>
        public static readonly BindableProperty SelectedItemChangedCommandProperty =
            BindableProperty.Create(nameof(SelectedItemChangedCommand), typeof(ICommand), typeof(ToggleView), null,
                BindingMode.OneWay);

        public ICommand SelectedItemChangedCommand
        {
            get { return (ICommand)GetValue(SelectedItemChangedCommandProperty); }
            set { SetValue(SelectedItemChangedCommandProperty, value); }
        }

        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(ToggleView),
                _defaultSelectedBackroundColor,
                BindingMode.OneWay);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }

        public static readonly BindableProperty NonSelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(NonSelectedBackgroundColor), typeof(Color), typeof(ToggleView),
                _defaultNonSelectedBackroundColor,
                BindingMode.OneWay);

        public Color NonSelectedBackgroundColor
        {
            get { return (Color)GetValue(NonSelectedBackgroundColorProperty); }
            set { SetValue(NonSelectedBackgroundColorProperty, value); }
        }

        public static readonly BindableProperty SelectedTextColorProperty =
            BindableProperty.Create(nameof(SelectedTextColor), typeof(Color), typeof(ToggleView),
                _defaultSelectedTextColor,
                BindingMode.OneWay);

        public Color SelectedTextColor
        {
            get { return (Color)GetValue(SelectedTextColorProperty); }
            set { SetValue(SelectedTextColorProperty, value); }
        }

        public static readonly BindableProperty NonSelectedTextColorProperty =
            BindableProperty.Create(nameof(NonSelectedTextColor), typeof(Color), typeof(ToggleView),
                _defaultNonSelectedTextColor,
                BindingMode.OneWay);

        public Color NonSelectedTextColor
        {
            get { return (Color)GetValue(NonSelectedTextColorProperty); }
            set { SetValue(NonSelectedTextColorProperty, value); }
        }

        #endregion


        #region Bindable Property Change Handler's

        /// <summary>
        /// A null value is replaced by LeftText, which re-enters this handler with a non-null
        /// value; any other new value re-highlights the panels.
        /// </summary>
        private static void SelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisObj = (ToggleView)bindable;
            if (newValue == null)
            {
                thisObj.SelectedItem = thisObj.LeftText;
            }
            else if (newValue != oldValue)
            {
                thisObj.SetSelectedState();
            }
        }


        /// <summary>
        /// Example: with SelectedItem still at its empty default, setting LeftText to "Yes" makes
        /// SelectedItem "Yes", and that handler highlights the left panel; a SelectedItem that is
        /// already chosen is kept, and the panels are re-highlighted against the new LeftText.
        /// </summary>
        private static void LeftTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisObj = (ToggleView)bindable;
            if (string.IsNullOrEmpty(thisObj.SelectedItem))
            {
                thisObj.SelectedItem = (string)newValue;
            }        
            else
            {
                thisObj.SetSelectedState();
            }
        }
        #endregion



        public ToggleView()
        {
            // InitializeComponent must run first because it creates LeftPancake and RightPancake,
            // which InitializeBindingContext assigns.
            InitializeComponent();
            InitializeBindingContext();
        }

        private void InitializeBindingContext()
        {
            _selectedItemViewModel = new ToggleViewModel
            {
                BackgroundColor = _defaultSelectedBackroundColor,
                TextColor = _defaultSelectedTextColor
            };

            _nonSelectedItemViewModel = new ToggleViewModel
            {
                BackgroundColor = _defaultNonSelectedBackroundColor,
                TextColor = _defaultNonSelectedTextColor
            };

            // Source = this makes each model follow the control's public colour properties, so a
            // later change to SelectedBackgroundColor recolours whichever panel holds the selected
            // model.
            _selectedItemViewModel.SetBinding(ToggleViewModel.BackgroundColorProperty,
                new Binding(nameof(SelectedBackgroundColor)) { Source = this });

            _selectedItemViewModel.SetBinding(ToggleViewModel.TextColorProperty,
                new Binding(nameof(SelectedTextColor)) { Source = this });

            _nonSelectedItemViewModel.SetBinding(ToggleViewModel.BackgroundColorProperty,
                new Binding(nameof(NonSelectedBackgroundColor)) { Source = this });

            _nonSelectedItemViewModel.SetBinding(ToggleViewModel.TextColorProperty,
                new Binding(nameof(NonSelectedTextColor)) { Source = this });

            // The left panel starts highlighted, matching LeftTextChanged's seeding of
            // SelectedItem.
            LeftPancake.BindingContext = _selectedItemViewModel;
            RightPancake.BindingContext = _nonSelectedItemViewModel;
        }

        /// <summary>
        /// Created once; selection only swaps which panel references each model and never replaces
        /// them.
        /// </summary>
        private ToggleViewModel _selectedItemViewModel;
        private ToggleViewModel _nonSelectedItemViewModel;





        internal void ToggleButtonTapped(object sender, EventArgs e)
        {
            // Tapping the panel that is already selected does nothing and runs no command.
            if (ToggleDidNotChange(sender))
            {
                return;
            }
            // Example: LeftText "On", RightText "Off", SelectedItem "On", right panel tapped:
            // SelectedItem becomes "Off", its handler swaps the contexts, then the command gets
            // "Off". If SelectedItem matched neither text, either tap selects LeftText.
            SelectedItem = SelectedItem == LeftText ? RightText : LeftText;
            SelectedItemChangedCommand?.Execute(SelectedItem);
        }

        
        /// <summary>
        /// The sender is the panel the recognizer is attached to; returns true when that panel is
        /// the side SelectedItem already names.
        /// </summary>
        private bool ToggleDidNotChange(object sender)
        {
            return (((PancakeView)sender).Equals(LeftPancake) && SelectedItem == LeftText)
                   || (((PancakeView)sender).Equals(RightPancake) && SelectedItem == RightText);
        }


        /// <summary>
        /// Any SelectedItem other than LeftText highlights the right panel, including one that
        /// matches neither text.
        /// </summary>
        private void SetSelectedState()
        {
            if (SelectedItem == LeftText)
            {
                LeftPancake.BindingContext = _selectedItemViewModel;
                RightPancake.BindingContext = _nonSelectedItemViewModel;
            }
            else
            {
                LeftPancake.BindingContext = _nonSelectedItemViewModel;
                RightPancake.BindingContext = _selectedItemViewModel;
            }

        }

    }




    /// <summary>
    /// Holds one colour pair; the XAML binds a panel's BackgroundColor, and through context
    /// inheritance its label's TextColor, to whichever instance is that panel's BindingContext.
    /// </summary>
    public class ToggleViewModel : BindableObject
    {
        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(ToggleViewModel),
                null,
                BindingMode.OneWay);

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ToggleViewModel),
                null,
                BindingMode.OneWay);

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }


    }
}
