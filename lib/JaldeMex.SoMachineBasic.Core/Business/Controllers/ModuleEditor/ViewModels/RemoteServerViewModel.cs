using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A row editing a remote Modbus TCP server.
    /// </summary>
    public class RemoteServerViewModel : RemoteServerEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteServerViewModel"/> class.
        /// </summary>
        /// <param name="server">The server of the project, null for a new one.</param>
        public RemoteServerViewModel(RemoteServerEntity server)
        {
            if (server != null)
            {
                this.CopyValuesFrom(server);
            }
        }
    }
}
