using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A fork: it leads to several elements.
    /// </summary>
    public interface IGrafcetMultipleOutputsElement : IGrafcetElement
    {
        ObservableCollection<IGrafcetElement> To { get; }
    }
}
