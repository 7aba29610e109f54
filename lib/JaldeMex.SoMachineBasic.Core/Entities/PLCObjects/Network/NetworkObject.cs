using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// A network object that takes a value on fallback (%QN, %QWN, %QWE, %IWM). An object of the
    /// project keeps its fallback value in the project's store of fallback values, by address (none
    /// there is 0); an object out of the project (a grid's copy) keeps its own.
    /// </summary>
    public class NetworkObject : BasePlcObject
    {
        private int _fallbackValue;
        private IDictionary<string, int> _fallbackStore;

        /// <summary>
        /// Gets or sets the value on fallback.
        /// </summary>
        public int FallbackValue
        {
            get
            {
                int value;
                return this._fallbackStore == null ? this._fallbackValue : (this._fallbackStore.TryGetValue(this.Address, out value) ? value : 0);
            }

            set
            {
                if (this._fallbackStore == null)
                {
                    this.SetValue(ref this._fallbackValue, value, "FallbackValue");
                    return;
                }

                if (value == 0)
                {
                    this._fallbackStore.Remove(this.Address);
                }
                else
                {
                    this._fallbackStore[this.Address] = value;
                }

                this.RaisePropertyChanged("FallbackValue");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object is a bit (%QN), whose fallback is 0 or 1, rather than a word.
        /// </summary>
        public bool IsBit
        {
            get { return this.Address != null && this.Address.StartsWith("%QN", System.StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Makes the object keep its fallback value in the store.
        /// </summary>
        internal void AttachFallbackStore(IDictionary<string, int> store)
        {
            this._fallbackStore = store;
        }
    }
}
