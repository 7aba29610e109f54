using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A junction: several elements lead into it.
    /// </summary>
    public interface IGrafcetMultipleInputsElement : IGrafcetElement
    {
        ObservableCollection<IGrafcetElement> From { get; }
    }
}
