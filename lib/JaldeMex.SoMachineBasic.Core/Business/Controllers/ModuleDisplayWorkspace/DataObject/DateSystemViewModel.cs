using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// The system date and time of the display as the loaded application shows them: its date and time pages,
    /// kept until the application is unloaded (as the navigation keeps its destinations).
    /// </summary>
    public static class DateSystemViewModel
    {
        private static readonly List<DateTimePage> pages = new List<DateTimePage>();

        /// <summary>Gets the date and time pages of the loaded application.</summary>
        public static IReadOnlyList<DateTimePage> Pages
        {
            get { return pages; }
        }

        /// <summary>Keeps a date and time page of the loaded application.</summary>
        public static void Register(DateTimePage page)
        {
            if (!pages.Contains(page))
            {
                pages.Add(page);
            }
        }

        /// <summary>Forgets the pages of the application unloaded.</summary>
        public static void Flush()
        {
            pages.Clear();
        }
    }
}
