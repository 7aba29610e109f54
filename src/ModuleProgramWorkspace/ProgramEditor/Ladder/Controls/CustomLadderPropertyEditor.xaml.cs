/*
 * An inline text editor that swaps a read-only TextBlock for a TextBox. Clicking the text or the
 * hint while CanEdit is true sets EditionMode. The EditionMode change callback then shows and
 * focuses the TextBox. Losing focus, or pressing Return or Escape, clears EditionMode, which
 * brings the TextBlock back. Clearing CanEdit also forces EditionMode off. The callbacks only
 * change visuals once OnApplyTemplate has found the template parts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderPropertyEditor : Control
	{
		static CustomLadderPropertyEditor()
		{
			TextProperty = DependencyProperty.Register(
			"Text", typeof(string), typeof(CustomLadderPropertyEditor),
			new UIPropertyMetadata(string.Empty));
			HintTextProperty = DependencyProperty.Register(
			"HintText", typeof(string), typeof(CustomLadderPropertyEditor),
			new UIPropertyMetadata(string.Empty));
			// CanEdit defaults to false, so the editor stays read-only until it is set.
			CanEditProperty = DependencyProperty.Register(
			"CanEdit", typeof(bool), typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(false, OnCanEditChanged)
			);

		   EditionModeProperty = DependencyProperty.Register(
			"EditionMode", typeof(bool), typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(false, OnEditionModeChanged)
			);

			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderPropertyEditor), new FrameworkPropertyMetadata(typeof(CustomLadderPropertyEditor)));
		}
		private TextBlock _hintTbk;
		private TextBlock _tbk;
		private TextBox _tbx;
		public static readonly DependencyProperty TextProperty;
		/// <summary>
		/// Content to be shown
		/// </summary>
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		/// <summary>
		/// Content to show when content is empty and no focus exists
		/// </summary>
		public static readonly DependencyProperty HintTextProperty;

		public string HintText
		{
			get { return (string)GetValue(HintTextProperty); }
			set { SetValue(HintTextProperty, value); }
		}
		/// <summary>
		/// Determines if content can be edited
		/// </summary>
		public static readonly DependencyProperty CanEditProperty;

		public bool CanEdit
		{
			get { return (bool)GetValue(CanEditProperty); }
			set { SetValue(CanEditProperty, value); }
		}

		/// <summary>
		/// Only a change to false does anything here. It forces EditionMode off, which shows the
		/// TextBlock again. Setting CanEdit to true does not enter edit mode.
		/// </summary>
		private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var instance = d as CustomLadderPropertyEditor;
			if (instance != null)
			{
				if (instance.CanEdit == false)
				{
					instance.EditionMode = false;
				}
			}
		}

		public static readonly DependencyProperty EditionModeProperty;
		public bool EditionMode
		{
			get { return (bool)GetValue(EditionModeProperty); }
			set { SetValue(EditionModeProperty, value); }
		}

		/// <summary>
		/// Manage change of EditionMode, enter edition mode when needed
		/// </summary>
		/// <param name="d">Dependancy Object</param>
		/// <param name="e">Dependency property changed event args</param>
		private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CustomLadderPropertyEditor instance = d as CustomLadderPropertyEditor;
			// Before the template is applied _tbx is null, so the property value changes but the
			// visuals stay as they are.
			if (instance != null && instance._tbx != null)
			{
				if (instance.EditionMode == false)
				{
					instance.ExitEditionMode();
				}
				else
				{
					// Setting EditionMode to true while CanEdit is false leaves the property true
					// with the TextBlock still showing.
					if (instance.CanEdit)
					{
						instance.EnterEditionMode();
					}
				}
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_hintTbk = Template.FindName("hintTbk", this) as TextBlock;
			_tbk = Template.FindName("tbk", this) as TextBlock;
			_tbx = Template.FindName("tbx", this) as TextBox;
			// Runs on every template application and expects hintTbk, tbk and tbx to be present.
			SubscribeToEvent();
		}

		/// <summary>
		/// Subscribe and manage events comming from controls
		/// </summary>
		private void SubscribeToEvent()
		{
			_hintTbk.MouseDown += (s, e) =>
			{
				if (CanEdit)
				{
					EditionMode = true;
					// Marking the click handled stops it from bubbling to ancestor elements.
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
			_tbx.LostFocus += (s, e) =>
			{
				EditionMode = false;
			};
			_tbx.PreviewKeyDown += (s, e) =>
			{
				// Return and Escape both just leave edit mode. The key is not marked handled, so
				// the TextBox still receives it.
				if (e.Key == Key.Return || e.Key == Key.Escape)
				{
					EditionMode = false;
				}
			};

		}

		private void ExitEditionMode()
		{
			_tbk.Visibility = Visibility.Visible;
			_tbx.Visibility = Visibility.Collapsed;
		}

		private void EnterEditionMode()
		{
			_tbk.Visibility = Visibility.Collapsed;
			_tbx.Visibility = Visibility.Visible;
            // The TextBox is focused before the caret is placed. For Text "abc" the caret goes to
            // index 3, after the last character. A null or empty Text leaves the caret unchanged.
            _tbx.Focus();
			if (!string.IsNullOrEmpty(Text))
            {
                _tbx.CaretIndex = Text.Length;
            }
			
		}
	}
}
