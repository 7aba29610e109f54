// Stands in for the Xceed WPF toolkit's ITextFormatter (Xceed.Wpf.Toolkit): how a rich text box
// reads and writes its text in a flow document.
using System.Windows.Documents;

namespace Xceed.Wpf.Toolkit
{
    public interface ITextFormatter
    {
        string GetText(FlowDocument document);

        void SetText(FlowDocument document, string text);
    }
}
