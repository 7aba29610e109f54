using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Records for undo the ladder edits the workspace makes in several steps (a drop of elements, a
    /// move, a line drawn): the rung's state before and after the edit (its elements and the
    /// instruction list written from them) become one change of the rung.
    /// </summary>
    public class RungControllerChanges
    {
        private readonly Func<Guid, RungController> _findRung;
        private readonly Func<RungController> _selectedRung;
        private RungController _changing;

        public RungControllerChanges(Func<Guid, RungController> findRung, Func<RungController> selectedRung)
        {
            this._findRung = findRung;
            this._selectedRung = selectedRung;
        }

        /// <summary>Keeps the state of the selected rung before elements are dropped in it: its edits until the end are one change.</summary>
        public void BeginAddingLadderElements()
        {
            this.Begin();
        }

        /// <summary>Keeps the state of the selected rung before elements are moved in it: its edits until the end are one change.</summary>
        public void BeginMovingLadderElements()
        {
            this.Begin();
        }

        /// <summary>Records the drop of elements in a rung, from the state kept when it began, as one change.</summary>
        public void EndAddingLadderElements(Guid rungId, IList<LadderElementViewModel> addedElements, IList<LadderElementViewModel> createdElements)
        {
            this.End();
        }

        /// <summary>Records the move of elements in a rung.</summary>
        public void EndMovingLadderElements(Guid rungId, IList<LadderElementViewModel> movedElements, IList<LadderEntity> before, IList<LadderEntity> after)
        {
            var rung = this._findRung(rungId);
            if (rung != null && before != null && after != null)
            {
                this.Record(rung, before, after);
            }

            this.End();
        }

        /// <summary>
        /// Records a line drawn in a rung: the connections of its cells before and after; a line the drop
        /// has already drawn was recorded with it.
        /// </summary>
        public void DrawLine(Guid rungId, Dictionary<LadderEntity, Connections> before, Dictionary<LadderEntity, Connections> after)
        {
            var rung = this._findRung(rungId);
            if (rung == null || after.All(cell => cell.Key.Connections == cell.Value))
            {
                return;
            }

            rung.EditLadder(() =>
            {
                foreach (var cell in after)
                {
                    cell.Key.Connections = cell.Value;
                }
            });
        }


        private void Record(RungController rung, IList<LadderEntity> before, IList<LadderEntity> after)
        {
            var kept = after.Select(e => new LadderEntity(e, e.Id)).ToList();
            Replace(rung.Entity, before);
            rung.EditLadder(() => Replace(rung.Entity, kept));
        }

        private void Begin()
        {
            this._changing = this._selectedRung();
            if (this._changing != null)
            {
                this._changing.BeginChange();
            }
        }

        private void End()
        {
            if (this._changing != null)
            {
                this._changing.EndChange();
            }

            this._changing = null;
        }

        private static void Replace(RungEntity rung, IEnumerable<LadderEntity> elements)
        {
            var copies = elements.Select(e => new LadderEntity(e, e.Id)).ToList();
            rung.LadderEntities.Clear();
            foreach (var element in copies)
            {
                rung.LadderEntities.Add(element);
            }
        }
    }
}
