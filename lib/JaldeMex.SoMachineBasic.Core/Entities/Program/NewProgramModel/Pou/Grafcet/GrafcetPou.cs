using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A Grafcet POU of the master task: its steps and transitions.
    /// </summary>
    public class GrafcetPou : ProgramOrganizationUnits
    {
        public GrafcetPou()
        {
            this.Elements = new ObservableCollection<GrafcetStepPou>();
        }

        /// <summary>
        /// Gets the steps and transitions.
        /// </summary>
        public ObservableCollection<GrafcetStepPou> Elements { get; private set; }

        /// <summary>
        /// Copies the POU and its elements with new ids.
        /// </summary>
        public override ProgramOrganizationUnits Clone()
        {
            var copy = new GrafcetPou();
            this.CopyTo(copy);
            foreach (var element in this.Elements)
            {
                copy.Elements.Add((GrafcetStepPou)element.Clone());
            }

            return copy;
        }
    }
}
