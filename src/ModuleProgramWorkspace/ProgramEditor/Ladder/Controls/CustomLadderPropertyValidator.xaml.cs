/*
 * Shows a ladder property value as read-only text and swaps it for a text box when the user clicks
 * it, but only if CanEdit is set. EditionMode drives the swap: becoming true with CanEdit calls
 * EnterEditionMode, and becoming false calls ExitEditionMode, which commits the box text to Text
 * and gives focus back to the enclosing RungControl. The template parts are found in
 * OnApplyTemplate, and the property callbacks do nothing until then because they check those
 * fields for null. While editing with ShowSuggestions on, typing, arrow keys or a middle click
 * copy the box text into FutureText. They then open a popup listing Suggestions, or a "no
 * suggestion" popup when the list is empty. Picking an item puts it in the box and ends editing,
 * which commits it to Text.
 */
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderPropertyValidator : Control
    {
        #region Private members

        /// <summary>
        /// Template part "hintTbk". Clicking it enters edit mode, the same as clicking _tbk. It
        /// stays null until OnApplyTemplate runs.
        /// </summary>
        private TextBlock _hintTbk;
        /// <summary>
        /// _tbk is visible outside edit mode and _tbx inside it. ExitEditionMode and
        /// EnterEditionMode are the only code here that flips their Visibility.
        /// </summary>
        private TextBlock _tbk;
        private TextBox _tbx;
        /// <summary>
        /// Both popups are built on the first EnterEditionMode and stay null before that, which is
        /// why several handlers test them for null.
        /// </summary>
        private Popup _suggestionsPopup;
        private Popup _errorPopup;
        /// <summary>
        /// Created together with _suggestionsPopup, with its ItemsSource bound to Suggestions, so
        /// it is null until the first edit.
        /// </summary>
        private ListBox _suggestionsList;

        #endregion

        #region Text

        /// <summary>
        /// The committed value. ExitEditionMode writes it from the text box, which a picked
        /// suggestion fills first, and EnterEditionMode copies it back into the box.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(string.Empty));

        #endregion Text

        #region FutureText

        /// <summary>
        /// Assigned just before Suggestions is read each time the popups are refreshed, so the
        /// popup choice sees Suggestions as it stands after that assignment.
        /// </summary>
        public string FutureText
        {
            get { return (string)GetValue(FutureTextProperty); }
            set { SetValue(FutureTextProperty, value); }
        }

        public static readonly DependencyProperty FutureTextProperty =
            DependencyProperty.Register("FutureText", typeof(string),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(string.Empty));

        #endregion FutureText

        #region HintText

        /// <summary>
        /// Registered with an empty default. No code in this class reads it; only the template can
        /// use it.
        /// </summary>
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register("HintText", typeof(string),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(string.Empty));

        #endregion HintText

        #region CanEdit

        /// <summary>
        /// Edit right. Clearing it forces EditionMode off. Setting it again does not reopen the
        /// editor.
        /// </summary>
        public bool CanEdit
        {
            get { return (bool)GetValue(CanEditProperty); }
            set { SetValue(CanEditProperty, value); }
        }

        public static readonly DependencyProperty CanEditProperty =
            DependencyProperty.Register("CanEdit", typeof(bool),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(false, OnCanEditChanged));

        /// <summary>
        /// Turning CanEdit off while editing goes through the EditionMode callback and so commits
        /// the box text, just as a normal exit does.
        /// </summary>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomLadderPropertyValidator validator = d as CustomLadderPropertyValidator;
            if (validator != null && !validator.CanEdit)
            {
                validator.EditionMode = false;
            }
        }

        #endregion CanEdit

        #region EditionMode

        /// <summary>
        /// Setting this to true without CanEdit leaves the property true but shows no text box.
        /// </summary>
        public bool EditionMode
        {
            get { return (bool)GetValue(EditionModeProperty); }
            set { SetValue(EditionModeProperty, value); }
        }

        public static readonly DependencyProperty EditionModeProperty =
            DependencyProperty.Register("EditionMode", typeof(bool),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(false, OnEditionModeChanged));

        /// <summary>
        /// Before the template is applied _tbx is null and nothing happens here. SubscribeToEvent
        /// catches up later by entering edit mode if both flags are already set.
        /// </summary>
        private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomLadderPropertyValidator validator = d as CustomLadderPropertyValidator;
            if (validator != null && validator._tbx != null)
            {
                if (!validator.EditionMode)
                {
                    validator.ExitEditionMode();
                }
                else if (validator.CanEdit)
                {
                    validator.EnterEditionMode();
                }
            }
        }

        #endregion EditionMode

        #region IsValid

        /// <summary>
        /// Defaults to true. No code in this class reads or writes it or DisplayValidationBorder;
        /// they exist for bindings and the template.
        /// </summary>
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(true));

        #endregion IsValid

        #region DisplayValidationBorder

        public bool DisplayValidationBorder
        {
            get { return (bool)GetValue(DisplayValidationBorderProperty); }
            set { SetValue(DisplayValidationBorderProperty, value); }
        }

        public static readonly DependencyProperty DisplayValidationBorderProperty =
            DependencyProperty.Register("DisplayValidationBorder", typeof(bool),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(false));

        #endregion DisplayValidationBorder

        #region Suggestions

        /// <summary>
        /// Defaults to null. The popup code calls Any() on it, so a collection must be supplied
        /// whenever ShowSuggestions is used.
        /// </summary>
        public ObservableCollection<string> Suggestions
        {
            get { return (ObservableCollection<string>)GetValue(SuggestionsProperty); }
            set { SetValue(SuggestionsProperty, value); }
        }

        public static readonly DependencyProperty SuggestionsProperty =
            DependencyProperty.Register("Suggestions", typeof(ObservableCollection<string>),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(null));
        #endregion Suggestions

        #region ShowSuggestions

        /// <summary>
        /// Controls both the list's click and key handlers and whether typing or arrow keys open
        /// the popups at all.
        /// </summary>
        public bool ShowSuggestions
        {
            get { return (bool)GetValue(ShowSuggestionsProperty); }
            set { SetValue(ShowSuggestionsProperty, value); }
        }

        public static readonly DependencyProperty ShowSuggestionsProperty =
            DependencyProperty.Register("ShowSuggestions", typeof(bool),
            typeof(CustomLadderPropertyValidator), new UIPropertyMetadata(false, OnShowSuggestionsChanged));

        /// <summary>
        /// The callback fires only when the value actually changes, so it never adds a handler
        /// twice. If the list does not exist yet, InitializeSuggestionPopup attaches the handlers
        /// when it builds the list.
        /// </summary>
        private static void OnShowSuggestionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var customLadderPropertyValidator = d as CustomLadderPropertyValidator;
            if (customLadderPropertyValidator != null && customLadderPropertyValidator._suggestionsList != null)
            {
                if (customLadderPropertyValidator.ShowSuggestions)
                {
                    customLadderPropertyValidator._suggestionsList.MouseLeftButtonUp +=
                        customLadderPropertyValidator.OnSuggestionsListMouseLeftButtonUp;
                    customLadderPropertyValidator._suggestionsList.PreviewKeyDown +=
                        customLadderPropertyValidator.OnSuggestionsListPreviewKeyDown;
                }
                else
                {
                    // Clean Event handler
                    customLadderPropertyValidator._suggestionsList.MouseLeftButtonUp -= 
                        customLadderPropertyValidator.OnSuggestionsListMouseLeftButtonUp;
                    customLadderPropertyValidator._suggestionsList.PreviewKeyDown -=
                        customLadderPropertyValidator.OnSuggestionsListPreviewKeyDown;
                }
            }
        }

        #endregion ShowSuggestions

        #region IsMultiLine

        /// <summary>
        /// True allows two wrapped lines in the text box, and false keeps one unwrapped line.
        /// </summary>
        public bool IsMultiLine
        {
            get { return (bool)GetValue(IsMultiLineProperty); }
            set { SetValue(IsMultiLineProperty, value); }
        }

        public static readonly DependencyProperty IsMultiLineProperty =
            DependencyProperty.Register("IsMultiLine", typeof(bool),
            typeof(CustomLadderPropertyValidator),
            new UIPropertyMetadata(false, OnIsMultiLineChanged));

        /// <summary>
        /// Acts only once _tbx exists. OnApplyTemplate applies the same settings when the property
        /// was set before the template arrived.
        /// </summary>
        private static void OnIsMultiLineChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var customLadderPropertyValidator = dependencyObject as CustomLadderPropertyValidator;
            if (customLadderPropertyValidator != null && customLadderPropertyValidator._tbx != null)
            {
                if ((bool)args.NewValue)
                {
                    customLadderPropertyValidator._tbx.MaxLines = 2;
                    customLadderPropertyValidator._tbx.TextWrapping = TextWrapping.Wrap;
                }
                else
                {
                    customLadderPropertyValidator._tbx.MaxLines = 1;
                    customLadderPropertyValidator._tbx.TextWrapping = TextWrapping.NoWrap;
                }
            }
        }

        #endregion IsMultiline

        /// <summary>
        /// Points the default style key at this type, so the theme style supplies the template that
        /// must contain parts named hintTbk, tbk and tbx.
        /// </summary>
        static CustomLadderPropertyValidator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CustomLadderPropertyValidator), 
                new FrameworkPropertyMetadata(typeof(CustomLadderPropertyValidator)));
        }

        #region Overrides

        /// <summary>
        /// Called when the template's tree is generated.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The lookups use the names the template gives its parts. An as-cast yields null when
            // a part is missing or has a different type.
            base.OnApplyTemplate();
            _hintTbk = this.Template.FindName("hintTbk", this) as TextBlock;
            _tbk = this.Template.FindName("tbk", this) as TextBlock;
            _tbx = this.Template.FindName("tbx", this) as TextBox;
            if (IsMultiLine && _tbx != null)
            {
                _tbx.MaxLines = 2;
                _tbx.TextWrapping = TextWrapping.Wrap;
            }

            // Attaches handlers to the parts just found. This must come after the lookups above
            // because the handlers use those fields.
            SubscribeToEvent();
        }

        #endregion

        #region SetFocus

        /// <summary>
        /// Set focus on the editing Box
        /// Check if visibility is visible
        /// </summary>
        public void SetFocus()
        {
            // Focus is only moved when the box is shown, that is in edit mode. Otherwise the call
            // does nothing.
            if (_tbx != null && _tbx.Visibility == Visibility.Visible)
            {
                _tbx.Focus();
            }
        }

        #endregion SetFocus

        #region Private methods

        /// <summary>
        /// Builds the suggestion popup only once. It is anchored to _tbx through the
        /// PlacementTarget binding. StaysOpen false closes it on a click elsewhere, and MaxHeight
        /// 120 caps the list so that longer lists scroll.
        /// </summary>
        private void InitializeSuggestionPopup()
        {
            if (_suggestionsPopup == null)
            {
                _suggestionsPopup = new Popup { StaysOpen = false, IsOpen = false, AllowsTransparency = true };
                _suggestionsPopup.SetBinding(Popup.PlacementTargetProperty, new Binding {Source = _tbx});

                var border = new Border
                                 {
                                     CornerRadius = new CornerRadius(5),
                                     Padding =
                                         new Thickness(1),
                                     MaxHeight = 120,
                                     HorizontalAlignment =
                                         HorizontalAlignment.Stretch,
                                     VerticalAlignment =
                                         VerticalAlignment
                                         .Stretch
                                 };

                // FindResource searches up from this control to the application resources, and it
                // throws if either key is missing.
                _suggestionsList = new ListBox
                                       {
                                           FontWeight = FontWeights.Normal,
                                           Foreground =
                                               (Brush) FindResource(
                                                   "SEShape_StatusColorS_Warning"),
                                           IsTabStop = false,
                                           ItemTemplate =
                                               (DataTemplate)
                                               FindResource(
                                                   "SuggestionItemTemplate")
                                       };

                // Using this control as the binding source means the list follows both replacement
                // of the Suggestions collection and changes inside it.
                var binding = new Binding("Suggestions") { Source = this };
                _suggestionsList.SetBinding(ItemsControl.ItemsSourceProperty, binding);

                border.Child = _suggestionsList;
                _suggestionsPopup.Child = border;
                // Marks mouse moves over the popup as handled, so they stop bubbling past it.
                _suggestionsPopup.MouseMove += (s, e) => { e.Handled = true; };

                // When ShowSuggestions was already true, its callback ran while the list was null
                // and attached nothing, so the handlers are attached here. Removing them first
                // guarantees a single subscription.
                if (ShowSuggestions)
                {
                    // Avoid subscription twice
                    _suggestionsList.MouseLeftButtonUp -= OnSuggestionsListMouseLeftButtonUp;
                    _suggestionsList.PreviewKeyDown -= OnSuggestionsListPreviewKeyDown;

                    _suggestionsList.MouseLeftButtonUp += OnSuggestionsListMouseLeftButtonUp;
                    _suggestionsList.PreviewKeyDown += OnSuggestionsListPreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// Builds the "no suggestion" popup only once. It is a fixed message with a small coloured
        /// square and the localized text, anchored to _tbx in the same way as the suggestion popup.
        /// </summary>
        private void InitializeErrorPopup()
        {
            if (_errorPopup == null)
            {
                _errorPopup = new Popup { StaysOpen = false, IsOpen = false, AllowsTransparency = true };
                _errorPopup.SetBinding(Popup.PlacementTargetProperty, new Binding { Source = _tbx });

                var border = new Border
                                 {
                                     CornerRadius = new CornerRadius(5),
                                     Padding = new Thickness(1),
                                     Margin = new Thickness(50, 0, 5, 0),
                                     Background =
                                         FindResource(
                                             "ErrorMessageBrush") as
                                         Brush,
                                     HorizontalAlignment =
                                         HorizontalAlignment.Stretch,
                                     VerticalAlignment =
                                         VerticalAlignment.Stretch
                                 };

                var dockPanel = new DockPanel
                                    {
                                        Margin = new Thickness(5),
                                        HorizontalAlignment =
                                            HorizontalAlignment.Stretch,
                                        VerticalAlignment =
                                            VerticalAlignment.Stretch
                                    };

                var greyBorder = new Border
                                     {
                                         Margin =
                                             new Thickness(0, 0, 8,
                                                           0),
                                         Height = 14,
                                         Width = 14,
                                         HorizontalAlignment =
                                             HorizontalAlignment.Left,
                                         VerticalAlignment =
                                             VerticalAlignment.Center,
                                         Background =
                                             FindResource(
                                                 "SEShape_StatusColorS_Warning")
                                             as Brush
                                     };
                // Docking the 14x14 square to the left puts it before the message, and the last
                // child, the text, fills the remaining width.
                greyBorder.SetValue(DockPanel.DockProperty, Dock.Left);

                var errorTextBlock = new TextBlock
                                         {
                                             Text = LocalizationResources.tbkNoSuggestion,
                                             TextWrapping = TextWrapping.Wrap,
                                             FontWeight = FontWeights.Bold,
                                             Foreground = Brushes.White,
                                             VerticalAlignment =
                                                 VerticalAlignment.Center,
                                             HorizontalAlignment =
                                                 HorizontalAlignment.Left,
                                             Margin =
                                                 new Thickness(
                                                     2)
                                         };

                dockPanel.Children.Add(greyBorder);
                dockPanel.Children.Add(errorTextBlock);
                border.Child = dockPanel;
                _errorPopup.Child = border;
            }
        }

        /// <summary>
        /// Runs once per template application and wires the click, focus, key, mouse and text
        /// handlers to the parts found there.
        /// </summary>
        private void SubscribeToEvent()
        {
            // A click on either text block opens the editor only when CanEdit is set. Marking the
            // event handled keeps parent elements from also reacting to that click.
            _hintTbk.MouseDown += (s, e) =>
                {
                    if (CanEdit)
                    {
                        EditionMode = true;
                        e.Handled = true;
                    }
                };
            _tbk.MouseDown += (s, e) =>
                {
                    if (CanEdit)
                    {
                        EditionMode = true;
                        e.Handled = true;
                    }
                };
            // Edit mode ends on focus loss only when the suggestion popup exists and is closed.
            // Moving focus into the open list therefore keeps the editor open.
            _tbx.LostFocus += (s, e) =>
                {
                    if ((_suggestionsPopup != null) && (!_suggestionsPopup.IsOpen))
                    {
                        EditionMode = false;
                    }
                };

            //Allow manual validation on enter or escape key. ArrowUp, ArrowDown : open list, or focus the list when it is already open
            _tbx.PreviewKeyDown += (s, e) =>
                {
                    // Return and Escape both end editing through ExitEditionMode, so Escape
                    // commits the box text as Return does.
                    if ((e.Key == Key.Return) || (e.Key == Key.Escape))
                    {
                        EditionMode = false;
                    }
                    else if (ShowSuggestions && (e.Key == Key.Down || e.Key == Key.Up))
                    {
                        // The first arrow press opens exactly one popup. It is the suggestion list
                        // if Suggestions has items and the error popup otherwise.
                        if ((_suggestionsPopup != null) && !_suggestionsPopup.IsOpen)
                        {
                            FutureText = _tbx.Text;
                            _suggestionsPopup.IsOpen = Suggestions.Any();
                            _errorPopup.IsOpen = !Suggestions.Any();
                        }
                        else
                        {
                            // With the popup already open, a further arrow press moves focus into
                            // the list and selects the first suggestion, so Return there commits
                            // it.
                            if (_suggestionsList.Items.Count > 0)
                            {
                                _suggestionsList.Focus();
                                _suggestionsList.SelectedItem = Suggestions.FirstOrDefault();
                            }
                        }
                    }
                };
            //Allow middle click to open suggestion list
            _tbx.PreviewMouseDown += (s, e) =>
                {
                    // A middle click does the same as an arrow key: it opens a popup first, and
                    // focuses the list on the next click.
                    if (ShowSuggestions && e.MiddleButton == MouseButtonState.Pressed)
                    {
                        if ((_suggestionsPopup != null) && !_suggestionsPopup.IsOpen)
                        {
                            FutureText = _tbx.Text;
                            _suggestionsPopup.IsOpen = Suggestions.Any();
                            _errorPopup.IsOpen = !Suggestions.Any();
                        }
                        else
                        {
                            if (_suggestionsList.Items.Count > 0)
                            {
                                _suggestionsList.Focus();
                                _suggestionsList.SelectedItem = Suggestions.FirstOrDefault();
                            }
                        }
                    }
                };
            // EditionMode is already true when EnterEditionMode assigns _tbx.Text, so that
            // assignment refreshes the popups too if the text really changes. Text changes made
            // after edit mode ends do not reopen them.
            _tbx.TextChanged += (s, e) =>
                {
                    if (EditionMode && ShowSuggestions)
                    {
                        FutureText = _tbx.Text;
                        _suggestionsPopup.IsOpen = Suggestions.Any();
                        _errorPopup.IsOpen = !Suggestions.Any();
                    }
                };
            // A missing or unparsable setting leaves TryParse false, so only a value such as
            // "true" or "True" turns on software rendering.
            bool forceRenderLadderPropertyValidatorBySoftware;
            if (bool.TryParse(ConfigurationManager.AppSettings["ForceRenderLadderPropertyValidatorBySoftware"], out forceRenderLadderPropertyValidatorBySoftware))
            {
                if (forceRenderLadderPropertyValidatorBySoftware)
                {
                    Loaded += ForceRenderBySoftware;
                }
            }

            // Catches up on an EditionMode set before the template existed, when its callback
            // skipped the work because _tbx was null.
            if (EditionMode && CanEdit)
                EnterEditionMode();
        }

        /// <summary>
        /// Sets the render mode of the HwndTarget for the whole window hosting this control, not
        /// just for this control. It has no effect while the control is not connected to a
        /// presentation source.
        /// </summary>
        private void ForceRenderBySoftware(object sender, RoutedEventArgs e)
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            if (source != null)
            {
                var target = source.CompositionTarget as HwndTarget;
                if (target != null)
                    target.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        /// <summary>
        /// Order matters. The box is hidden and the popups are closed first, then the box text
        /// becomes Text, and finally focus moves to the nearest RungControl ancestor, if one is
        /// found, so it does not stay on a collapsed box.
        /// </summary>
        private void ExitEditionMode()
        {
            _tbk.Visibility = Visibility.Visible;
            _tbx.Visibility = Visibility.Collapsed;
            if (_suggestionsPopup != null)
                _suggestionsPopup.IsOpen = false;

            if (_errorPopup != null)
                _errorPopup.IsOpen = false;

            Text = _tbx.Text;
            RungControl parent = TreeHelper.FindVisualAncestor<RungControl>(this);
            if (parent != null)
                parent.Focus();
        }

        /// <summary>
        /// The popups are created before the box is shown. FutureText receives the box's previous
        /// content, and then the box is reloaded from Text. The caret goes to the end: for Text
        /// "%I0.1", CaretIndex becomes 5.
        /// </summary>
        private void EnterEditionMode()
        {
            InitializeSuggestionPopup();
            InitializeErrorPopup();
            _tbk.Visibility = Visibility.Collapsed;
            _tbx.Visibility = Visibility.Visible;
            _tbx.Focus();
            FutureText = _tbx.Text;
            _tbx.Text = Text;
            if (!string.IsNullOrEmpty(Text)) _tbx.CaretIndex = Text.Length;
        }

        /// <summary>
        /// A click in the list puts the selected item in the box before edit mode ends, which
        /// commits it to Text. With nothing selected, it only ends edit mode. Marking the event
        /// handled stops the click from bubbling further.
        /// </summary>
        private void OnSuggestionsListMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_suggestionsList.SelectedItem != null)
            {
                _tbx.Text = _suggestionsList.SelectedItem.ToString();
            }
            EditionMode = false;
            e.Handled = true;
        }

        /// <summary>
        /// Return puts the selection in the box and ends editing, which commits it to Text.
        /// Escape, Back and Delete only end editing. Other keys are left to the ListBox for navigation.
        /// </summary>
        private void OnSuggestionsListPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                if (_suggestionsList.SelectedItem != null)
                {
                    _tbx.Text = _suggestionsList.SelectedItem.ToString();
                }
                EditionMode = false;
            }
            else if(e.Key == Key.Escape || e.Key == Key.Back || e.Key == Key.Delete)
            {
                EditionMode = false;
            }
        }

        #endregion
    }
}
