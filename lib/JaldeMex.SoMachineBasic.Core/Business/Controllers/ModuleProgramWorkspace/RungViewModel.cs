using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The header of a rung as the editor shows it: the name shown.
    /// </summary>
    public class RungViewModel : INotifyPropertyChanged
    {
        private readonly RungEntity _entity;

        public RungViewModel(RungEntity entity)
        {
            this._entity = entity;
            entity.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Name" || e.PropertyName == "RungIndex")
                {
                    this.RaisePropertyChanged("DisplayedName");
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the name of the rung, or its number when it has none.
        /// </summary>
        public string DisplayedName
        {
            get { return string.IsNullOrEmpty(this._entity.Name) ? "Rung " + this._entity.RungIndex : this._entity.Name; }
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
