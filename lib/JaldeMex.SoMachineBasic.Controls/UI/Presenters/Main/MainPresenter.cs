using System.Diagnostics;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    /// <summary>
    /// Presenter of the main window.
    /// </summary>
    public class MainPresenter : MainController, IBasePresenter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainPresenter"/> class and makes it the
        /// presenter of the main window.
        /// </summary>
        /// <param name="helpFolder">The folder of the help pages.</param>
        public MainPresenter(string helpFolder)
        {
            this.HelpFolder = helpFolder;
            PresenterHelper.Presenter = this;
        }

        /// <summary>
        /// Gets the folder of the help pages.
        /// </summary>
        public string HelpFolder { get; private set; }

        /// <summary>
        /// Opens a help page, or the help's first page for an empty path.
        /// </summary>
        /// <param name="path">The path of the page in the help folder.</param>
        public void HelpExecute(string path)
        {
            var file = Path.Combine(this.HelpFolder, string.IsNullOrEmpty(path) ? "index.html" : path);
            if (File.Exists(file))
            {
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
        }
    }
}
