using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    /// <summary>
    /// The selection of the language of a new POU, on a <see cref="ViewModels.LanguageSelectorViewModel"/>.
    /// </summary>
    public partial class LanguageSelector : UserControl
    {
        public LanguageSelector()
        {
            this.InitializeComponent();
        }
    }
}
