/*
 * Shows a program-tree node for a Grafcet POU, labelled with its POU index and its editable name.
 * The constructor builds the index prefix from the controller's POU, so the controller must not be
 * null. Renames typed in the tree are written to the POU. POU Name or PouIndex changes then
 * refresh both Name and the prefix.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class GrafcetPouTreeItemViewModel : PouTreeItemViewModel
    {
        public GrafcetPouTreeItemViewModel(ITreeNodeViewModel parent, GrafcetController grafcetIlLadderPouController, bool isEditable)
            : base(parent, grafcetIlLadderPouController, ProgramTreeItemType.GrafcetPouNode, isEditable)
        {
            // The template depends on whether the POU has a name, so an unnamed POU gets the
            // without-name index template.
            TextBefore = String.Format(CultureInfo.CurrentUICulture, string.IsNullOrEmpty(PouController.Pou.Name) ? LocalizationResources.PouIndexWithoutNameTemplate : LocalizationResources.PouIndexTemplate, PouController.Pou.PouIndex);
        }

        /// <summary>
        /// Writing the POU's Name raises its PropertyChanged, which returns through
        /// OnPouPropertyChanged and sets Name from the POU.
        /// </summary>
        protected override void OnNameChanged(string newName)
        {
            if (PouController != null)
            {
                PouController.Pou.Name = newName;
            }
        }

        protected override void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var pouOrganizationUnits = sender as ProgramOrganizationUnits;
            if (pouOrganizationUnits != null)
            {
                if (e.PropertyName == "Name")
                {
                    Name = PouController.Pou.Name;
                }

                // Name is checked here too because clearing or setting the name switches between
                // the two index templates.
                if (e.PropertyName == "PouIndex" || e.PropertyName == "Name")
                {
                    TextBefore = String.Format(CultureInfo.CurrentUICulture, string.IsNullOrEmpty(PouController.Pou.Name) ? LocalizationResources.PouIndexWithoutNameTemplate : LocalizationResources.PouIndexTemplate, PouController.Pou.PouIndex);
                }
            }
        }
    }
}
