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
    /// move, a line drawn): the rung's elements before and after the edit become one change of the
    /// rung (<see cref="RungController.EditLadder"/>), which also writes its instruction list again.
    /// </summary>
    public class RungControllerChanges
    {
        private readonly Func<Guid, RungController> _findRung;
        private readonly Func<RungController> _selectedRung;
        private List<LadderEntity> _before;

        public RungControllerChanges(Func<Guid, RungController> findRung, Func<RungController> selectedRung)
        {
            this._findRung = findRung;
            this._selectedRung = selectedRung;
        }

        /// <summary>Keeps the elements of the selected rung before elements are dropped in it.</summary>
        public void BeginAddingLadderElements()
        {
            this._before = Copy(this._selectedRung());
        }

        /// <summary>Keeps the elements of the selected rung before elements are moved in it.</summary>
        public void BeginMovingLadderElements()
        {
            this._before = Copy(this._selectedRung());
        }

        /// <summary>Records the drop of elements in a rung, from the elements kept when it began.</summary>
        public void EndAddingLadderElements(Guid rungId, IList<LadderElementViewModel> addedElements, IList<LadderElementViewModel> createdElements)
        {
            var rung = this._findRung(rungId);
            if (rung != null)
            {
                this.Record(rung, this._before ?? Copy(rung), Copy(rung));
            }

            this._before = null;
        }

        /// <summary>Records the move of elements in a rung.</summary>
        public void EndMovingLadderElements(Guid rungId, IList<LadderElementViewModel> movedElements, IList<LadderEntity> before, IList<LadderEntity> after)
        {
            var rung = this._findRung(rungId);
            if (rung != null && before != null && after != null)
            {
                this.Record(rung, before, after);
            }

            this._before = null;
        }

        /// <summary>Records a line drawn in a rung: the connections of its cells before and after.</summary>
        public void DrawLine(Guid rungId, Dictionary<LadderEntity, Connections> before, Dictionary<LadderEntity, Connections> after)
        {
            var rung = this._findRung(rungId);
            if (rung == null)
            {
                return;
            }

            foreach (var cell in before)
            {
                cell.Key.Connections = cell.Value;
            }

            rung.EditLadder(() =>
            {
                foreach (var cell in after)
                {
                    cell.Key.Connections = cell.Value;
                }
            });
        }

        /// <summary>
        /// Gives a rung the elements, instruction list and language it had: the ladder as one change
        /// for undo, then the instruction list and language of a rung kept in instruction list.
        /// </summary>
        public void Restore(RungController rung, IList<LadderEntity> ladder, string ilCode, LanguageType language)
        {
            rung.EditLadder(() => Replace(rung.Entity, ladder));
            if (language != LanguageType.Ladder)
            {
                rung.Entity.IlCode = ilCode;
                rung.Entity.Language = language;
            }
        }

        private void Record(RungController rung, IList<LadderEntity> before, IList<LadderEntity> after)
        {
            var kept = after.Select(e => new LadderEntity(e, e.Id)).ToList();
            Replace(rung.Entity, before);
            rung.EditLadder(() => Replace(rung.Entity, kept));
        }

        private static List<LadderEntity> Copy(RungController rung)
        {
            return rung == null ? null : rung.Entity.LadderEntities.Select(e => new LadderEntity(e, e.Id)).ToList();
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
