using System;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// Watches the connected controller: works out its state at each poll and tells when the
    /// connection is lost.
    /// </summary>
    public class ConnectionPollingService : EntityBase
    {
        private static readonly ConnectionPollingService instance = new ConnectionPollingService();

        private ConnectedDeviceViewModel _deviceToMonitor;
        private PlcStates _plcState = PlcStates.NotConnected;
        private bool _isDownloading;
        private Timer _timer;
        private SynchronizationContext _context;

        /// <summary>
        /// Gets the single polling service.
        /// </summary>
        public static ConnectionPollingService Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Occurs when the connected controller stopped answering.
        /// </summary>
        public event EventHandler ConnectionLost;

        /// <summary>
        /// Occurs after each poll of the connected controller.
        /// </summary>
        public event EventHandler Polled;

        /// <summary>
        /// Gets or sets the finder of controllers.
        /// </summary>
        public IPlcDeviceProvider DeviceProvider { get; set; }

        /// <summary>
        /// Gets or sets the time between two polls, in milliseconds.
        /// </summary>
        public int PollingPeriod { get; set; } = 1000;

        /// <summary>
        /// Gets the device watched, null when none is connected.
        /// </summary>
        public ConnectedDeviceViewModel DeviceToMonitor
        {
            get { return this._deviceToMonitor; }
            private set { this.SetValue(ref this._deviceToMonitor, value, "DeviceToMonitor"); }
        }

        /// <summary>
        /// Gets the controller watched, null when none is connected.
        /// </summary>
        public IPlcDevice Device
        {
            get { return this._deviceToMonitor != null ? this._deviceToMonitor.Device : null; }
        }

        /// <summary>
        /// Gets the state of the controller found at the last poll.
        /// </summary>
        public PlcStates PlcState
        {
            get { return this._plcState; }
            private set { this.SetValue(ref this._plcState, value, "PlcState"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a download runs: the state is then Download.
        /// </summary>
        public bool IsDownloading
        {
            get
            {
                return this._isDownloading;
            }

            set
            {
                this._isDownloading = value;
                this.Poll();
            }
        }

        /// <summary>
        /// Starts watching a device: polls it now, then on the polling period on the caller's
        /// synchronization context.
        /// </summary>
        public void Start(ConnectedDeviceViewModel device)
        {
            this.Stop();
            this.DeviceToMonitor = device;
            this.Poll();
            this._context = SynchronizationContext.Current;
            if (this._context != null)
            {
                this._timer = new Timer(_ => this._context.Post(__ => this.Poll(), null), null, this.PollingPeriod, this.PollingPeriod);
            }
        }

        /// <summary>
        /// Stops watching.
        /// </summary>
        public void Stop()
        {
            if (this._timer != null)
            {
                this._timer.Dispose();
                this._timer = null;
            }

            this.DeviceToMonitor = null;
            this._isDownloading = false;
            this.PlcState = PlcStates.NotConnected;
        }

        /// <summary>
        /// Reads the controller and works out its state; raises ConnectionLost when it no longer answers.
        /// </summary>
        public void Poll()
        {
            var device = this.Device;
            if (device == null)
            {
                this.PlcState = PlcStates.NotConnected;
                return;
            }

            if (!device.IsReachable)
            {
                this.Stop();
                var lost = this.ConnectionLost;
                if (lost != null)
                {
                    lost(this, EventArgs.Empty);
                }

                return;
            }

            this.PlcState = ComputeState(device, this._isDownloading);
            var polled = this.Polled;
            if (polled != null)
            {
                polled(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Works out the state of a controller that answers.
        /// </summary>
        public static PlcStates ComputeState(IPlcDevice device, bool isDownloading)
        {
            if (isDownloading)
            {
                return PlcStates.Download;
            }

            if (device.Application == null)
            {
                return PlcStates.Empty;
            }

            return device.IsRunning ? PlcStates.Run : PlcStates.Stop;
        }
    }
}
