/*
 * Sets up the process-wide state the hardware tests depend on. Building one installs a new project
 * on the SoMachineBasicContext singleton and makes this instance the ServiceLocator provider. It
 * serves a single CatalogueService as ICatalogueService and a HardwareErrorManagementService built
 * on that same catalogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Hardware
{
    /// <summary>
    /// A new project with the shipped catalog and the hardware services in the service locator.
    /// </summary>
    internal class HardwareTestContext : ServiceLocatorImplBase
    {
        /// <summary>
        /// Keyed by the exact requested type; the key argument of a request is ignored, and an
        /// unregistered type makes the lookup throw.
        /// </summary>
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public HardwareTestContext()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var catalogue = new CatalogueService();
            this._services[typeof(ICatalogueService)] = catalogue;
            this._services[typeof(HardwareErrorManagementService)] = new HardwareErrorManagementService(catalogue);
            // The provider closes over this instance, so the most recently built context replaces
            // any earlier one for all code going through ServiceLocator.
            ServiceLocator.SetLocatorProvider(() => this);
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return this._services[serviceType];
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Yields at most one service, since the dictionary holds one entry per type, and
            // nothing for an unknown type.
            return this._services.Where(s => s.Key == serviceType).Select(s => s.Value);
        }
    }
}
