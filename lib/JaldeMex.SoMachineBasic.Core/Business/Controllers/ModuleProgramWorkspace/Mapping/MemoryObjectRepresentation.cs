using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// How the memory and constant words grids show their objects (words, double words or reals);
    /// the grids show the columns of the representation chosen.
    /// </summary>
    public class MemoryObjectRepresentation : INotifyPropertyChanged
    {
        private MemoryTypeEnum _memoryType = MemoryTypeEnum.Word;

        /// <summary>
        /// Occurs when the representation changes (MemoryType), and just before (MemoryTypePropertyChanging).
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the representation.
        /// </summary>
        public MemoryTypeEnum MemoryType
        {
            get { return this._memoryType; }
            set
            {
                if (this._memoryType != value)
                {
                    var handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        // The online grid behaviour scrolls its grid, whose rows it then reads again.
                        handler(this, new PropertyChangedEventArgs("MemoryTypePropertyChanging"));
                    }

                    this._memoryType = value;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("MemoryType"));
                    }
                }
            }
        }
    }
}
