using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The report tab: the report setup, and the previews of the report and of its bill of materials, each in
    /// its own window; one preview at a time, as the preview view allows (its preview presenter builds the
    /// report, pages through it, prints and exports it). Closing the window disposes the preview.
    /// </summary>
    public class ReportTabHost : DockPanel
    {
        private Window _previewWindow;

        private static string BillOfMaterialsTitle
        {
            get { return ReportManager.GetTitle(ReportManager.SearchSubReport(ReportManagerConfiguration.BillOfMaterialsId)); }
        }

        public ReportTabHost()
        {
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(this.MakeButton(LocalizationResources.taskReport, false));
            buttons.Children.Add(this.MakeButton(BillOfMaterialsTitle, true));
            SetDock(buttons, Dock.Top);
            this.Children.Add(buttons);
            this.Children.Add(new ReportConfigurationView());
        }

        /// <summary>
        /// Opens the preview of the current project's report (or of its bill of materials), unless one is open:
        /// that one comes to the front.
        /// </summary>
        public void OpenPreview(bool bomOnly)
        {
            lock (ReportPreviewView.Lock)
            {
                if (ReportPreviewView.AlreadyCreated)
                {
                    if (this._previewWindow != null)
                    {
                        this._previewWindow.Activate();
                    }

                    return;
                }

                var preview = new ReportPreviewView(bomOnly);
                this._previewWindow = new Window
                {
                    Title = bomOnly ? BillOfMaterialsTitle : LocalizationResources.taskReport,
                    Content = preview,
                    Owner = Window.GetWindow(this),
                    Width = 1000,
                    Height = 760
                };
                this._previewWindow.Closed += (s, e) =>
                {
                    preview.Dispose();
                    this._previewWindow = null;
                };
                this._previewWindow.Show();
            }
        }

        private Button MakeButton(string text, bool bomOnly)
        {
            var button = new Button { Content = text, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += (s, e) => this.OpenPreview(bomOnly);
            return button;
        }
    }
}
