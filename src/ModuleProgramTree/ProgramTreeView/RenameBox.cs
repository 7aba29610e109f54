using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    /// <summary>
    /// Makes a text box the in-place rename box of a tree node: it takes the focus when shown, Enter
    /// or leaving it keeps the name (the node's RenamingMode ends), Escape drops it.
    /// </summary>
    public static class RenameBox
    {
        public static readonly DependencyProperty IsRenameBoxProperty =
            DependencyProperty.RegisterAttached("IsRenameBox", typeof(bool), typeof(RenameBox), new PropertyMetadata(false, OnIsRenameBoxChanged));

        public static bool GetIsRenameBox(DependencyObject element)
        {
            return (bool)element.GetValue(IsRenameBoxProperty);
        }

        public static void SetIsRenameBox(DependencyObject element, bool value)
        {
            element.SetValue(IsRenameBoxProperty, value);
        }

        private static void OnIsRenameBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox == null || !(bool)e.NewValue)
            {
                return;
            }

            textBox.IsVisibleChanged += (s, args) =>
            {
                if (textBox.IsVisible)
                {
                    textBox.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        textBox.Focus();
                        textBox.SelectAll();
                    }));
                }
            };
            textBox.KeyDown += (s, args) =>
            {
                if (args.Key == Key.Enter)
                {
                    End(textBox, true);
                    args.Handled = true;
                }
                else if (args.Key == Key.Escape)
                {
                    End(textBox, false);
                    args.Handled = true;
                }
            };
            textBox.LostKeyboardFocus += (s, args) => End(textBox, true);
        }

        private static void End(TextBox textBox, bool keep)
        {
            var node = textBox.DataContext as ITreeNodeViewModel;
            if (node == null || !node.RenamingMode)
            {
                return;
            }

            // The rename ends before the name is kept: a refusal's message takes the focus, and the box
            // losing it then ends nothing more (the refusal is shown once).
            node.RenamingMode = false;
            var binding = textBox.GetBindingExpression(TextBox.TextProperty);
            if (binding != null)
            {
                if (keep)
                {
                    binding.UpdateSource();
                }

                binding.UpdateTarget();
            }
        }
    }
}
