using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The header of a rung as the editor shows it: the name shown, and the changes made to it while
    /// a controller is connected (online changes, kept until the connection changes).
    /// </summary>
    public class RungViewModel : INotifyPropertyChanged
    {
        private readonly RungEntity _entity;
        private bool _hasPendingChanges;

        public RungViewModel(RungEntity entity)
        {
            this._entity = entity;
            entity.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Name" || e.PropertyName == "RungIndex")
                {
                    this.RaisePropertyChanged("DisplayedName");
                }
                else if (e.PropertyName == "IlCode" && SoMachineBasicContext.Instance.ApplicationContext.IsConnected)
                {
                    this.HasPendingChanges = true;
                    this.RaisePropertyChanged("HasInvalidChanges");
                }
            };
            SoMachineBasicContext.Instance.ApplicationContext.PropertyChanged += this.OnApplicationContextPropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the name of the rung, or its number when it has none.
        /// </summary>
        public string DisplayedName
        {
            get { return string.IsNullOrEmpty(this._entity.Name) ? "Rung " + this._entity.RungIndex : this._entity.Name; }
        }

        /// <summary>
        /// Gets whether the rung has been changed while a controller is connected.
        /// </summary>
        public bool HasPendingChanges
        {
            get
            {
                return this._hasPendingChanges;
            }

            private set
            {
                if (this._hasPendingChanges != value)
                {
                    this._hasPendingChanges = value;
                    this.RaisePropertyChanged("HasPendingChanges");
                    this.RaisePropertyChanged("HasInvalidChanges");
                }
            }
        }

        /// <summary>
        /// Gets whether the changes made while connected leave a line of the instruction list that can't be read.
        /// </summary>
        public bool HasInvalidChanges
        {
            get { return this.HasPendingChanges && (this._entity.IlCode ?? string.Empty).Split('\n').Any(l => IlLine.Parse(l).Error != null); }
        }

        /// <summary>
        /// Stops following the connection.
        /// </summary>
        public void Release()
        {
            SoMachineBasicContext.Instance.ApplicationContext.PropertyChanged -= this.OnApplicationContextPropertyChanged;
        }

        private void OnApplicationContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsConnected")
            {
                this.HasPendingChanges = false;
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
