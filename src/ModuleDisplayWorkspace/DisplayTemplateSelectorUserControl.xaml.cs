/*
 * Code-behind for a template selector control. It exposes a ValidPopup command that is created
 * lazily and whose can-execute check always returns true.
 */
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayTemplateSelectorUserControl
    {
        private ICommand _validPopup;

        public DisplayTemplateSelectorUserControl()
        {
            this.InitializeComponent();
        }

        public ICommand ValidPopup
        {
            // The command is created on the first get and cached, so every binding that reads
            // ValidPopup gets the same RelayCommand instance.
            get { return this._validPopup ?? (this._validPopup = new RelayCommand(this.ValidPopupExecute, this.ValidPopupCanExecute)); }
        }

        public bool ValidPopupCanExecute(object parameter)
        {
            return true;
        }

        public void ValidPopupExecute(object parameter)
        {
        }
    }
}
