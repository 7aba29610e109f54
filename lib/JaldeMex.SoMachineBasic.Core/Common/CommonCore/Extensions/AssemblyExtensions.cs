using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    /// <summary>
    /// The types of an assembly that can be loaded.
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Gets the types of the assembly; one some of whose types fail to load (a missing dependency) still gives the others.
        /// </summary>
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
