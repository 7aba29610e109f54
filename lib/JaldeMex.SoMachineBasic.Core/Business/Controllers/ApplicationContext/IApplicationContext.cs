using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// State of the application shared by the modules: connection, operations, run state, program state.
    /// </summary>
    public partial interface IApplicationContext : INotifyPropertyChanged
    {
        /// <summary>Gets or sets a value indicating whether a controller is connected.</summary>
        bool IsConnected { get; set; }

        /// <summary>Gets or sets a value indicating whether an operation on the controller runs.</summary>
        bool OperationInProgress { get; set; }

        /// <summary>Gets or sets a value indicating whether the simulator is launched.</summary>
        bool IsSimuLaunched { get; set; }

        /// <summary>Gets or sets a value indicating whether the connected controller runs.</summary>
        bool IsRunning { get; set; }

        /// <summary>Gets a value indicating whether the configuration of the current project may be edited.</summary>
        bool CanEditConfiguration { get; }

        /// <summary>
        /// Occurs when the state of the program changes.
        /// </summary>
        event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;

        /// <summary>
        /// Tells the subscribers the new state of the program.
        /// </summary>
        void RaiseProgramStatusChanged(ProgramStatusEventArgs args);
    }
}
