using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder
{
    /// <summary>
    /// What the workspace views ask of an IL/ladder POU: copy, cut and paste of the editor (the rules
    /// of <see cref="PouController.Copy"/>), the project, and the number of columns of the ladder.
    /// </summary>
    public partial class IlLadderController
    {
        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Tells whether the selection (ladder elements, IL lines or rungs) can be copied.
        /// </summary>
        public bool CanCopyCutSelectedLadderItems()
        {
            return this.CanCopy();
        }

        public void CopySelectedLadderItems()
        {
            this.Copy();
        }

        /// <summary>
        /// Cuts the selection when the POU may be edited.
        /// </summary>
        public void CutSelectedLadderItems()
        {
            if (this.CanCut())
            {
                this.Cut();
            }
        }

        public bool CanPasteLadderItems()
        {
            return this.CanPaste();
        }

        public void PasteLadderItems()
        {
            this.Paste();
        }

        public bool IncreaseColumnCountCanExecute()
        {
            return this.CanEdit;
        }

        /// <summary>
        /// Adds a column to the ladder of every rung of the project: the outputs move to the new last column.
        /// </summary>
        public void IncreaseColumnCountExecute()
        {
            this.ChangeColumnCount(this.ColumnCount + 1);
        }

        /// <summary>
        /// Tells whether a column can be taken out: the POU may be edited and the ladder keeps a
        /// column for a contact and one for the coils.
        /// </summary>
        public bool ReduceColumnCountCanExecute()
        {
            return this.CanEdit && this.ColumnCount > 2;
        }

        /// <summary>
        /// Takes a column out of the ladder of every rung of the project (see
        /// <see cref="RungController.FitsColumnCount"/>); refused, reported, when a rung doesn't fit.
        /// </summary>
        public bool ReduceColumnCountExecute()
        {
            return this.ChangeColumnCount(this.ColumnCount - 1);
        }

        private bool ChangeColumnCount(int count)
        {
            var before = this.ColumnCount;
            var project = this.CurrentProject;
            var rungs = (project == null ? new List<RungEntity>() : RungLocation.AllRungs(project.SoftwareConfiguration).Select(l => l.Rung))
                .Concat(this.Pou.RungEntities).Distinct().ToList();
            var refused = rungs.FirstOrDefault(r => !RungController.FitsColumnCount(r.LadderEntities, count));
            if (refused != null)
            {
                var controller = this.GetRungController(refused.Id) ?? this.Rungs.FirstOrDefault();
                if (controller != null)
                {
                    controller.Report("The rungs don't fit in " + count + " columns.");
                }

                return false;
            }

            var states = rungs.ToDictionary(r => r, r => r.LadderEntities.Select(e => new LadderEntity(e, e.Id)).ToList());
            this.Do(
                () =>
                {
                    foreach (var rung in rungs)
                    {
                        RungController.FitColumnCount(rung.LadderEntities, count);
                    }

                    this.SetColumnCount(count);
                },
                () =>
                {
                    foreach (var state in states)
                    {
                        state.Key.LadderEntities.Clear();
                        foreach (var entity in state.Value)
                        {
                            state.Key.LadderEntities.Add(new LadderEntity(entity, entity.Id));
                        }
                    }

                    this.SetColumnCount(before);
                });
            return true;
        }

        private void SetColumnCount(int count)
        {
            SystemSettingsStore.Current.LadderEditor.ColumnCount = count;
            foreach (var rung in this.Rungs)
            {
                rung.OnColumnCountChanged();
            }

            this.RaisePropertyChanged("ColumnCount");
        }
    }
}
