#pragma warning disable 1591

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences {
    
    
    /// <summary>
    /// CrossReferencesView
    /// </summary>
    public class CrossReferencesView : System.Windows.Controls.UserControl, JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences.ICrossReferencesView, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        #line 38 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"

        private readonly CrossReferencesPresenter _presenter;

        #line default
        #line hidden
        
        #line 45 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.CrossReferencesView crossReferencesView;
        
        #line default
        #line hidden
        
        #line 63 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label lblFind;
        
        #line default
        #line hidden
        
        #line 65 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox tbxFind;
        
        #line default
        #line hidden
        
        #line 66 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button btnFind;
        
        #line default
        #line hidden
        
        #line 68 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label lblReplace;
        
        #line default
        #line hidden
        
        #line 70 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox tbxReplace;
        
        #line default
        #line hidden
        
        #line 71 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Button btnReplace;
        
        #line default
        #line hidden
        
        #line 79 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label lblSearchIn;
        
        #line default
        #line hidden
        
        #line 83 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox chxProgram;
        
        #line default
        #line hidden
        
        #line 89 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox chxComments;
        
        #line default
        #line hidden
        
        #line 96 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label lblReplaceOptions;
        
        #line default
        #line hidden
        
        #line 98 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton radioAll;
        
        #line default
        #line hidden
        
        #line 102 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton radioSelected;
        
        #line default
        #line hidden
        
        #line 109 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label Results;
        
        #line default
        #line hidden
        
        #line 112 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox chxShowSymbols;
        
        #line default
        #line hidden
        
        #line 114 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal JaldeMex.CustomerSoftware.Pace.CSGridControl.GridControl resultGrid;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// Presenter Property
        /// </summary>
        public CrossReferencesPresenter Presenter {
            get {
                return _presenter;
            }
        }
        
        public CrossReferencesView() {
            this.InitializeComponent();
            _presenter = new CrossReferencesPresenter{AttachedView = this};
            this.DataContext = _presenter;
        }
        
        /// <summary>
        /// Navigate to the assistant link
        /// </summary>
        private void NavigateToAssistant(object sender, System.Windows.RoutedEventArgs e) {
            var resultRow = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualAncestor<Xceed.Wpf.DataGrid.DataRow>((System.Windows.Controls.Button)e.Source);
            var selectedSearchResult = resultRow.DataContext as JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences.SearchResultViewModel;
            var programWorkspaceView = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualAncestor<JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ModuleProgramWorkspaceView>(
                this);
            if (programWorkspaceView != null) {
                var programTreeItemType = selectedSearchResult.TreeItemType;
                var viewModelToDisplayAddress = selectedSearchResult.BaseObjectAddress;
                var args = new JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program.ProgramTreeSelectionChangeEventArgs() {
                    ProgramTreeItemType = programTreeItemType,
                    SelectedViewModelObject = viewModelToDisplayAddress,
                    OpenAssistant = true
                };

                programWorkspaceView.Presenter.SelectedProgramTreeItemType = programTreeItemType;
                programWorkspaceView.Presenter.UpdateViewModelAccordingToSelectedType(viewModelToDisplayAddress);

                JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common.PresenterHelper.Publish<JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program.ProgramWorkspaceViewChangedEvent,
                    JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program.ProgramTreeSelectionChangeEventArgs>(args);

                JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common.PresenterHelper.Publish<
                    JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program.ProgramDataOpenAssistantEvent,
                    JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program.ProgramDataOpenAssistantEventArgs>(
                    new JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program.ProgramDataOpenAssistantEventArgs(
                        programWorkspaceView.Presenter.SelectedDataObjectVm));
            }
        }
        
        /// <summary>
        /// Display callback
        /// </summary>
        public void ShowCrossReferences(string elementToSearch) {
            _presenter.SearchReferences(elementToSearch);
        }
        
        /// <summary>
        /// Display callback
        /// </summary>
        public void NotifyIncorrectSymbol(string symbol) {
            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog(
                JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgRemarkTitle,
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgIncorrectSymbol,
                    symbol),
                JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon.warning,
                JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons.ok);
            this.Focus();
        }
        
        /// <summary>
        /// Get the localizable Name of a property
        /// </summary>
        public string GetPropertyLocalizableName(
            JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ProgramTreeItemType treeItemType,
            string propertyName) {
            return JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters.PropertiesToLocalizableResources.ConvertPropertyNameToLocalizableRessources(
                treeItemType, propertyName);
        }
        
        /// <summary>
        /// Occurs when the user clicks on a row
        /// </summary>
        private void OnHeaderPreviewMouseDown(object sender, System.Windows.RoutedEventArgs e) {
            if (this.resultGrid.Items.Count > 0 &&
                this.resultGrid.SelectedIndex == -1) {
                this.resultGrid.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Occurs when the Cross-references view lost the focus
        /// </summary>
        private void OnCrossReferencesViewLostFocus(object sender, System.Windows.RoutedEventArgs e) {
            if (!this.crossReferencesView.IsMouseOver) {
                this.resultGrid.SelectedItem = null;
            }
        }
        
        /// <summary>
        /// When the selection of the grid changes, updates the collection of selected items
        /// </summary>
        private void OnGridSelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e) {
            foreach (var selectionInfo in e.SelectionInfos) {
                foreach (var addedItem in selectionInfo.AddedItems) {
                    _presenter.SelectedSearchResults.Add(addedItem as JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences.SearchResultViewModel);
                }

                foreach (var removedItem in selectionInfo.RemovedItems) {
                    _presenter.SelectedSearchResults.Remove(removedItem as JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences.SearchResultViewModel);
                }
            }
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/moduleprogramworkspace/cros" +
                    "sreferences/crossreferencesview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.crossReferencesView = ((JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.CrossReferencesView)(target));
            
            #line 47 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
            this.crossReferencesView.LostFocus += new System.Windows.RoutedEventHandler(this.OnCrossReferencesViewLostFocus);
            
            #line default
            #line hidden
            return;
            case 3:
            this.lblFind = ((System.Windows.Controls.Label)(target));
            return;
            case 4:
            this.tbxFind = ((System.Windows.Controls.TextBox)(target));
            return;
            case 5:
            this.btnFind = ((System.Windows.Controls.Button)(target));
            return;
            case 6:
            this.lblReplace = ((System.Windows.Controls.Label)(target));
            return;
            case 7:
            this.tbxReplace = ((System.Windows.Controls.TextBox)(target));
            return;
            case 8:
            this.btnReplace = ((System.Windows.Controls.Button)(target));
            return;
            case 9:
            this.lblSearchIn = ((System.Windows.Controls.Label)(target));
            return;
            case 10:
            this.chxProgram = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 11:
            this.chxComments = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 12:
            this.lblReplaceOptions = ((System.Windows.Controls.Label)(target));
            return;
            case 13:
            this.radioAll = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 14:
            this.radioSelected = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 15:
            this.Results = ((System.Windows.Controls.Label)(target));
            return;
            case 16:
            this.chxShowSymbols = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 17:
            this.resultGrid = ((JaldeMex.CustomerSoftware.Pace.CSGridControl.GridControl)(target));
            
            #line 117 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
            this.resultGrid.SelectionChanged += new Xceed.Wpf.DataGrid.DataGridSelectionChangedEventHandler(this.OnGridSelectionChanged);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 2:
            
            #line 125 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
            ((System.Windows.Style)(target)).Setters.Add(new System.Windows.EventSetter(System.Windows.UIElement.PreviewMouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(this.OnHeaderPreviewMouseDown)));
            
            #line default
            #line hidden
            break;
            case 18:
            
            #line 177 "..\..\ModuleProgramWorkspace\CrossReferences\CrossReferencesView.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.NavigateToAssistant);
            
            #line default
            #line hidden
            break;
            }
        }
    }
}

#pragma warning restore 1591
