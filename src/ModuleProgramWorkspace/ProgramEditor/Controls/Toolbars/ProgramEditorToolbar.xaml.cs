/*
 * Code-behind for the ladder/IL program editor toolbar. It exposes its menu headers and first
 * items to ProgramEditorToolbarHelper. It subscribes to menu-open requests from whichever
 * IlLadderController is the current data context. On load, it places a tooltip adorner built from
 * a resource template on the enclosing PouView. Key presses on menu items go to the same helper,
 * which decides whether they count as handled.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
	/// <summary>
	/// Interaction logic for ProgramEditorToolbar.xaml
	/// </summary>
	public partial class ProgramEditorToolbar : UserControl, IProgramEditorToolbar
	{
		#region Properties

		/// <summary>
		/// Null until the data context is an IlLadderController; it is updated on each data-context
		/// change.
		/// </summary>
		public IlLadderController IlLadderController
		{
			get { return _ilLadderController; }
		}

		public MenuItem FunctionBlocksMenuHeader { get { return functionBlocksMenuHeader; } }

		public MenuItem XorMenuHeader { get { return xorMenuHeader; } }

		public MenuItem OtherMenuHeader { get { return otherMenuHeader; } }

		public MenuItem FirstFunctionBlockMenuItem { get { return firstFunctionBlockMenuItem; } }

		public MenuItem FirstXorMenuItem { get { return firstXorMenuItem; } }

		public MenuItem FirstOtherMenuItem { get { return firstOtherMenuItem; } }
		#endregion

		#region Fields
		private IlLadderController _ilLadderController;
		private System.Windows.Documents.AdornerLayer _toolTipAdornerLayer;
		private DevExpress.Xpf.Core.AdornerContainer _toolTipAdorner;
		#endregion

		/// <summary>
		/// Both handlers are attached after InitializeComponent. A data context already set by then
		/// is picked up only through the DataContextChanged event.
		/// </summary>
		public ProgramEditorToolbar()
		{
			InitializeComponent();
			this.InitializeMenus();

			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;
		}

		/// <summary>
		/// Loaded can fire more than once, each time the control re-enters the visual tree. Any
		/// adorner from an earlier load is removed first, so only one tooltip adorner sits on the
		/// layer. The toolbar must have a PouView ancestor that has an adorner layer, or the Add
		/// call fails.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			var pouView = TreeHelper.FindVisualAncestor<PouView>(this);
			var adornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(pouView);

			var template = (DataTemplate)FindResource("SoMachineToolBarToolTipTemplate");

			// The template's content is wrapped in a new UserControl so the adorner container gets
			// a single element to host.
			var content = new UserControl { Content = template.LoadContent() };

			if (_toolTipAdorner != null && _toolTipAdornerLayer != null)
			{
				_toolTipAdornerLayer.Remove(_toolTipAdorner);
			}

			_toolTipAdorner = new DevExpress.Xpf.Core.AdornerContainer(pouView, content);
			_toolTipAdornerLayer = adornerLayer;
			adornerLayer.Add(_toolTipAdorner);
		}

		/// <summary>
		/// The handler is detached from the old controller before the new one is taken. Without
		/// this, an earlier controller would keep opening menus on this toolbar and keep it
		/// referenced. A data context that is not an IlLadderController leaves the field null and
		/// subscribes nothing.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (_ilLadderController != null)
			{
				_ilLadderController.OpenLadderMenuRequested -= OnOpenMenuRequested;
			}

			_ilLadderController = DataContext as IlLadderController;

			if (_ilLadderController != null)
			{
				_ilLadderController.OpenLadderMenuRequested += OnOpenMenuRequested;
			}
		}

		private void OnOpenMenuRequested(object sender, Business.Controllers.ModuleProgramWorkspace.Events.ProgramLadderToolbarEventArgs eventArgs)
		{
			ProgramEditorToolbarHelper.OpenMenu(this, eventArgs.LadderAction);
		}

		private void OnMenuItemKeyUp(object sender, KeyEventArgs e)
		{
			// The helper's return value decides whether the key event stops here or keeps
			// bubbling.
			e.Handled = ProgramEditorToolbarHelper.HandleKeyUp(this, e.Key, sender as MenuItem);
		}
	}
}
