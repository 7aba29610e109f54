// Stand-in for the Xceed WPF data grid: the columns of a grid, also found by field name.
using System.Collections.ObjectModel;
using System.Linq;

namespace Xceed.Wpf.DataGrid
{
    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }
}
