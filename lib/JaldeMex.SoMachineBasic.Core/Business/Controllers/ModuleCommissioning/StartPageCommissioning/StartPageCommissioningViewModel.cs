using System.IO;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning
{
    /// <summary>
    /// The application file chosen in the commissioning window of the start page.
    /// </summary>
    public class StartPageCommissioningViewModel : EntityBase
    {
        private string _filePath;

        /// <summary>Gets or sets the file chosen.</summary>
        public string FilePath
        {
            get
            {
                return this._filePath;
            }

            set
            {
                this.SetValue(ref this._filePath, value, "FilePath");
                this.RaisePropertyChanged("FileName");
            }
        }

        /// <summary>Gets the name of the file chosen.</summary>
        public string FileName
        {
            get { return string.IsNullOrEmpty(this._filePath) ? string.Empty : Path.GetFileName(this._filePath); }
        }

        /// <summary>Forgets the file chosen.</summary>
        public void Clear()
        {
            this.FilePath = null;
        }
    }
}
