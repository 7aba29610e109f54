/*
 * Code-behind that builds the memory consumption view, sets its language from the user's saved
 * preference and binds it to a new, initialized MemoryConsumptionPresenter.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.MemoryConsumption.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit;
using ViewModelBase = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.ViewModelBase;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.MemoryConsumption
{
    /// <summary>
    /// Interaction logic for MemoryConsumptionView.xaml
    /// </summary>
    public partial class MemoryConsumptionView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryConsumptionView"/> class.
        /// </summary>
        public MemoryConsumptionView()
        {
            InitializeComponent();
            // WPF uses an element's Language as the culture for bindings and formatting, so
            // numbers in this view follow the preferred language's IETF tag.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(UserDataHelper.RetrievePreferedLanguage().IetfLanguageTag);
            MemoryConsumptionPresenter memoryConsumptionPresenter = new MemoryConsumptionPresenter();
            // Initialize runs before the presenter becomes the DataContext, so bindings first read
            // an initialized presenter.
            memoryConsumptionPresenter.Initialize();
            DataContext = memoryConsumptionPresenter;
        }
        #endregion
    }

}
