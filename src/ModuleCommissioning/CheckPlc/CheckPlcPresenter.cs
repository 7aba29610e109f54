/*
 * Serves the PLC check screen by reusing the business CheckPlcController as is; its one addition
 * is a constructor that passes the connection controller to the base.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.CheckPlc
{
    public class CheckPlcPresenter : CheckPlcController
    {
        #region Constructors

        public CheckPlcPresenter(ConnectionController connectionController)
            : base(connectionController)
        {
        }

        #endregion
    }
}
