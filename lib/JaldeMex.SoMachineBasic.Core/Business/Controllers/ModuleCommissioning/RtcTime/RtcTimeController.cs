using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime
{
    /// <summary>
    /// Reads and sets the clock of the connected controller: to a date and time typed, or to the
    /// PC's time.
    /// </summary>
    public class RtcTimeController : BaseController<IRtcTimeView>
    {
        private bool _isManual;
        private DateTime? _manualDate = DateTime.Today;
        private DateTime? _manualTime = DateTime.Now;
        private DateTime? _plcTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="RtcTimeController"/> class.
        /// </summary>
        public RtcTimeController()
        {
            ConnectionPollingService.Instance.Polled += (s, e) => this.ReadPlcTime();
            ConnectionPollingService.Instance.PropertyChanged += (s, e) => this.ReadPlcTime();
        }

        /// <summary>Gets or sets a value indicating whether the time typed is set rather than the PC's.</summary>
        public bool IsManual
        {
            get { return this._isManual; }
            set { this._isManual = value; this.RaisePropertyChanged("IsManual"); }
        }

        /// <summary>Gets or sets the date typed.</summary>
        public DateTime? ManualDate
        {
            get { return this._manualDate; }
            set { this._manualDate = value; this.RaisePropertyChanged("ManualDate"); }
        }

        /// <summary>Gets or sets the time of day typed.</summary>
        public DateTime? ManualTime
        {
            get { return this._manualTime; }
            set { this._manualTime = value; this.RaisePropertyChanged("ManualTime"); }
        }

        /// <summary>Gets the time of the controller read last, null when none is connected.</summary>
        public DateTime? PlcTime
        {
            get { return this._plcTime; }
            private set { this._plcTime = value; this.RaisePropertyChanged("PlcTime"); }
        }

        /// <summary>Gets the PC's time.</summary>
        public DateTime CurrentPcTime
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Gets the time to set: the date and time typed, or the PC's time.
        /// </summary>
        public DateTime? TimeToSet
        {
            get
            {
                if (!this._isManual)
                {
                    return DateTime.Now;
                }

                return this._manualDate.HasValue && this._manualTime.HasValue
                    ? this._manualDate.Value.Date + this._manualTime.Value.TimeOfDay
                    : (DateTime?)null;
            }
        }

        /// <summary>Tells whether a controller is connected and a time is given.</summary>
        public bool ApplyCommandCanExecute()
        {
            return ConnectionPollingService.Instance.Device != null && this.TimeToSet.HasValue;
        }

        /// <summary>Sets the controller's clock and reads it back.</summary>
        public void ApplyCommandExecute()
        {
            ConnectionPollingService.Instance.Device.WriteClock(this.TimeToSet.Value);
            this.ReadPlcTime();
            if (this.AttachedView != null && !this._plcTime.HasValue)
            {
                this.AttachedView.Display(CommissioningTexts.Get("lblRtcPlcTimeNotUpdated"), CommissioningTexts.Get("HeaderRtcTimeManagement"), InformationLevel.Warning);
            }
        }

        /// <summary>Reads the controller's clock.</summary>
        public void ReadPlcTime()
        {
            var device = ConnectionPollingService.Instance.Device;
            this.PlcTime = device != null && SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc
                ? device.ReadClock()
                : (DateTime?)null;
            this.RaisePropertyChanged("CurrentPcTime");
        }
    }
}
