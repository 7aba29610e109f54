/*
 * Keeps one tree-item factory per TemplateType, found by reflection. The first read of Instance
 * constructs the manager, which scans every assembly loaded in the current AppDomain for
 * non-abstract types assignable to IDisplayPageTreeItemViewModelFactory. It instantiates each one
 * that has a public parameterless constructor and files it under its PageType. GetFactory then
 * answers lookups from that dictionary. Because the scan runs only once, assemblies loaded after
 * the first access add no factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class DisplayPageTreeItemFactoryManager
    {
        private static DisplayPageTreeItemFactoryManager _instance;

        private readonly Dictionary<TemplateType, IDisplayPageTreeItemViewModelFactory> _factories =
            new Dictionary<TemplateType, IDisplayPageTreeItemViewModelFactory>();

        private DisplayPageTreeItemFactoryManager()
        {
            GetAndCreateFactories();
        }

        public static DisplayPageTreeItemFactoryManager Instance
        {
            get
            {
                // The first read creates the manager and runs the scan; later reads return that
                // same instance.
                return _instance ?? (_instance = new DisplayPageTreeItemFactoryManager());
            }
        }

        public IDisplayPageTreeItemViewModelFactory GetFactory(TemplateType pageType)
        {
            if (!_factories.ContainsKey(pageType))
            {
                // Templates with no registered factory yield null, so callers must handle a null
                // result.
                return null;
            }

            return _factories[pageType];
        }

        private void GetAndCreateFactories()
        {
            var types = 
                new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                types.AddRange(
                    assembly.GetLoadedTypes().Where(
                        item => typeof(IDisplayPageTreeItemViewModelFactory).IsAssignableFrom(item) && !item.IsAbstract));
            }

            foreach (var type in types)
            {
                // Type.EmptyTypes finds only a public parameterless instance constructor, so types
                // without one are skipped without notice.
                var constructor = type.GetConstructor(Type.EmptyTypes);
                if (constructor != null)
                {
                    var factory = constructor.Invoke(null) as IDisplayPageTreeItemViewModelFactory;
                    // Dictionary.Add throws ArgumentException when two factories report the same
                    // PageType, and the exception then escapes the manager's constructor.
                    _factories.Add(factory.PageType, factory);
                }
            }
        }
    }
}
