using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder
{
	/// <summary>
	/// Class allowing to associate a DataTemplate with a DataTemplateSelector
	/// </summary>
	public class LadderElementTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Connector Template
		/// </summary>
		public DataTemplate ConnectorTemplate { get; set; }

		/// <summary>
		/// Comparison Block Template
		/// </summary>
		public DataTemplate ComparisonBlockTemplate { get; set; }

		/// <summary>
		/// Operation Block Template
		/// </summary>
		public DataTemplate OperationBlockTemplate { get; set; }

		/// <summary>
		/// Function Block Template
		/// </summary>
		public DataTemplate FunctionBlockTemplate { get; set; }

		/// <summary>
		/// Jump or call template
		/// </summary>
		public DataTemplate JumpOrCallTemplate { get; set; }

		/// <summary>
		/// Ladder Element Template
		/// </summary>
		public DataTemplate LadderElementTemplate { get; set; }

		/// <summary>
		/// Constant Template
		/// </summary>
		public DataTemplate ConstantTemplate { get; set; }

		/// <summary>
		/// Loading Template
		/// </summary>
		public DataTemplate LoadingTemplate { get; set; }

		/// <summary>
		/// End Transition Template
		/// </summary>
		public DataTemplate EndTransitionTemplate { get; set; }

		/// <summary>
		/// Method providing template selection of DataTemplate
		/// </summary>
		/// <param name="item">Ladder Element</param>
		/// <param name="container">Container</param>
		/// <returns>Template</returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var ladderElement = item as LadderElementViewModel;
			if (ladderElement != null)
			{
				if (ladderElement.IsLoading)
				{
					return LoadingTemplate;
				}
				if (ladderElement.IsConstant)
				{
					return ConstantTemplate;
				}
				if (ladderElement.IsConnector || ladderElement.IsEmpty)
				{
				    return ConnectorTemplate;
				}
				if (ladderElement.IsComparator)
				{
				    return ComparisonBlockTemplate;
				}
				if (ladderElement.IsOperator)
				{
				    return OperationBlockTemplate;
				}
				if (ladderElement.IsFunctionBlock)
				{
				    return FunctionBlockTemplate;
				}
				if (ladderElement.IsJumpOrCall)
				{
				    return JumpOrCallTemplate;
				}
				if (ladderElement.IsEndTransition)
				{
				    return EndTransitionTemplate;
				}
			}
			return LadderElementTemplate;
		}
	}
}
