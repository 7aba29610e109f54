/*
 * Declares the view model of a program tree node. Each node has a Level, a Parent, an observable
 * Children collection and a Guid Id, along with selection, expansion, renaming, visibility and
 * display text state. It raises property change notifications and inherits the release-event
 * contract.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    public interface ITreeNodeViewModel : IReleaseEvent, INotifyPropertyChanged
    {
        int Level { get; set; }
        ITreeNodeViewModel Parent { get; set; }
        ObservableCollection<ITreeNodeViewModel> Children { get; }
        /// <summary>
        /// HasChildren is read-only; UpdateHasChildren is the member declared alongside it for
        /// refreshing this value.
        /// </summary>
        bool HasChildren { get; }
        ProgramTreeItemType Type { get; }
        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
        bool IsSubselected { get; set; }
        bool IsEditable { get; set; }
        bool IsVisible { get; }
        string Name { get; set; }
        bool RenamingMode { get; set; }
        string TextAfter { get; set; }
        string TextBefore { get; set; }
        SolidColorBrush TextColor { get; }
        IList<ITreeNodeViewModel> GetAllChildren();
        void ClearAllChildren();
        void UpdateHasChildren();
        System.Guid Id { get; }
    }
}
