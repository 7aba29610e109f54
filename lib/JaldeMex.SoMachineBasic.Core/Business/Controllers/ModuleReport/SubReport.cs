using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// The definition of a sub report: a section of the report, its option and its children.
    /// </summary>
    public class SubReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubReport"/> class.
        /// </summary>
        public SubReport(Guid guid, SubReportKind kind, string defaultTitle)
        {
            this.Guid = guid;
            this.Kind = kind;
            this.DefaultTitle = defaultTitle;
            this.Children = new List<SubReport>();
        }

        /// <summary>Gets the id of the sub report.</summary>
        public Guid Guid { get; private set; }

        /// <summary>Gets the part of the project the sub report prints.</summary>
        public SubReportKind Kind { get; private set; }

        /// <summary>Gets or sets the resource key of the title.</summary>
        public string KeyName { get; set; }

        /// <summary>Gets the title used when the key finds no text.</summary>
        public string DefaultTitle { get; private set; }

        /// <summary>Gets or sets a value indicating whether the report setting tree leaves it out.</summary>
        public bool HideInReportSetting { get; set; }

        /// <summary>Gets or sets a value indicating whether the bill of materials prints it.</summary>
        public bool IsInBom { get; set; }

        /// <summary>Gets or sets the "only the used data" option, if any.</summary>
        public DataSelection DataSelection { get; set; }

        /// <summary>Gets or sets the boolean option, if any.</summary>
        public ParameterBool ParameterBool { get; set; }

        /// <summary>Gets the child sub reports, in print order.</summary>
        public List<SubReport> Children { get; private set; }
    }
}
