/*
 * Keeps one lazily created registry of function block view factories, filled by reflection the
 * first time Instance is read. The private constructor scans every assembly loaded in the current
 * AppDomain at that moment. It creates each concrete IFunctionBlockViewFactory that has a public
 * parameterless constructor and stores it in a Hashtable keyed by its Type. Lookups then list all
 * factories, fetch one by Type, or find the single factory reporting a given FunctionBlockType.
 * Assemblies loaded after the first access are never scanned, since the table is built only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Default FunctionBlockManager that helps you manage the FunctionBlockViewFactories. 
    /// This class implements the IFunctionBlockFactoryManager interface. 
    /// </summary>
    /// <remarks>
    /// All factories that inherit from IFunctionBlockViewFactory within the application will automatically be added to the FunctionBlockManager when the Instance property is first accessed.
    /// </remarks>
    public class FunctionBlockViewManager : IFunctionBlockViewFactoryManager
    {

        #region Singleton implementation

        private static FunctionBlockViewManager instance;
        private FunctionBlockViewManager()
        {
            GetAndCreateFactories();
        }

        #region Get/Create Factories

        private void GetAndCreateFactories()
        {
            var viewFactories = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // The IsAbstract test drops abstract classes and interfaces, including
                // IFunctionBlockViewFactory itself, which IsAssignableFrom would otherwise accept.
                viewFactories.AddRange(assembly.GetLoadedTypes().Where(item => typeof(IFunctionBlockViewFactory).IsAssignableFrom(item) && !item.IsAbstract));
            }

            foreach (var viewFactory in viewFactories)
            {
                var typeConstructor = viewFactory.GetConstructor(Type.EmptyTypes);

                // GetConstructor(Type.EmptyTypes) finds only a public parameterless constructor,
                // so factories needing arguments are skipped silently rather than failing the
                // scan.
                if (typeConstructor == null) continue;

                var newObject = typeConstructor.Invoke(null) as IFunctionBlockViewFactory;
                factories.Add(viewFactory, newObject);
            }
        }

        #endregion

        /// <summary>
        /// Returns the FunctionBlockFactoryManager.
        /// This property is a singleton so every access will return the same instance.
        /// </summary>
        public static IFunctionBlockViewFactoryManager Instance
        {
            get
            {
                // The reflection scan runs only on this first read; every later read returns the
                // same object.
                if (instance == null)
                {
                    instance = new FunctionBlockViewManager();
                }
                return instance;
            }
        }

        #endregion

        #region IFunctionBlockFactoryManager implementation

        Hashtable factories = new Hashtable();

        /// <summary>
        /// Property that returns all available function block factories
        /// </summary>
        /// <value>IFunctionBlockViewFactory[]</value>
        public IFunctionBlockViewFactory[] Factories
        {
            get { return factories.Values.Cast<IFunctionBlockViewFactory>().ToArray(); }
        }

        /// <summary>
        /// Returns the IFunctionBlockViewFactory instance for supplied type
        /// </summary>
        /// <param name="factoryType">Type of the factory to retrieve</param>
        /// <returns>IFunctionBlockViewFactory instance</returns>
        public IFunctionBlockViewFactory GetFactory(Type factoryType)
        {
            // The Hashtable indexer yields null for a type that was never registered, so an
            // unknown factory type returns null rather than throwing.
            return factories[factoryType] as IFunctionBlockViewFactory;
        }

        /// <summary>
        /// Returns the IFunctionBlockViewFactory instance for supplied function block type
        /// </summary>
        /// <param name="functionBlockType">The type of function block to retrieve the factory for</param>
        /// <returns>IFunctionBlockViewFactory instance</returns>
        public IFunctionBlockViewFactory GetFactory(ProgramElementTypes functionBlockType)
        {
            // SingleOrDefault returns null when no factory reports the type and throws
            // InvalidOperationException when two or more do, so each block type can be claimed by
            // at most one factory.
            return factories.Values.Cast<IFunctionBlockViewFactory>().SingleOrDefault(item => item.FunctionBlockType == functionBlockType);
        }

        #endregion
    }
}
