using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The project's choice for one sub report: printed or not, and its option.
    /// </summary>
    public class SubReportConfiguration : EntityBase
    {
        private bool _isActivated;
        private bool _printOnlyUsedData;

        /// <summary>Gets or sets the id of the sub report.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets a value indicating whether the sub report is printed.</summary>
        public bool IsActivated
        {
            get { return this._isActivated; }
            set { this.SetValue(ref this._isActivated, value, "IsActivated"); }
        }

        /// <summary>
        /// Gets or sets the sub report's option: only the used data, or its boolean parameter.
        /// </summary>
        public bool PrintOnlyUsedData
        {
            get { return this._printOnlyUsedData; }
            set { this.SetValue(ref this._printOnlyUsedData, value, "PrintOnlyUsedData"); }
        }
    }
}
