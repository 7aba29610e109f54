using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    /// <summary>
    /// Presenter of the main window.
    /// </summary>
    public class MainPresenter : MainController, IBasePresenter
    {
        private readonly CheckPlcController _checkPlc;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainPresenter"/> class and makes it the
        /// presenter of the main window.
        /// </summary>
        /// <param name="helpFolder">The folder of the help files.</param>
        public MainPresenter(string helpFolder)
        {
            this.HelpFolder = helpFolder;
            PresenterHelper.Presenter = this;
            this._checkPlc = new CheckPlcController(ConnectionPresenter.Instance);
            this._checkPlc.Checks.CollectionChanged += (s, e) => this.RaisePropertyChanged("CommissioningStatus");
        }

        /// <summary>
        /// Gets the folder of the help files.
        /// </summary>
        public string HelpFolder { get; private set; }

        /// <summary>
        /// Gets the worst level of the check of the controller against the project.
        /// </summary>
        public DeviceMessageLevel CommissioningStatus
        {
            get
            {
                var levels = this._checkPlc.Checks.Select(c => c.Level).ToList();
                return levels.Contains(DeviceMessageLevel.Error) ? DeviceMessageLevel.Error
                    : levels.Contains(DeviceMessageLevel.Warning) ? DeviceMessageLevel.Warning : DeviceMessageLevel.None;
            }
        }

        /// <summary>
        /// Opens a help reference (<c>file.chm::/topic.htm#anchor</c>) at its topic, when its file is in
        /// the help folder.
        /// </summary>
        /// <param name="path">The help reference; nothing opens for an empty one.</param>
        public void HelpExecute(string path)
        {
            var parts = (path ?? string.Empty).Split(new[] { "::" }, 2, StringSplitOptions.None);
            var file = Path.Combine(this.HelpFolder, parts[0]);
            if (parts[0].Length > 0 && File.Exists(file))
            {
                var target = parts.Length > 1 ? "mk:@MSITStore:" + file + "::" + parts[1] : file;
                Process.Start(new ProcessStartInfo("hh.exe", "\"" + target + "\"") { UseShellExecute = true });
            }
        }
    }
}
