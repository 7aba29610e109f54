using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// Host of the object configuration grid in the programming tab: the grid of the kind of object
    /// chosen among the program tree's tools (the preset column only for timers and counters, the value columns only for constants).
    /// </summary>
    public partial class MappingHostView : UserControl, ICommonView
    {
        private readonly MappingHostPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingHostView"/> class.
        /// </summary>
        public MappingHostView()
        {
            this.InitializeComponent();
            this._presenter = new MappingHostPresenter { AttachedView = this };
            this._presenter.PropertyChanged += this.OnPresenterPropertyChanged;
            this.ShowColumns();
            this.DataContext = this._presenter;
        }

        /// <summary>
        /// Shows the faults of the rows not applied.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        private void OnPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasPreset" || e.PropertyName == "HasValue")
            {
                this.ShowColumns();
            }
        }

        private void ShowColumns()
        {
            this.presetColumn.Visibility = this._presenter.HasPreset ? Visibility.Visible : Visibility.Collapsed;
            var valueVisibility = this._presenter.HasValue ? Visibility.Visible : Visibility.Collapsed;
            this.valueColumn.Visibility = valueVisibility;
            this.binaryColumn.Visibility = valueVisibility;
            this.hexadecimalColumn.Visibility = valueVisibility;
        }
    }
}
