/*
 * Maps each service type to one registered instance; registering the same type again replaces it.
 * Lookups ignore the key and fail for an unregistered type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The service locator of the program: one instance per service type.
    /// </summary>
    public class ServiceRegistry : ServiceLocatorImplBase
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public void Register<TService>(TService instance)
        {
            this._services[typeof(TService)] = instance;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return this._services[serviceType];
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Yields at most one instance, since dictionary keys are unique.
            return this._services.Where(s => s.Key == serviceType).Select(s => s.Value);
        }
    }
}
