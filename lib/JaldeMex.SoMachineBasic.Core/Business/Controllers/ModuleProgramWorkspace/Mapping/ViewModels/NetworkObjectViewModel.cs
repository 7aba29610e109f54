using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of a network object grid whose objects take a value on fallback: a bit's is 0 or 1, a
    /// word's lies from -32768 to 32767.
    /// </summary>
    public class NetworkObjectViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a network object of the project.
        /// </summary>
        public NetworkObjectViewModel(NetworkObject source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets or sets the value on fallback.
        /// </summary>
        public int FallbackValue
        {
            get { return ((NetworkObject)this.BaseObject).FallbackValue; }
            set { ((NetworkObject)this.BaseObject).FallbackValue = value; }
        }

        /// <summary>
        /// Gets the fault of the fallback value, or null.
        /// </summary>
        public override string Error
        {
            get
            {
                int min = ((NetworkObject)this.BaseObject).IsBit ? 0 : short.MinValue;
                int max = ((NetworkObject)this.BaseObject).IsBit ? 1 : short.MaxValue;
                if (this.FallbackValue < min || this.FallbackValue > max)
                {
                    return string.Format(CultureInfo.InvariantCulture, "Fallback value: {0} - {1}", min, max);
                }

                return null;
            }
        }
    }
}
