using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet
{
    /// <summary>
    /// Copy, cut and paste of the workspace for a Grafcet POU: the POU itself is copied and cut
    /// (out of the master task), copied steps are pasted at the first cells where they fit.
    /// </summary>
    public partial class GrafcetController
    {
        protected override CopyType SelectionCopyType
        {
            get { return CopyType.Pou; }
        }

        public override bool CanCopy()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            return project != null && !project.IsPasswordLocked;
        }

        /// <summary>
        /// Puts a copy of the Grafcet POU in the clipboard.
        /// </summary>
        public override void Copy()
        {
            ClipboardHelper<object>.SetClipboardData(this.Pou.Clone());
        }

        public override bool CanCut()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            return this.CanCopy() && !this.ApplicationContext.IsConnected && project.SoftwareConfiguration.MastPous.Contains(this.Pou);
        }

        /// <summary>
        /// Copies the Grafcet POU and takes it out of the master task.
        /// </summary>
        public override void Cut()
        {
            this.Copy();
            var list = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous;
            var pou = this.Pou;
            var index = list.IndexOf(pou);
            if (this.UndoRedo != null)
            {
                this.UndoRedo.Do(() => list.Remove(pou), () => list.Insert(index, pou));
            }
            else
            {
                list.Remove(pou);
            }
        }

        public override bool CanPaste()
        {
            return this.FirstPasteCell() != null;
        }

        /// <summary>
        /// Pastes the copied steps at the first cells (row by row) where they all fit.
        /// </summary>
        public override void Paste()
        {
            var cell = this.FirstPasteCell();
            if (cell != null)
            {
                this.PasteElements(cell[0], cell[1]);
            }
        }

        private int[] FirstPasteCell()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            if (project == null || project.IsPasswordLocked || this.ApplicationContext.IsConnected || !(ClipboardHelper<object>.GetClipboardData() is List<GrafcetNodeStep>))
            {
                return null;
            }

            for (var row = 0; row < GridSize; row++)
            {
                for (var column = 0; column < GridSize; column++)
                {
                    if (this.CanPaste(row, column))
                    {
                        return new[] { row, column };
                    }
                }
            }

            return null;
        }
    }
}
