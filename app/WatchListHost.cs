using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The watch list the program tree selects (the workspace's selected watch list): an address typed is
    /// added, the selected objects are removed, and the grid shows their values read from the connected
    /// controller (while it holds the project's application) and writes the values typed.
    /// </summary>
    public class WatchListHost : DockPanel
    {
        private readonly IProgramWorkspaceController _workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

        public WatchListHost()
        {
            this.DataContext = this._workspace;
            var address = new TextBox { Width = 160, Margin = new Thickness(2) };
            address.SetBinding(TextBox.TextProperty, new Binding("WatchListController.NewWatchedAddress") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var bar = new StackPanel { Orientation = Orientation.Horizontal };
            bar.Children.Add(address);
            bar.Children.Add(MakeButton(LocalizationResources.Add, this.AddObject));
            bar.Children.Add(MakeButton(LocalizationResources.Delete, this.RemoveObjects));
            SetDock(bar, Dock.Top);
            this.Children.Add(bar);
            this.Children.Add(new WatchListDataGrid());
        }

        private void AddObject()
        {
            var watchList = this._workspace.WatchListController;
            if (watchList.AddNewObjectToWatchListCommandCanExecute(watchList.NewWatchedAddress))
            {
                watchList.AddNewObjectToWatchListCommandExecute(watchList.NewWatchedAddress, null);
            }
        }

        private void RemoveObjects()
        {
            var watchList = this._workspace.WatchListController;
            if (watchList.SelectedWatchList != null && watchList.SelectedWatchedObjects.Count > 0)
            {
                watchList.RemoveObjectsFromWatchList(watchList.SelectedWatchedObjects.ToList());
            }
        }

        private static Button MakeButton(string text, System.Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += (s, e) => action();
            return button;
        }
    }
}
