// Stand-in for the maker's internationalization library (JaldeMex.CustomerSoftware.JalneRia.Internationalization):
// a value held per culture, with a default for the cultures it lacks. Called members only.
using System.Collections.Generic;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.JalneRia.Internationalization
{
    /// <summary>
    /// A value per culture, and a default one.
    /// </summary>
    public class GlobalObject<T>
    {
        private readonly Dictionary<CultureInfo, T> _values = new Dictionary<CultureInfo, T>();

        /// <summary>Gets or sets the value for the cultures not held.</summary>
        public T Default { get; set; }

        /// <summary>Gets the cultures that hold a value.</summary>
        public IEnumerable<CultureInfo> AvailableCultures
        {
            get { return this._values.Keys; }
        }

        /// <summary>Gets or sets the value of a culture; a culture not held gives the default.</summary>
        public T this[CultureInfo culture]
        {
            get
            {
                T value;
                return this._values.TryGetValue(culture, out value) ? value : this.Default;
            }

            set { this._values[culture] = value; }
        }
    }
}
