using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// The state of the application: connection to the controller and program state.
    /// </summary>
    public interface IApplicationContext : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether the application is connected to a controller.
        /// </summary>
        bool IsConnected { get; set; }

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
