/*
 * Prism event asking subscribers to open the data configuration assistant for a given view model.
 */
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramDataOpenAssistantEvent : CompositePresentationEvent<ProgramDataOpenAssistantEventArgs>
    {
    }

    public class ProgramDataOpenAssistantEventArgs 
    {
        /// <summary>
        /// The field is set only in the constructor and exposed read-only, so subscribers all see
        /// the same view model. A null argument is stored as is.
        /// </summary>
        private readonly IDataConfigurationViewModel _dataConfigurationViewModel;

        public IDataConfigurationViewModel DataConfigurationViewModel
        {
            get { return _dataConfigurationViewModel; }
        }

        public ProgramDataOpenAssistantEventArgs(IDataConfigurationViewModel dataConfigurationViewModel)
        {
            _dataConfigurationViewModel = dataConfigurationViewModel;
        }
    }
}
