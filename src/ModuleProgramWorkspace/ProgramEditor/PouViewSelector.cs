/*
 * Picks the editor template for a LanguageType item. Ladder and Il share one template, and Grafcet
 * has its own, both set as properties, usually from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    public class PouViewSelector : DataTemplateSelector
    {
        #region Handling Property (Datatemplate)
        public DataTemplate IlLadderTemplate
        {
            get;
            set;
        }

        public DataTemplate GrafcetTemplate
        {
            get;
            set;
        }
        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var frameWorkElement = container as FrameworkElement;
            // When the container is not a FrameworkElement or the item is not a LanguageType, null
            // is returned and no template is chosen here.
            if (frameWorkElement != null &&
                item is LanguageType)
            {
                var languageType = (LanguageType) item;
                switch (languageType)
                {
                    case LanguageType.Ladder:
                    case LanguageType.Il:
                        return this.IlLadderTemplate;
                    case LanguageType.Grafcet:
                       return GrafcetTemplate;
                    // Any other language value throws, so adding a LanguageType member needs a new
                    // case here.
                    default:
                        throw new System.NotImplementedException(string.Format("The datatemplate is not implemented for {0}",languageType));
                }

            }
            return null;
        }
    }
}
