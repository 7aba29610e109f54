// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): the name
// of a property read from a lambda expression.
using System;
using System.Linq.Expressions;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel
{
    public static class PropertyHelper
    {
        public static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }
}
