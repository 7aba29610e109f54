using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// The application state held by the context.
    /// </summary>
    public class ApplicationContextState : IApplicationContext
    {
        private bool _isConnected;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;

        public bool IsConnected
        {
            get { return this._isConnected; }
            set
            {
                if (this._isConnected != value)
                {
                    this._isConnected = value;
                    var handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("IsConnected"));
                    }
                }
            }
        }

        public void RaiseProgramStatusChanged(ProgramStatusEventArgs args)
        {
            var handler = this.ProgramStatusChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
