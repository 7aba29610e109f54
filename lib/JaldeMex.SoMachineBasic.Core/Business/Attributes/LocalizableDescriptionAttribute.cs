using System;
using System.ComponentModel;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Business.Attributes
{
    /// <summary>
    /// The description of an enum value, read from a resource class: the static string property of
    /// the key given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly Type _resourceType;

        public LocalizableDescriptionAttribute(string resourceKey, Type resourceType)
            : base(resourceKey)
        {
            this._resourceType = resourceType;
        }

        /// <summary>
        /// Gets the text of the resource, or the key when the resource class has none.
        /// </summary>
        public override string Description
        {
            get
            {
                var property = this._resourceType.GetProperty(this.DescriptionValue, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                return property == null ? this.DescriptionValue : (string)property.GetValue(null);
            }
        }
    }
}
