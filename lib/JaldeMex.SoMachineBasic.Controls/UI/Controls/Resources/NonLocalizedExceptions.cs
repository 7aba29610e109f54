namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources
{
    /// <summary>
    /// The messages of the controls' exceptions, which are not translated.
    /// </summary>
    public static class NonLocalizedExceptions
    {
        public static string EmptyTemplate
        {
            get { return "The template has no content."; }
        }

        /// <summary>
        /// Gets the message of a template whose root is of a wrong type: {0} the template, {1} the
        /// type found, {2} the type expected.
        /// </summary>
        public static string TemplateIsNotValidType
        {
            get { return "The root of the {0} is of type {1}; {2} is expected."; }
        }
    }
}
