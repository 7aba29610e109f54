/*
 * Declares two private helpers nested in the presenter: an enum that names the two page
 * operations, removal and renaming, and a matcher that tests pages against one stored page GUID.
 */
using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter :
        DisplayControllerBase<IDisplayEditorView>,
        IDisplayValidator,
        IDataErrorInfo
    {
        private enum DisplayInternalOperation
        {
            PageRemoved,
            PageRenamed
        }

        private sealed class PageGuidMatcher
        {
            /// <summary>
            /// No constructor argument sets this, so it has to be assigned before Matches is used.
            /// </summary>
            public System.Guid pageGuid;

            public PageGuidMatcher()
            {
            }

            /// <summary>
            /// True when the page's PageGuid equals the stored pageGuid.
            /// </summary>
            public bool Matches(DisplayPage item)
            {
                return item.PageGuid == pageGuid;
            }
        }
    }
}
