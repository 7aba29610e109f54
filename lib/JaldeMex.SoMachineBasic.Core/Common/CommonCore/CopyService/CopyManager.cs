/*
 * Sends copy, cut and paste to the first registered copy service whose IsActive is true; with none
 * active, each Can method returns false and each command does nothing. Services stay in one static
 * list in the order they were added, so when two report active the earlier one wins. Each command
 * first calls its Can method, which looks up the active service again.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// Sends copy, cut and paste to the active copy service.
    /// </summary>
    public static class CopyManager
    {
        private static readonly List<ICopyService> Services = new List<ICopyService>();

        public static void AddCopyService(ICopyService service)
        {
            if (!Services.Contains(service))
            {
                Services.Add(service);
            }
        }

        /// <summary>
        /// Read anew on each call, so a service that changes IsActive counts from the next call.
        /// </summary>
        private static ICopyService Active
        {
            get { return Services.FirstOrDefault(s => s.IsActive); }
        }

        public static bool CanCopy()
        {
            return Active != null && Active.CanCopy();
        }

        public static void Copy()
        {
            if (CanCopy())
            {
                Active.Copy();
            }
        }

        public static bool CanCut()
        {
            return Active != null && Active.CanCut();
        }

        public static void Cut()
        {
            if (CanCut())
            {
                Active.Cut();
            }
        }

        public static bool CanPaste()
        {
            return Active != null && Active.CanPaste();
        }

        public static void Paste()
        {
            if (CanPaste())
            {
                Active.Paste();
            }
        }
    }
}
