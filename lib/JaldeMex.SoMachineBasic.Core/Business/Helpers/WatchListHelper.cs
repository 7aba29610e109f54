using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// The objects the monitoring reads from the controller at each poll: those the watch lists show
    /// and those a trace records at any time. One object per address, shared by the views.
    /// </summary>
    public class WatchListHelper
    {
        internal static readonly Regex BitExtraction = new Regex(@"^(%(MW|SW|KW|IW|QW)\d+(\.\d+)?):X(\d{1,2})$", RegexOptions.IgnoreCase);

        private static WatchListHelper instance;

        private readonly Dictionary<string, MonitoredObject> _objects = new Dictionary<string, MonitoredObject>();
        private readonly HashSet<string> _watchListExpressions = new HashSet<string>();
        private readonly List<string> _anytimeExpressions = new List<string>();
        private List<string> _storedExpressions = new List<string>();
        private readonly List<SymbolEntity> _followedSymbols = new List<SymbolEntity>();
        private ObservableCollection<SymbolEntity> _symbols;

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
            SoMachineBasicContext.Instance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.FollowSymbols();
                }
            };
            this.FollowSymbols();
        }

        /// <summary>Gets the single helper.</summary>
        public static WatchListHelper Instance
        {
            get { return instance ?? (instance = new WatchListHelper()); }
        }

        /// <summary>Gets the addresses of the objects the controller did not answer for at the last read.</summary>
        public HashSet<PlcAddress> InvalidAddress { get; } = new HashSet<PlcAddress>();

        /// <summary>
        /// Gets the object of a ladder element's operand: an address, a symbol of the project's store,
        /// or a bit of a word (%MW3:X2, the word); null when the operand names no object.
        /// </summary>
        public MonitoredObject GetObjectOfDescriptor(string descriptor)
        {
            var text = (descriptor ?? string.Empty).Trim();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            if (project == null)
            {
                return null;
            }

            var symbol = project.SoftwareConfiguration.Symbols.FirstOrDefault(s => string.Equals(s.Symbol, text, StringComparison.OrdinalIgnoreCase));
            text = symbol != null ? symbol.Address : text;
            var match = BitExtraction.Match(text);
            return this.GetObject(match.Success ? match.Groups[1].Value : text);
        }

        /// <summary>
        /// Tells whether the write toolbar can write an operand: a bit, or a bit 0 to 15 of a word (%MW3:X2).
        /// </summary>
        public static bool IsValueWritableInProgram(string descriptor)
        {
            var match = BitExtraction.Match((descriptor ?? string.Empty).Trim());
            if (match.Success)
            {
                return int.Parse(match.Groups[4].Value, CultureInfo.InvariantCulture) < 16;
            }

            var monitored = Instance.GetObjectOfDescriptor(descriptor);
            return monitored != null && monitored.Address.IsBit;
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
                monitored = MonitoredObject.Create(address);
                this._objects.Add(address.ToString(), monitored);
            }

            var symbol = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Symbols.FirstOrDefault(s => s.Address == address.ToString());
            monitored.Symbol = symbol != null ? symbol.Symbol : string.Empty;
            monitored.Comment = symbol != null ? symbol.Comment : string.Empty;
            return monitored;
        }

        /// <summary>
        /// Follows the current project's store of symbols: a symbol or comment given, changed or taken
        /// away there reaches the objects at once (a ladder element shows its object's symbol).
        /// </summary>
        private void FollowSymbols()
        {
            if (this._symbols != null)
            {
                this._symbols.CollectionChanged -= this.OnSymbolsChanged;
            }

            var project = SoMachineBasicContext.Instance.CurrentProject;
            this._symbols = project == null ? null : project.SoftwareConfiguration.Symbols;
            if (this._symbols != null)
            {
                this._symbols.CollectionChanged += this.OnSymbolsChanged;
            }

            this.OnSymbolsChanged(this, null);
        }

        private void OnSymbolsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this._followedSymbols.ForEach(entry => entry.PropertyChanged -= this.OnSymbolChanged);
            this._followedSymbols.Clear();
            this._followedSymbols.AddRange(this._symbols ?? Enumerable.Empty<SymbolEntity>());
            this._followedSymbols.ForEach(entry => entry.PropertyChanged += this.OnSymbolChanged);
            this.OnSymbolChanged(this, null);
        }

        private void OnSymbolChanged(object sender, PropertyChangedEventArgs e)
        {
            var entries = this._followedSymbols.GroupBy(entry => entry.Address ?? string.Empty).ToDictionary(g => g.Key, g => g.First());
            foreach (var monitored in this._objects.Values)
            {
                SymbolEntity entry;
                entries.TryGetValue(monitored.Address.ToString(), out entry);
                monitored.Symbol = entry != null ? entry.Symbol : string.Empty;
                monitored.Comment = entry != null ? entry.Comment : string.Empty;
            }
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
                    var value = Read(device, monitored.Address);
                    if (value.HasValue)
                    {
                        monitored.Value = value;
                        monitored.Force = ReadForce(device, monitored.Address);
                        this.InvalidAddress.Remove(monitored.Address);
                    }
                    else
                    {
                        this.InvalidAddress.Add(monitored.Address);
                    }

                    monitored.RaiseValueStatusChanged(value.HasValue);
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
            if (device == null || monitored == null || !monitored.Address.IsMemory || Read(device, monitored.Address) == null)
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
        /// Forces a memory bit or a digital input or output of the controller (or unforces it) and reads it
        /// back; false when the object is none of the controller's.
        /// </summary>
        public bool Force(IPlcDevice device, string expression, ForceIoEnum force)
        {
            var monitored = this.GetObject(expression);
            if (device == null || monitored == null || !monitored.CanForce || Read(device, monitored.Address) == null)
            {
                return false;
            }

            var value = force == ForceIoEnum.NotForced ? (bool?)null : force == ForceIoEnum.ForceOne;
            if (monitored.Address.IsIo)
            {
                device.ForceIo(monitored.Address.ToString(), value);
            }
            else
            {
                device.ForceBit(monitored.Address.Index, value);
            }

            monitored.Force = ReadForce(device, monitored.Address);
            monitored.Value = Read(device, monitored.Address);
            return true;
        }

        private static ForceIoEnum ReadForce(IPlcDevice device, PlcAddress address)
        {
            var forced = address.Kind == "M" ? device.ReadForcedBit(address.Index) : address.IsIo ? device.ReadForcedIo(address.ToString()) : null;
            return forced.HasValue ? (forced.Value ? ForceIoEnum.ForceOne : ForceIoEnum.ForceZero) : ForceIoEnum.NotForced;
        }

        /// <summary>
        /// Reads an object of the controller's memory (%M, %MW) or an input or output, null for other objects,
        /// out of its memory or a channel its configuration lacks.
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

            return address.IsIo ? device.ReadIo(address.ToString()) : null;
        }
    }
}
