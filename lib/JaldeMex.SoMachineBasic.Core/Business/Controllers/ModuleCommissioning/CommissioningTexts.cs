using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// The texts the commissioning controllers show, looked up by resource key.
    /// </summary>
    public static class CommissioningTexts
    {
        /// <summary>
        /// Gets or sets the lookup of a text by its key (the resources of the views).
        /// </summary>
        public static Func<string, string> Lookup { get; set; }

        /// <summary>
        /// Gets the text of a key, the key itself when none is found.
        /// </summary>
        public static string Get(string key)
        {
            var text = Lookup != null ? Lookup(key) : null;
            return string.IsNullOrEmpty(text) ? key : text;
        }
    }
}
