/*
 * View model listing the display template types a user can choose from, with SelectedItem raising
 * property-change notifications for bindings. The constructor fills the list in a fixed order and
 * adds the V6010 and V7020 landscape templates only when the current project's management level is
 * at least AdvancedHMI. SelectedIndex starts at 0, the first entry. The double-click command is
 * not created here and must be assigned by the owner.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public class DisplayTemplateSelectorViewModel : ViewModelBase
    {
        private TemplateType _selectedItem;
        private List<TemplateType> _items;
        private ICommand _mouseDoubleClickCommand;

        public TemplateType SelectedItem
        {
            get { return this._selectedItem; }
            set
            {
                this._selectedItem = value; 
                OnPropertyChanged("SelectedItem");
            }
        }

        public List<TemplateType> Items
        {
            get
            {
                // A null backing list yields a new empty list on each get rather than a stored
                // one. The constructor assigns the list before its Add calls so that they persist.
                if (this._items == null)
                {
                    return new List<TemplateType>();
                }

                return this._items;
            }

            private set { this._items = value; }
        }

        public int SelectedIndex { get; set; }

        public DisplayTemplateSelectorViewModel()
        {
            this.Items = new List<TemplateType>();
            this.Items.Add(TemplateType.Base_Monochrome);
            this.Items.Add(TemplateType.Base_V3020);
            this.Items.Add(TemplateType.Base_V3020Simulator);
            this.Items.Add(TemplateType.Base_V5010);

            // This comparison relies on the enum's ordering. Below AdvancedHMI the list holds 5
            // entries (Monochrome, V3020, V3020Simulator, V5010, V7020). At or above it, there are
            // 7, with V6010 before V7020 and Landscape last.
            if (SoMachineBasicContext.Instance.CurrentProject.ManagementLevel >= Entities.Common.Enum.SoMBasicOfferManagementType.AdvancedHMI)
            {
                this.Items.Add(TemplateType.Base_V6010);
            }

            this.Items.Add(TemplateType.Base_V7020);

            if (SoMachineBasicContext.Instance.CurrentProject.ManagementLevel >= Entities.Common.Enum.SoMBasicOfferManagementType.AdvancedHMI)
            {
                this.Items.Add(TemplateType.Base_V7020_Landscape);
            }

            // SelectedIndex is a plain auto-property without change notification, so this only
            // sets its value before any binding reads it.
            SelectedIndex = 0;
        }

        public ICommand MouseDoubleClickCommand
        {
            get { return this._mouseDoubleClickCommand; }
            set { this._mouseDoubleClickCommand = value; }
        }
    }
}
