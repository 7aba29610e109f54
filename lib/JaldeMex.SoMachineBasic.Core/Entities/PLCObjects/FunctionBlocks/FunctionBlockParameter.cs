using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// How a parameter of a function block is reached: set by the configuration (an input of the
    /// block), only read (an output), or not shown.
    /// </summary>
    public enum AccessRight
    {
        None,
        Read,
        Write
    }

    /// <summary>
    /// An element of a function block: its id and the name shown.
    /// </summary>
    public interface IFunctionBlockElement
    {
        string Id { get; }

        string VisibleName { get; }
    }

    /// <summary>
    /// A parameter of a function block (a preset, a time base): where its value is read on the block.
    /// </summary>
    public interface IFunctionBlockParameterElement : IFunctionBlockElement
    {
        AccessRight OfflineAccessRight { get; }

        bool IsEnumeration { get; }

        bool IsRuntime { get; }

        object DefaultValue { get; }

        /// <summary>
        /// Gets the path, from the block, of an object whose Value is the parameter's value.
        /// </summary>
        string ValuePropertyName { get; }

        /// <summary>
        /// Gets the path, from the block, of the value read from the controller, null when none is read.
        /// </summary>
        string RuntimeValuePropertyName { get; }
    }

    /// <summary>
    /// A parameter of a function block, on the block's property of the same name: its value is the
    /// property's, and it tells when the property changes.
    /// </summary>
    public class FunctionBlockParameter : IFunctionBlockParameterElement, INotifyPropertyChanged
    {
        private readonly FunctionBlock _block;
        private readonly PropertyInfo _property;

        /// <summary>
        /// Initializes a new parameter on a property of the block.
        /// </summary>
        public FunctionBlockParameter(FunctionBlock block, string propertyName)
        {
            this._block = block;
            this._property = block.GetType().GetProperty(propertyName);
            if (this._property == null)
            {
                throw new ArgumentException(block.GetType().Name + " has no " + propertyName, "propertyName");
            }

            block.PropertyChanged += (s, e) =>
            {
                var handler = this.PropertyChanged;
                if (handler != null && e.PropertyName == propertyName)
                {
                    handler(this, new PropertyChangedEventArgs("Value"));
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id
        {
            get { return this._property.Name; }
        }

        public string VisibleName
        {
            get { return this._property.Name; }
        }

        /// <summary>
        /// Gets the access: set by the configuration when the property can be written, else read.
        /// </summary>
        public AccessRight OfflineAccessRight
        {
            get { return this._property.CanWrite ? AccessRight.Write : AccessRight.Read; }
        }

        public bool IsEnumeration
        {
            get { return this._property.PropertyType.IsEnum; }
        }

        /// <summary>
        /// Gets a value indicating whether the value is read from the controller: the parameters are the configuration's.
        /// </summary>
        public bool IsRuntime
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the default value of the parameter's type (the first member of an enumeration).
        /// </summary>
        public object DefaultValue
        {
            get { return this._property.PropertyType.IsValueType ? Activator.CreateInstance(this._property.PropertyType) : null; }
        }

        public string ValuePropertyName
        {
            get { return "Parameters[" + this.Id + "]"; }
        }

        public string RuntimeValuePropertyName
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the value of the block's property.
        /// </summary>
        public object Value
        {
            get { return this._property.GetValue(this._block); }
            set { this._property.SetValue(this._block, value); }
        }
    }

    /// <summary>
    /// The parameters of a function block, found by id.
    /// </summary>
    public class FunctionBlockParameterList : IEnumerable<IFunctionBlockElement>
    {
        private readonly List<FunctionBlockParameter> _parameters;

        /// <summary>
        /// Initializes the list of the parameters of the block's properties named.
        /// </summary>
        public FunctionBlockParameterList(FunctionBlock block, IEnumerable<string> propertyNames)
        {
            this._parameters = propertyNames.Select(name => new FunctionBlockParameter(block, name)).ToList();
        }

        /// <summary>
        /// Gets the parameter of an id, null when the block has none.
        /// </summary>
        public FunctionBlockParameter this[string id]
        {
            get { return this._parameters.FirstOrDefault(p => p.Id == id); }
        }

        public IEnumerator<IFunctionBlockElement> GetEnumerator()
        {
            return this._parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
