/*
 * Node of the report configuration tree. Each node carries the sub-report's Id, a Type that picks
 * its editor, and check, selection and expansion state. Activation spreads down to all children
 * and up to inactive ancestors, and each change is published as a SubReportActivationChangedEvent
 * carrying the Id so the report can update. Parent is set from outside and must point to the node
 * whose Children hold this item for the upward step to work.
 */
using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels
{
    public class ReportTreeItemViewModel : ViewModelBase
    {
        #region fields
        /// <summary>
        /// Items start as checkable.
        /// </summary>
        private bool _isCheckable = true;
        #endregion

        #region properties
        /// <summary>
        /// Id of the report
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Reference to the parent data
        /// </summary>
        public ReportTreeItemViewModel Parent { get; set; }

        /// <summary>
        /// Type of the report configuration
        /// </summary>
        private readonly ReportTreeItemType _type;
        public ReportTreeItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Child items
        /// </summary>
        private readonly ObservableCollection<ReportTreeItemViewModel> _children;
        public ObservableCollection<ReportTreeItemViewModel> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Indicate if item is checkable
        /// </summary>
        public bool IsCheckable
        {
            get { return _isCheckable; }
            set
            {
                if (_isCheckable != value)
                {
                    _isCheckable = value;
                    OnPropertyChanged("IsCheckable");
                }
            }
        }

        /// <summary>
        /// Indicate if item is activated.
        /// </summary>
        private bool _isActivated;
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                if (_isActivated != value)
                {
                    // The equality guard means only real changes reach SetActivated, which makes
                    // no such check itself.
                    SetActivated(value, true);
                }
            }
        }

        /// <summary>
        /// A direct call publishes the event even when the value does not change. The upward step
        /// passes updateChildren false, so a parent activated by one child does not activate that
        /// child's siblings.
        /// </summary>
        public void SetActivated(bool isActivated, bool updateChildren)
        {
            //Tell report to update
            PresenterHelper.Publish<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>
                (new SubReportActivationChangedEventArgs { Id = Id, IsActivated = isActivated });

            // The value is stored before the children loop, so a child that sees its Parent
            // already active does not call back into this item.
            _isActivated = isActivated;

            //Update children if required
            if (updateChildren)
            {
                // Each child goes through the IsActivated setter, so grandchildren follow
                // recursively and children already at the value are skipped.
                foreach (ReportTreeItemViewModel item in Children)
                {
                    item.IsActivated = isActivated;
                }
            }

            //Update parent if child is modified
            if (_isActivated && Parent != null && !Parent.IsActivated)
            {
                // Only activation moves upward, and deactivating a child leaves its parent active.
                // Example: with parent P inactive and children A and B, setting A.IsActivated to
                // true publishes for A, then for P, and B stays as it was.
                Parent.SetActivated(true, false);
            }

            OnPropertyChanged("IsActivated");
        }

        /// <summary>
        /// Indicate if item is selected.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Indicate if item is expanded.
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Base constructor, creates a generic, unimplemented item
        /// </summary>
        public ReportTreeItemViewModel(string name)
        {
            // A fresh Id matches no sub-report, and items built this way have the PageInformations
            // type.
            Id = Guid.NewGuid();
            _name = name;
            _type = ReportTreeItemType.PageInformations;
            _children = new ObservableCollection<ReportTreeItemViewModel>();
        }

        /// <summary>
        /// Constructor based upon a report instance
        /// </summary>
        public ReportTreeItemViewModel(SubReport report)
        {
            Id = report.Guid;
            _name = GetItemName(report);
            _children = new ObservableCollection<ReportTreeItemViewModel>();
            // DataSelection wins when both are set; when neither is set, _type keeps the enum's
            // default value.
            if (report.DataSelection != null)
            {
                _type = ReportTreeItemType.SubReportConfiguration;
            }
            else if (report.ParameterBool != null)
            {
                _type = ReportTreeItemType.BooleanParameterConfiguration;
            }
        }

        private string GetItemName(SubReport report)
        {
            string localizedName = string.Empty;
            if (!string.IsNullOrEmpty(report.KeyName))
            {
                try
                {
                    // GetString returns null for a missing key, and the check below turns that
                    // into DefaultTitle; an exception falls back to DefaultTitle the same way.
                    localizedName = LocalizationResources.ResourceManager.GetString(report.KeyName);
                }
                catch (Exception)
                {
                    //No localization found, use default title
                    localizedName = report.DefaultTitle;
                }
            }
            if (!string.IsNullOrEmpty(localizedName))
            {
                return localizedName;
            }
            return report.DefaultTitle;
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            // The notification is raised on every set, even when the name is unchanged.
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }


        /// <summary>
        /// Obtain a flat view of this item and all its children.
        /// </summary>
        public ObservableCollection<ReportTreeItemViewModel> AllChildren
        {
            get
            {
                // A new collection is built on every read, in depth-first order with each item
                // before its descendants. P with children A (which has child A1) and B gives A,
                // A1, B, and later changes to Children are not reflected.
                ObservableCollection<ReportTreeItemViewModel> list = new ObservableCollection<ReportTreeItemViewModel>();
                foreach (ReportTreeItemViewModel child in Children)
                {
                    list.Add(child);
                    foreach (ReportTreeItemViewModel grandchild in child.AllChildren)
                    {
                        list.Add(grandchild);
                    }
                }
                return list;
            }
        }
        #endregion
    }
}
