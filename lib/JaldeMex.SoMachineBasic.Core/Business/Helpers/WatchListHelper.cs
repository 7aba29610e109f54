using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// The objects the monitoring reads from the controller at each poll: those the watch lists show
    /// and those a trace records at any time. One object per address, shared by the views.
    /// </summary>
    public class WatchListHelper
    {
        private static WatchListHelper instance;

        private readonly Dictionary<string, MonitoredObject> _objects = new Dictionary<string, MonitoredObject>();
        private readonly HashSet<string> _watchListExpressions = new HashSet<string>();
        private readonly List<string> _anytimeExpressions = new List<string>();
        private List<string> _storedExpressions = new List<string>();

        private WatchListHelper()
        {
            ConnectionPollingService.Instance.Polled += (s, e) => this.Refresh(ConnectionPollingService.Instance.Device);
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            context.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsSyncWithPlc")
                {
                    this.OnSyncWithPlcChanged(context.IsSyncWithPlc);
                }
            };
        }

        /// <summary>Gets the single helper.</summary>
        public static WatchListHelper Instance
        {
            get { return instance ?? (instance = new WatchListHelper()); }
        }

        /// <summary>
        /// Gets the object of an address (with its symbol and comment), null when the text is no address.
        /// </summary>
        public MonitoredObject GetObject(string expression)
        {
            var address = PlcAddress.Parse(expression);
            if (address == null)
            {
                return null;
            }

            MonitoredObject monitored;
            if (!this._objects.TryGetValue(address.ToString(), out monitored))
            {
                monitored = new MonitoredObject(address);
                this._objects.Add(address.ToString(), monitored);
            }

            var symbol = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Symbols.FirstOrDefault(s => s.Address == address.ToString());
            monitored.Symbol = symbol != null ? symbol.Symbol : string.Empty;
            monitored.Comment = symbol != null ? symbol.Comment : string.Empty;
            return monitored;
        }

        /// <summary>Keeps the watch list's objects while the project is not in sync with the controller.</summary>
        public void StoreWatchlistExpressions(IEnumerable<string> expressions)
        {
            this._storedExpressions = expressions.ToList();
        }

        /// <summary>Gets the watch list's objects read at each poll (or kept until in sync).</summary>
        public IEnumerable<string> GetMonitoredExpressionsInWatchList()
        {
            return this._watchListExpressions.Count > 0 ? this._watchListExpressions.ToList() : this._storedExpressions;
        }

        public void DynamicallyAddAnimationTableObjects(IEnumerable<string> expressions)
        {
            foreach (var expression in expressions)
            {
                this._watchListExpressions.Add(expression);
            }
        }

        public void DynamicallyRemoveAnimationTableObjects(IEnumerable<string> expressions)
        {
            foreach (var expression in expressions.ToList())
            {
                this._watchListExpressions.Remove(expression);
            }
        }

        // The watch list's objects kept while out of sync are read once the controller holds the project's
        // application, and kept again (no longer read) when it no longer does.
        private void OnSyncWithPlcChanged(bool isSyncWithPlc)
        {
            if (isSyncWithPlc)
            {
                this.DynamicallyAddAnimationTableObjects(this._storedExpressions);
                this._storedExpressions = new List<string>();
            }
            else if (this._watchListExpressions.Count > 0)
            {
                this._storedExpressions = this._watchListExpressions.ToList();
                this._watchListExpressions.Clear();
            }
        }

        /// <summary>Adds objects a trace reads at any time (once per trace).</summary>
        public void DynamicallyAddAnytimeObjects(IEnumerable<string> expressions)
        {
            this._anytimeExpressions.AddRange(expressions);
        }

        /// <summary>Removes the objects of a trace.</summary>
        public void DynamicallyRemoveAnytimeObjects(IEnumerable<string> expressions)
        {
            foreach (var expression in expressions)
            {
                this._anytimeExpressions.Remove(expression);
            }
        }

        /// <summary>
        /// Reads the value of every object monitored from the controller; nothing without a controller.
        /// </summary>
        public void Refresh(IPlcDevice device)
        {
            if (device == null)
            {
                return;
            }

            foreach (var expression in this._watchListExpressions.Concat(this._anytimeExpressions).Distinct().ToList())
            {
                var monitored = this.GetObject(expression);
                if (monitored != null)
                {
                    monitored.Value = Read(device, monitored.Address);
                }
            }
        }

        /// <summary>
        /// Writes a value to an object of the controller's memory and reads it back; false when the
        /// object is not in the controller's memory.
        /// </summary>
        public bool Write(IPlcDevice device, string expression, int value)
        {
            var monitored = this.GetObject(expression);
            if (device == null || monitored == null || Read(device, monitored.Address) == null)
            {
                return false;
            }

            if (monitored.Address.Kind == "M")
            {
                device.WriteBits(monitored.Address.Index, new[] { value != 0 });
            }
            else
            {
                device.WriteWords(monitored.Address.Index, new[] { (ushort)value });
            }

            monitored.Value = Read(device, monitored.Address);
            return true;
        }

        /// <summary>
        /// Reads an object of the controller's memory (%M, %MW), null for other objects or out of its memory.
        /// </summary>
        public static int? Read(IPlcDevice device, PlcAddress address)
        {
            if (address.Kind == "M" && address.Index < device.MemoryBitCount)
            {
                return device.ReadBits(address.Index, 1)[0] ? 1 : 0;
            }

            if (address.Kind == "MW" && address.Index < device.MemoryWordCount)
            {
                return device.ReadWords(address.Index, 1)[0];
            }

            return null;
        }
    }
}
