using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// Copy, cut and paste in the editor of a POU, and the kinds of data they take and give.
    /// </summary>
    public abstract partial class PouController
    {
        /// <summary>
        /// Gets what a copy of the current selection takes.
        /// </summary>
        public CopyType GetHighestCopyType
        {
            get { return this.CanCopy() ? this.SelectionCopyType : CopyType.None; }
        }

        /// <summary>
        /// Gets what a cut of the current selection takes.
        /// </summary>
        public CopyType GetHighestCutType
        {
            get { return this.CanCut() ? this.SelectionCopyType : CopyType.None; }
        }

        /// <summary>
        /// Gets what a paste gives: the kind of the clipboard's data when it can be pasted here.
        /// </summary>
        public CopyType GetHighestPasteType
        {
            get
            {
                if (!this.CanPaste())
                {
                    return CopyType.None;
                }

                var type = ClipboardHelper<object>.GetClipboardType();
                var itemType = type != null && type.IsGenericType ? type.GetGenericArguments()[0] : type;
                if (itemType != null && typeof(ProgramOrganizationUnits).IsAssignableFrom(itemType))
                {
                    return type.IsGenericType ? CopyType.Pous : CopyType.Pou;
                }

                return type == typeof(List<RungEntity>) ? CopyType.Rungs : CopyType.Rung;
            }
        }

        /// <summary>
        /// Gets what a copy of the current selection takes, when it can be copied.
        /// </summary>
        protected abstract CopyType SelectionCopyType { get; }

        public abstract bool CanCopy();

        public abstract void Copy();

        public abstract bool CanCut();

        public abstract void Cut();

        public abstract bool CanPaste();

        public abstract void Paste();
    }
}
