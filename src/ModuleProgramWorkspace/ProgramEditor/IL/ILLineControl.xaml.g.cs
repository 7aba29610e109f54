#pragma warning disable 1591

using System;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL {
    
    
    /// <summary>
    /// ILLineControl
    /// </summary>
    public sealed class ILLineControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        private JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL.InstructionLineViewModel _viewModel;
        
        #line 40 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"

        private JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.RungController _rungController;

        #line default
        #line hidden
        
        #line 43 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL.ILLineControl IlLineControl;
        
        #line default
        #line hidden
        
        #line 44 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Border globalBorder;
        
        #line default
        #line hidden
        
        #line 49 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Border Line;
        
        #line default
        #line hidden
        
        #line 51 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Shapes.Rectangle InsertAbove;
        
        #line default
        #line hidden
        
        #line 53 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL.EditableILLine IlLine;
        
        #line default
        #line hidden
        
        #line 55 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Shapes.Rectangle InsertBelow;
        
        #line default
        #line hidden
        
        #line 57 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL.EditableCommentLine Comment;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// CanPasteAboveProperty Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanPasteAboveProperty = System.Windows.DependencyProperty.Register("CanPasteAbove", typeof(bool), typeof(ILLineControl), new System.Windows.UIPropertyMetadata(false));
        
        /// <summary>
        /// CanPasteAbove Property
        /// </summary>
        public bool CanPasteAbove {
            get {
                return ((bool)(this.GetValue(CanPasteAboveProperty)));
            }
            set {
                this.SetValue(CanPasteAboveProperty, value);
            }
        }
        
        /// <summary>
        /// CanPasteBellowProperty Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanPasteBellowProperty = System.Windows.DependencyProperty.Register("CanPasteBellow", typeof(bool), typeof(ILLineControl), new System.Windows.UIPropertyMetadata(false));
        
        /// <summary>
        /// CanPasteBellow Property
        /// </summary>
        public bool CanPasteBellow {
            get {
                return ((bool)(this.GetValue(CanPasteBellowProperty)));
            }
            set {
                this.SetValue(CanPasteBellowProperty, value);
            }
        }
        
        /// <summary>
        /// InsertAboveRequiredProperty Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty InsertAboveRequiredProperty = System.Windows.DependencyProperty.Register("InsertAboveRequired", typeof(bool), typeof(ILLineControl), new System.Windows.UIPropertyMetadata(new System.Windows.PropertyChangedCallback(ILLineControl.InsertAboveRequiredPropertyChanged)));
        
        /// <summary>
        /// InsertAboveRequired Property
        /// </summary>
        public bool InsertAboveRequired {
            get {
                return ((bool)(this.GetValue(InsertAboveRequiredProperty)));
            }
            set {
                this.SetValue(InsertAboveRequiredProperty, value);
            }
        }
        
        /// <summary>
        /// Raised when insert above required changed.
        /// </summary>
        private static void InsertAboveRequiredPropertyChanged(System.Windows.DependencyObject dependencyObject, System.Windows.DependencyPropertyChangedEventArgs e) {
            var ilControl = dependencyObject as ILLineControl;
            if ((ilControl != null) && ilControl.InsertAboveRequired) {
                ilControl._viewModel.InsertAbove = true;
                if (ilControl._rungController.PasteCommand.CanExecute(null)) {
                    ilControl._rungController.PasteCommand.Execute(null);
                }
            }
        }
        
        /// <summary>
        /// InsertBellowRequiredProperty Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty InsertBellowRequiredProperty = System.Windows.DependencyProperty.Register("InsertBellowRequired", typeof(bool), typeof(ILLineControl), new System.Windows.UIPropertyMetadata(new System.Windows.PropertyChangedCallback(ILLineControl.InsertBellowRequiredPropertyChanged)));
        
        /// <summary>
        /// InsertBellowRequired Property
        /// </summary>
        public bool InsertBellowRequired {
            get {
                return ((bool)(this.GetValue(InsertBellowRequiredProperty)));
            }
            set {
                this.SetValue(InsertBellowRequiredProperty, value);
            }
        }
        
        /// <summary>
        /// Raised when insert below required changed.
        /// </summary>
        private static void InsertBellowRequiredPropertyChanged(System.Windows.DependencyObject dependencyObject, System.Windows.DependencyPropertyChangedEventArgs e) {
            var ilControl = dependencyObject as ILLineControl;
            if ((ilControl != null) && ilControl.InsertBellowRequired) {
                ilControl._viewModel.InsertBelow = true;
                if (ilControl._rungController.PasteCommand.CanExecute(null)) {
                    ilControl._rungController.PasteCommand.Execute(null);
                }
            }
        }
        
        /// <summary>
        /// CopyCommand command accessor.
        /// </summary>
        public System.Windows.Input.ICommand CopyCommand {
            get {
                return _rungController.CopyCommand;
            }
        }
        
        /// <summary>
        /// CutCommand command accessor.
        /// </summary>
        public System.Windows.Input.ICommand CutCommand {
            get {
                return _rungController.CutCommand;
            }
        }
        
        /// <summary>
        /// PasteCommand command accessor.
        /// </summary>
        public System.Windows.Input.ICommand PasteCommand {
            get {
                return _rungController.PasteCommand;
            }
        }
        
        /// <summary>
        /// DeleteInstructionsCommand command accessor.
        /// </summary>
        public System.Windows.Input.ICommand DeleteInstructionsCommand {
            get {
                return _rungController.DeleteInstructionsCommand;
            }
        }

        /// <summary>
        /// InsertNewLineCommand command accessor.
        /// </summary>
        public System.Windows.Input.ICommand InsertNewLineCommand {
            get {
                return _rungController.InsertNewLineCommand;
            }
        }

        public ILLineControl() {
            this.InitializeComponent();
            this.Focusable = true;
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
            this.DataContextChanged += OnDataContextChanged;
            this.Line.MouseEnter += OnLineMouseEnter;
        }

        private void OnLineMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) {
                var isCurrentLineNumber = _viewModel.SerialNumber;
                if (_rungController.SelectedInstructions.Count > 0) {
                    var firstnumber = _rungController.SelectedInstructions.First().SerialNumber;
                    _rungController.UnSelectAllInstructionsLines();
                    if (isCurrentLineNumber < firstnumber) {
                        //select up
                        for (var nextLineNumber = firstnumber; nextLineNumber >= isCurrentLineNumber; nextLineNumber--) {
                            _rungController.SelectIlLine(nextLineNumber, true);
                        }
                    } else if (isCurrentLineNumber > firstnumber) {
                        // select down
                        for (var nextLineNumber = firstnumber; nextLineNumber <= isCurrentLineNumber; nextLineNumber++) {
                            _rungController.SelectIlLine(nextLineNumber, true);
                        }

                    } else {
                        _rungController.SelectIlLine(firstnumber, true);
                    }
                } else {
                    if (Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IProgramWorkspaceController>().GetSelectedRungController() == _rungController) {
                        _rungController.SelectIlLine(isCurrentLineNumber, !_viewModel.IsSelected);
                    }
                }
            }
        }

        private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            if (this.DataContext != null) {
                if (_viewModel != null) {
                    _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }

                _viewModel = this.DataContext as JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL.InstructionLineViewModel;

                if (_viewModel != null) {
                    _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                }
            }
        }

        void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if ((e.PropertyName == "IsSelected") && _viewModel.IsSelected) {
                this.Focus();
            }
        }



        private void OnLoaded(object sender, System.Windows.RoutedEventArgs ev) {
            if (_viewModel != null) {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            if (_rungController == null) {
                var rungControl = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.TreeHelper.FindVisualAncestor<JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.RungControl>(this);
                if (rungControl != null) {
                    _rungController = rungControl.DataContext as JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.RungController;
                    if (_rungController != null) {
                        _rungController.InstructionsChanged += OnInstructionsChanged;
                    }
                }
            }
        }

        private void OnInstructionsChanged(object sender, System.EventArgs e) {
            if (_rungController != null) {
                foreach (var line in _rungController.InstructionLines) {
                    if (line.InstText == string.Empty) {
                        _rungController.UnSelectAllInstructionsLines();
                        _rungController.SelectIlLine(line.SerialNumber, true);
                        line.IsEditing = true;
                    }
                }
            }
        }

        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e) {
            if (_rungController != null) {
                _rungController.InstructionsChanged -= OnInstructionsChanged;
                _rungController = null;
            }
            if (_viewModel != null) {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
        }

        private void OnInsertAboveMouseEnter(Object sender, System.Windows.Input.MouseEventArgs e) {
            if (JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard.ClipboardHelper<System.Text.StringBuilder>.IlDatas() &&
                _rungController != null && _rungController.IsRungSelected) {
                if (!_rungController.InstructionLines.Any(il => il.IsEditing)) {
                    this.CanPasteAbove = true;
                    _viewModel.InsertAbove = true;
                }
            }
        }

        private void OnInsertAboveMouseLeave(Object sender, System.Windows.Input.MouseEventArgs e) {
            this.CanPasteAbove = false;
            _viewModel.InsertAbove = false;
        }

        private void OnInsertBelowMouseEnter(Object sender, System.Windows.Input.MouseEventArgs e) {
            if (JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard.ClipboardHelper<System.Text.StringBuilder>.IlDatas() &&
                _rungController != null && _rungController.IsRungSelected) {
                if (!_rungController.InstructionLines.Any(il => il.IsEditing)) {
                    this.CanPasteBellow = true;
                    _viewModel.InsertBelow = true;
                }
            }
        }

        private void OnInsertBelowMouseLeave(Object sender, System.Windows.Input.MouseEventArgs e) {
            this.CanPasteBellow = false;
            _viewModel.InsertBelow = false;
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
            System.Uri resourceLocater = new System.Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/moduleprogramworkspace/" +
                    "programeditor/il/illinecontrol.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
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
            this.IlLineControl = ((JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL.ILLineControl)(target));
            return;
            case 2:
            this.globalBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 3:
            this.Line = ((System.Windows.Controls.Border)(target));
            return;
            case 4:
            this.InsertAbove = ((System.Windows.Shapes.Rectangle)(target));
            
            #line 51 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
            this.InsertAbove.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnInsertAboveMouseEnter);
            
            #line default
            #line hidden
            
            #line 51 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
            this.InsertAbove.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnInsertAboveMouseLeave);
            
            #line default
            #line hidden
            return;
            case 5:
            this.IlLine = ((JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL.EditableILLine)(target));
            return;
            case 6:
            this.InsertBelow = ((System.Windows.Shapes.Rectangle)(target));
            
            #line 55 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
            this.InsertBelow.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnInsertBelowMouseEnter);
            
            #line default
            #line hidden
            
            #line 55 "..\..\..\..\ModuleProgramWorkspace\ProgramEditor\IL\ILLineControl.xaml"
            this.InsertBelow.MouseLeave += new System.Windows.Input.MouseEventHandler(this.OnInsertBelowMouseLeave);
            
            #line default
            #line hidden
            return;
            case 7:
            this.Comment = ((JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL.EditableCommentLine)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
