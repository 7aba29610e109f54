using DevExpress.XtraReports.UI;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The page setup of the project's report: paper, unit shown and margins. Margins are kept in
    /// hundredths of an inch whatever the unit shown.
    /// </summary>
    public class PageSetup : EntityBase
    {
        /// <summary>The paper kind number of A4 (as System.Drawing.Printing.PaperKind).</summary>
        public const int A4 = 9;

        private int _paperKind = A4;
        private ReportUnit _reportUnit = ReportUnit.HundredthsOfAnInch;
        private double _top = 50;
        private double _bottom = 50;
        private double _left = 50;
        private double _right = 50;

        /// <summary>
        /// Gets or sets the paper kind, numbered as System.Drawing.Printing.PaperKind (A4, A3, Letter, Legal).
        /// </summary>
        public int PaperKind
        {
            get { return this._paperKind; }
            set { this.SetValue(ref this._paperKind, value, "PaperKind"); }
        }

        /// <summary>
        /// Gets or sets the unit in which the margins are shown.
        /// </summary>
        public ReportUnit ReportUnit
        {
            get { return this._reportUnit; }
            set { this.SetValue(ref this._reportUnit, value, "ReportUnit"); }
        }

        /// <summary>Gets or sets the top margin, in hundredths of an inch.</summary>
        public double Top
        {
            get { return this._top; }
            set { this.SetValue(ref this._top, value, "Top"); }
        }

        /// <summary>Gets or sets the bottom margin, in hundredths of an inch.</summary>
        public double Bottom
        {
            get { return this._bottom; }
            set { this.SetValue(ref this._bottom, value, "Bottom"); }
        }

        /// <summary>Gets or sets the left margin, in hundredths of an inch.</summary>
        public double Left
        {
            get { return this._left; }
            set { this.SetValue(ref this._left, value, "Left"); }
        }

        /// <summary>Gets or sets the right margin, in hundredths of an inch.</summary>
        public double Right
        {
            get { return this._right; }
            set { this.SetValue(ref this._right, value, "Right"); }
        }

        /// <summary>
        /// Gets the paper width, in hundredths of an inch (A4 for an unknown kind).
        /// </summary>
        public int PaperWidth
        {
            get
            {
                switch (this.PaperKind)
                {
                    case 8: return 1169;   // A3
                    case 1:                // Letter
                    case 5: return 850;    // Legal
                    default: return 827;   // A4
                }
            }
        }

        /// <summary>
        /// Gets the paper height, in hundredths of an inch (A4 for an unknown kind).
        /// </summary>
        public int PaperHeight
        {
            get
            {
                switch (this.PaperKind)
                {
                    case 8: return 1654;   // A3
                    case 1: return 1100;   // Letter
                    case 5: return 1400;   // Legal
                    default: return 1169;  // A4
                }
            }
        }
    }
}
