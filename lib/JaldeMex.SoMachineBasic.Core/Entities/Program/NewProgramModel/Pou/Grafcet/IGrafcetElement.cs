using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// An element of a Grafcet: a step, a transition, a fork or a junction.
    /// </summary>
    public interface IGrafcetElement : INotifyPropertyChanged
    {
        Guid Id { get; }

        GrafcetElementType ElementType { get; }
    }
}
