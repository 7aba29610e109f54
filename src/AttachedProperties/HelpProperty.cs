using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties
{
    /// <summary>
    /// Defines the Help SectionId property allow the help section identification through controls.
    /// </summary>
    public static class HelpProperty
    {
        /// <summary>
        /// Gets the section for control.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns></returns>
        public static String GetSectionForControl(object o)
        {
            if (o is UIElement)
                return GetSectionId((UIElement)o);

            return string.Empty;
        }

        #region SectionId Attached Property

        /// <summary>
        /// Sets the section id.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetSectionId(UIElement element, String value)
        {
            element.SetValue(SectionIdProperty, value);
        }
        /// <summary>
        /// Gets the section id dependency property on a UI element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        private static String GetSectionId(UIElement element)
        {
            return (String)element.GetValue(SectionIdProperty);
        }

        // Using a DependencyProperty as the backing store for SectionId.        
        /// <summary>
        /// The SectionId Dependency Property
        /// </summary>
        public static readonly DependencyProperty SectionIdProperty =
            DependencyProperty.RegisterAttached("SectionId", typeof(String), typeof(HelpProperty));

        #endregion
    }
}
