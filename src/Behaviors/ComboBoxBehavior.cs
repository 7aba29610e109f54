using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Defines behavior for a comboBox.
    /// </summary>
    public class ComboBoxBehavior
    {
        /// <summary>
        /// The automatic expansion property
        /// </summary>
        public static readonly DependencyProperty AutomaticExpansionProperty =
            DependencyProperty.RegisterAttached("AutomaticExpansion",
                typeof(bool),
                typeof(ComboBoxBehavior),
                new UIPropertyMetadata(false, OnAutomaticExpansionPropertyChanged));

        /// <summary>
        /// Gets the automatic expansion property from the specified dependency object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetAutomaticExpansion(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutomaticExpansionProperty);
        }

        /// <summary>
        /// Sets the automatic expansion property on the specified dependency object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetAutomaticExpansion(DependencyObject obj, bool value)
        {
            obj.SetValue(AutomaticExpansionProperty, value);
        }

        /// <summary>
        /// Called when [automatic expansion property changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnAutomaticExpansionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBox comboBox = d as ComboBox;
            if (comboBox != null && e.NewValue is bool)
            {
                if ((bool)e.NewValue)
                {
                    comboBox.Loaded += OnComboBoxLoaded;
                }
                else
                {
                    comboBox.Loaded -= OnComboBoxLoaded;
                }
            }
        }

        /// <summary>
        /// Called when [combo box loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private static void OnComboBoxLoaded(object sender, System.EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                if (comboBox.IsEnabled && comboBox.IsVisible)
                {
                    comboBox.IsDropDownOpen = true;
                }
            }
        }
    }
}
