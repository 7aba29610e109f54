// Stand-in for DevExpress printing (DevExpress.XtraPrinting.Native): its enumerable extension Exclude.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraPrinting.Native
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Gets the items other than the given one.
        /// </summary>
        public static IEnumerable<T> Exclude<T>(this IEnumerable<T> items, T excluded)
        {
            return items.Where(i => !EqualityComparer<T>.Default.Equals(i, excluded)).ToList();
        }
    }
}
