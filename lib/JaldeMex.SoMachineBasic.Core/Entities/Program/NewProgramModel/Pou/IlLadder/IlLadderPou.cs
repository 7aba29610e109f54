using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    /// <summary>
    /// A POU written in instruction list or ladder: a list of rungs, each keeping its index.
    /// </summary>
    public class IlLadderPou : ProgramOrganizationUnits
    {
        public IlLadderPou()
        {
            this.RungEntities = new ObservableCollection<RungEntity>();
            this.RungEntities.CollectionChanged += this.OnRungEntitiesChanged;
        }

        /// <summary>
        /// Gets the rungs of the POU.
        /// </summary>
        public ObservableCollection<RungEntity> RungEntities { get; private set; }

        /// <summary>
        /// Copies the POU and its rungs with new ids.
        /// </summary>
        public override ProgramOrganizationUnits Clone()
        {
            var copy = (IlLadderPou)System.Activator.CreateInstance(this.GetType());
            this.CopyTo(copy);
            foreach (var rung in this.RungEntities)
            {
                copy.RungEntities.Add(rung.Clone());
            }

            return copy;
        }

        private void OnRungEntitiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            for (int i = 0; i < this.RungEntities.Count; i++)
            {
                this.RungEntities[i].RungIndex = i;
            }
        }
    }
}
