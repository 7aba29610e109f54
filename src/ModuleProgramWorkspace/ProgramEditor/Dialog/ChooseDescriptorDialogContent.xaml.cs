/*
 * Provides dialog content in which the user types a descriptor while a list of available
 * descriptors narrows to those starting with the typed text. It also flags whether that text is
 * acceptable. The constructor keeps two copies of the input sequence: the bound
 * AvailableDescriptors collection, which gets filtered, and the private full list, which stays
 * unchanged as the source for every refilter. Each change of FuturDescriptor runs the static
 * change callback, which rebuilds the visible list and then recomputes IsDescriptorValid through
 * DescriptorValidationHelper. SelectedDescriptor is a plain bindable value with no callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using Microsoft.Practices.Prism;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Dialog
{
    /// <summary>
    /// Interaction logic for ChooseDescriptorDialogContent.xaml
    /// </summary>
    public partial class ChooseDescriptorDialogContent : UserControl
    {
        public static readonly DependencyProperty SelectedDescriptorProperty =
            DependencyProperty.Register("SelectedDescriptor", typeof(string), typeof(ChooseDescriptorDialogContent),
                                        new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty FuturDescriptorProperty =
            DependencyProperty.Register("FuturDescriptor", typeof(string), typeof(ChooseDescriptorDialogContent),
                                        new UIPropertyMetadata(string.Empty, OnFuturDescriptorChanged));

        public static readonly DependencyProperty AvailableDescriptorsProperty =
            DependencyProperty.Register("AvailableDescriptors", typeof(ObservableCollection<string>), typeof(ChooseDescriptorDialogContent),
                                        new UIPropertyMetadata(null));

        /// <summary>
        /// Defaults to true, so the descriptor counts as valid until FuturDescriptor first changes.
        /// </summary>
        public static readonly DependencyProperty IsDescriptorValidProperty =
           DependencyProperty.Register("IsDescriptorValid", typeof(bool), typeof(ChooseDescriptorDialogContent),
                                       new UIPropertyMetadata(true));

        private readonly List<string> _allAvailableDescriptors;

        public string SelectedDescriptor
        {
            get { return (string)GetValue(SelectedDescriptorProperty); }
            set { SetValue(SelectedDescriptorProperty, value); }
        }

        public string FuturDescriptor
        {
            get { return (string)GetValue(FuturDescriptorProperty); }
            set { SetValue(FuturDescriptorProperty, value); }
        }

        public ObservableCollection<string> AvailableDescriptors
        {
            get { return (ObservableCollection<string>)GetValue(AvailableDescriptorsProperty); }
            set { SetValue(AvailableDescriptorsProperty, value); }
        }

        public bool IsDescriptorValid
        {
            get { return (bool)GetValue(IsDescriptorValidProperty); }
            set { SetValue(IsDescriptorValidProperty, value); }
        }

        public ChooseDescriptorDialogContent(string message, IEnumerable<string> availableDescriptors)
        {
            InitializeComponent();
            messageTbk.Text = message;
            AvailableDescriptors = new ObservableCollection<string>(availableDescriptors);
            // The sequence is enumerated again for this separate copy, which is never filtered, so
            // shortening the typed prefix brings back entries removed earlier.
            _allAvailableDescriptors = new List<string>(availableDescriptors);
            Loaded += (sender, args) => PropertyValidator.SetFocus();
        }

        private static void OnFuturDescriptorChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var descriptorDialog = dependencyObject as ChooseDescriptorDialogContent;

            if (descriptorDialog != null)
            {
                // Matching is a case-insensitive prefix test in the current culture. For example,
                // typing "ab" keeps "Abc" and "ABD" but drops "xab". An empty text matches every
                // entry.
                var results = descriptorDialog._allAvailableDescriptors.Where(e => e.StartsWith(descriptorDialog.FuturDescriptor, StringComparison.CurrentCultureIgnoreCase)).ToList();
                // The same collection instance is cleared and refilled, so existing bindings keep
                // pointing at it and receive collection-change notifications.
                descriptorDialog.AvailableDescriptors.Clear();
                descriptorDialog.AvailableDescriptors.AddRange(results);
                descriptorDialog.ValidFuturDescriptor();
            }
        }

        private void ValidFuturDescriptor()
        {
            IsDescriptorValid = DescriptorValidationHelper.CanDescriptorBeSymbolized(FuturDescriptor);
        }
    }
}
