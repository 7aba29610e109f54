/*
 * Displays one function block parameter as a single text line of the form "Name: value", with the
 * value supplied by data binding. The two-argument Initialize first stores the owning block, so
 * that SetConverter can pass the block's type id to the enumeration converter. ReportMode must be
 * set before Initialize, because Initialize reads it once to decide whether the line shows the
 * configured value alone or a combination of configured and runtime values.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using System.Windows.Data;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FbParameterUIElementBase : StackPanel, IFbParameterUIElement
    {
        /// <summary>
        /// Set only by the two-argument Initialize; while it is null, enumeration converters
        /// receive a null object type.
        /// </summary>
        private IFunctionBlock functionBlock;
        private IFunctionBlockParameterElement fbParameter;

        public FbParameterUIElementBase()
        {
        }

        /// <summary>
        /// Only enumeration parameters get a converter; other values are shown as bound. For a
        /// communication block, the ObjType parameter passes the block's FbTypeId as the second
        /// converter argument, and every other case passes null. The first argument is the runtime
        /// type of DefaultValue, so an enumeration parameter needs a non-null default value.
        /// </summary>
        private void SetConverter(Binding binding)
        {
            if (FbParameter.IsEnumeration)
            {
                // do not take object type into account for resource
                String objTypeValue = null;
                if (functionBlock != null && functionBlock is IComFunctionBlock && FbParameter.Id == "ObjType")
                {
                    objTypeValue = functionBlock.FbTypeId;
                }
                binding.Converter = new EnumToStringValueConverterForMonitoring();
                binding.ConverterParameter = new object[] { FbParameter.DefaultValue.GetType(), objTypeValue };
            }            
        }


        #region IFbParameterUIElement Members

        public IFunctionBlockParameterElement FbParameter
        {
            get;
            private set;
        }

        public FrameworkElement UIElement
        {
            get { return this; }
        }

        public bool ReportMode
        {
            get;
            set;
        }

        /// <summary>
        /// Initialize the fb parameter with the FunctionBlockViewModel as datacontext.
        /// </summary>
        /// <param name="fbParameter">The fb parameter.</param>
        /// <exception cref="ArgumentNullException">If the fbParameter is null.</exception>
        public void Initialize(IFunctionBlockParameterElement fbParameter)
        {
            if (fbParameter == null)
            {
                throw new ArgumentNullException("fbParameter");
            }

            FbParameter = fbParameter;

            this.Orientation = Orientation.Horizontal;
            this.HorizontalAlignment = HorizontalAlignment.Left;

            TextBlock textBlock = new TextBlock();
            // FindResource throws if the style key is not found along the resource lookup, and "as
            // Style" gives null for a resource that is not a style.
            textBlock.Style = this.FindResource("tbkFbPropertyParamStyle") as Style;

            BindingBase valueBinding = null;
            // The combined binding is used only outside report mode and only for runtime
            // parameters; in every other case the else branch binds the configured value alone.
            if (!ReportMode && fbParameter.IsRuntime)
            {
                // need sync between sml and plc
                MultiBinding multiBinding = new MultiBinding();
                // The four child bindings reach ConfigOrRuntimeValueConverter in this order: the
                // synchronization flag from the nearest RungControl ancestor's data context, the
                // configured value, the runtime value, then the connection flag. Reordering them
                // changes what the converter receives.
                multiBinding.Converter = new ConfigOrRuntimeValueConverter();
                multiBinding.Bindings.Add(new Binding
                {
                    Path = new PropertyPath("DataContext.IsSynchronized"),
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.RungControl), 1)
                });
                // Both value bindings resolve the element named functionBlockProp in the enclosing
                // name scope and read from its BaseObject. The configured value is read through a
                // nested Value property, while the runtime value is read directly.
                Binding configValueBinding = new Binding
                {
                    ElementName = "functionBlockProp",
                    Path = new PropertyPath(String.Format("BaseObject.{0}.Value", fbParameter.ValuePropertyName))
                };
                SetConverter(configValueBinding);
                multiBinding.Bindings.Add(configValueBinding);
                Binding runtimeValueBinding = new Binding
                {
                    ElementName = "functionBlockProp",
                    Path = new PropertyPath(String.Format("BaseObject.{0}", fbParameter.RuntimeValuePropertyName))
                };
                SetConverter(runtimeValueBinding);
                multiBinding.Bindings.Add(runtimeValueBinding);
                multiBinding.Bindings.Add(new Binding
                {
                    Path = new PropertyPath("DataContext.ApplicationContext.IsConnected"),
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.RungControl), 1)
                });
                valueBinding = multiBinding;
            }
            else
            {
                Binding configValueBinding = new Binding();
                configValueBinding.ElementName = "functionBlockProp";
                configValueBinding.Path = new PropertyPath(String.Format("BaseObject.{0}.Value", fbParameter.ValuePropertyName));
                SetConverter(configValueBinding);
                valueBinding = configValueBinding;
            }

            // With VisibleName Timeout the format becomes "Timeout: {0}", so a value of 100 is
            // shown as "Timeout: 100"; the doubled braces keep the placeholder for the binding.
            valueBinding.StringFormat = String.Format("{0}: {{0}}", fbParameter.VisibleName);
            textBlock.SetBinding(TextBlock.TextProperty, valueBinding);

            this.Children.Add(textBlock);
        }

        /// <summary>
        /// Initialize the fb parameter.
        /// </summary>
        /// <param name="fbParameter">The fb parameter</param>
        /// <param name="owningFb">The owning function block.</param>
        /// <exception cref="ArgumentNullException">If the fbParameter or owningFb is null.</exception>
        public void Initialize(IFunctionBlockParameterElement fbParameter, IFunctionBlock owningFb)
        {
            if (owningFb == null)
            {
                throw new ArgumentNullException("owningFb");
            }
            functionBlock = owningFb;
            Initialize(fbParameter);
        }

        #endregion
    }
}
