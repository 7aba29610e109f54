using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    /// <summary>
    /// The types of an assembly that can be loaded: an assembly some of whose types fail to load (a missing
    /// dependency) still gives the others.
    /// </summary>
    internal static class AssemblyExtensions
    {
        public static IEnumerable<Type> GetLoadedTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
