using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The rung online: the controller runs it as shown while it holds the project's application and
    /// the rung has not been changed online since (<see cref="ProgramWorkspaceController.OnlineChangedRungs"/>).
    /// </summary>
    public partial class RungController
    {
        private bool _watchesSynchronization;

        /// <summary>
        /// Gets a value indicating whether the controller runs this rung as shown; the rung tells
        /// "IsSynchronized" when the connection, the sync or its code changes, once it has been asked.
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
                    this.Entity.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "IlCode")
                        {
                            this.RaisePropertyChanged("IsSynchronized");
                        }
                    };
                }

                var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspaceController;
                return context.ConnectedAndSync && (workspace == null || !workspace.OnlineChangedRungs().Contains(this));
            }
        }
    }
}
