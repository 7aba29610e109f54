using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A Grafcet POU of the master task: its elements (steps, transitions, forks and junctions) and
    /// their links.
    /// </summary>
    public class GrafcetPou : ProgramOrganizationUnits
    {
        public GrafcetPou()
        {
            this.Elements = new ObservableCollection<IGrafcetElement>();
            this.DictOldIdNewId = new Dictionary<Guid, Guid>();
        }

        /// <summary>
        /// Gets the steps, transitions, forks and junctions.
        /// </summary>
        public ObservableCollection<IGrafcetElement> Elements { get; private set; }

        /// <summary>
        /// Gets, for a copy, the id of each element of the original and the id of its copy.
        /// </summary>
        public Dictionary<Guid, Guid> DictOldIdNewId { get; private set; }

        /// <summary>
        /// Gets the step or the transition whose POU has an id, null for none.
        /// </summary>
        public IGrafcetElement GetParentGrafcetElementByPouId(Guid pouId)
        {
            return this.Elements.OfType<GrafcetCellElement>().FirstOrDefault(e => e.ElementPou.Id == pouId);
        }

        /// <summary>
        /// Copies the POU and its elements, linked as the originals, with new ids.
        /// </summary>
        public override ProgramOrganizationUnits Clone()
        {
            var copy = new GrafcetPou();
            this.CopyTo(copy);
            var copies = this.Elements.Cast<GrafcetElement>().ToDictionary(e => (IGrafcetElement)e, e => e.CopyValues());
            Func<IGrafcetElement, IGrafcetElement> copyOf = e => e == null ? null : copies[e];
            foreach (GrafcetElement element in this.Elements)
            {
                var elementCopy = copies[element];
                elementCopy.CopyLinks(element, copyOf);
                copy.DictOldIdNewId[element.Id] = elementCopy.Id;
                copy.Elements.Add(elementCopy);
            }

            return copy;
        }
    }
}
