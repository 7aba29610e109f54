using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Rules of the descriptors (the addresses of the controller's objects) a symbol is given to.
    /// </summary>
    public static class DescriptorValidationHelper
    {
        private static readonly Regex ObjectAddress = new Regex(@"^%[A-Z]+\d+(\.(\d+|[A-Z]+\d*))?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Gets whether a descriptor can get a symbol: the address of an object or of its bit or
        /// word (%M0, %I0.1, %TM2, %TM2.Q); a bit extracted from a word (%MW0:X1) or anything else
        /// can't.
        /// </summary>
        public static bool CanDescriptorBeSymbolized(string descriptor)
        {
            return ObjectAddress.IsMatch((descriptor ?? string.Empty).Trim());
        }
    }
}
