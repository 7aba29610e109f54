using System;
using System.Linq;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping
{
    /// <summary>
    /// Display rules shared by the display editor's views: the text a key pad control of the display
    /// can show, measured in pixels as the page properties grid measures its help text.
    /// </summary>
    public static class DisplayValidationHelper
    {
        /// <summary>Gets the font the display texts are measured with.</summary>
        public static readonly System.Drawing.Font Font = new System.Drawing.Font("Arial", 8.25f);

        /// <summary>Gets the origin the display texts are measured from.</summary>
        public static readonly System.Drawing.PointF PointF = new System.Drawing.PointF(0, 0);

        /// <summary>Gets the format the display texts are measured with.</summary>
        public static readonly System.Drawing.StringFormat StringFormat = System.Drawing.StringFormat.GenericTypographic;

        /// <summary>
        /// Returns the text cut so that it fits <paramref name="maxWidth"/> pixels: the characters the
        /// last change added are dropped from its end until the text fits, then, if it still does not,
        /// the end of the text. <paramref name="caretIndex"/> is set after the kept input.
        /// </summary>
        public static string ShrinkToFitKeyPadControl(string text, int maxWidth, TextChangedEventArgs e, out int caretIndex)
        {
            TextChange change = e.Changes.Last();
            int offset = Math.Min(change.Offset, text.Length);
            int added = Math.Min(change.AddedLength, text.Length - offset);
            caretIndex = offset + added;
            if (MeasureWidth(text) <= maxWidth)
                return text;

            string result = text;
            for (int keep = added - 1; keep >= 0; keep--)
            {
                result = text.Remove(offset + keep, added - keep);
                caretIndex = offset + keep;
                if (MeasureWidth(result) <= maxWidth)
                    return result;
            }

            while (result.Length > 0 && MeasureWidth(result) > maxWidth)
                result = result.Substring(0, result.Length - 1);
            caretIndex = Math.Min(caretIndex, result.Length);
            return result;
        }

        private static int MeasureWidth(string text)
        {
            using (var image = new System.Drawing.Bitmap(1, 1))
            using (var graphics = System.Drawing.Graphics.FromImage(image))
            {
                var size = graphics.MeasureString(text, Font, PointF, StringFormat);
                return System.Drawing.Size.Ceiling(size).Width;
            }
        }

        /// <summary>The size of a variable in memory.</summary>
        public enum MemorySize
        {
            Unknown,
            Bit,
            Word,
            DWord
        }

        /// <summary>Gets the memory size of a content: none when it is no variable.</summary>
        public static MemorySize GetMemorySize(DisplayDataObjectViewModel dataObject)
        {
            var kinds = dataObject is VariableViewModel ? DisplayVariableRules.KindsOf(((VariableViewModel)dataObject).Address) : 0;
            if ((kinds & DisplayVariableTypeAllowedEnum.Bits) != 0)
            {
                return MemorySize.Bit;
            }

            return (kinds & DisplayVariableTypeAllowedEnum.DoubleWord) != 0 ? MemorySize.DWord
                : kinds != 0 ? MemorySize.Word : MemorySize.Unknown;
        }

        /// <summary>Tells whether two contents are variables of the same memory size.</summary>
        public static bool VariableCompatible(DisplayDataObjectViewModel first, DisplayDataObjectViewModel second)
        {
            var size = GetMemorySize(first);
            return size != MemorySize.Unknown && size == GetMemorySize(second);
        }

        /// <summary>See <see cref="DisplayVariableRules.IsValidVariableType"/>.</summary>
        public static bool IsValidVariableType(string text, DisplayVariableTypeAllowedEnum allowed)
        {
            return DisplayVariableRules.IsValidVariableType(text, allowed);
        }

        /// <summary>See <see cref="DisplayVariableRules.IsValidFunctionVariable"/>.</summary>
        public static bool IsValidFunctionVariable(string text, FunctionType function)
        {
            return DisplayVariableRules.IsValidFunctionVariable(text, function);
        }

        /// <summary>See <see cref="DisplayVariableRules.IsValidFunctionValue"/>.</summary>
        public static bool IsValidFunctionValue(string text, FunctionType function)
        {
            return DisplayVariableRules.IsValidFunctionValue(text, function);
        }

        /// <summary>
        /// Gives a property the variable of a text, or, when the text is no variable, the text as an error
        /// of the given resource key (required or not).
        /// </summary>
        public static void SetVariableValueComplex(string text, ContentSelectorProperty property, string errorKey, bool isRequired)
        {
            var variable = VariableViewModel.Create(text);
            property.SetDataObject(variable != null ? (DisplayDataObjectViewModel)variable
                : new ErrorParameterViewModel { Value = text, ParameterKey = property.Name, IsRequired = isRequired, ErrorKey = errorKey });
        }
    }
}
