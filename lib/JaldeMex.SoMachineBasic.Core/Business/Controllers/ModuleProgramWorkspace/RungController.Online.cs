using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The rung online: the program can't be edited while connected, so the rung the controller runs
    /// is the one shown while the controller holds the project's application.
    /// </summary>
    public partial class RungController
    {
        private bool _watchesSynchronization;

        /// <summary>
        /// Gets a value indicating whether the controller runs this rung (connected and in sync); the
        /// rung tells "IsSynchronized" when that changes, once it has been asked.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                var context = SoMachineBasicContext.Instance.ApplicationContext;
                if (!this._watchesSynchronization)
                {
                    this._watchesSynchronization = true;
                    context.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "ConnectedAndSync")
                        {
                            this.RaisePropertyChanged("IsSynchronized");
                        }
                    };
                }

                return context.ConnectedAndSync;
            }
        }
    }
}
