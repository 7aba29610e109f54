using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCatalog
{
    /// <summary>
    /// The catalog beside the graphic configuration: its CPUs, cartridges and expansion modules.
    /// </summary>
    public class ModuleCatalogController : BaseController<ICommonView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCatalogController"/> class.
        /// </summary>
        public ModuleCatalogController()
        {
            var devices = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItems().OrderBy(d => d.Reference).ToList();
            this.Cpus = devices.Where(d => d.Category == DeviceCategory.Cpu).ToList();
            this.Cartridges = devices.Where(d => d.Category == DeviceCategory.Cartridge).ToList();
            this.Modules = devices.Where(d => d.Category == DeviceCategory.Module).ToList();
        }

        /// <summary>Gets the CPUs.</summary>
        public IList<Device> Cpus { get; private set; }

        /// <summary>Gets the cartridges.</summary>
        public IList<Device> Cartridges { get; private set; }

        /// <summary>Gets the expansion modules.</summary>
        public IList<Device> Modules { get; private set; }
    }
}
