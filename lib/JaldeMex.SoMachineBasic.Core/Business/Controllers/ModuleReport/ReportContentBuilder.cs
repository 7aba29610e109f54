/*
 * Builds a report's sections from a tree of sub report definitions and the project's data. Build
 * walks the definitions depth first and keeps those the report configuration activates, or those
 * marked for the bill of materials when bomOnly is set. Each kept definition becomes a section,
 * filled by its kind with text lines or diagram lines. A Group section is dropped when none of its
 * children produced a section. Sections come out flat, with a level number standing for the tree
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Builds the sections of a project's report: the sub reports the project's report
    /// configuration activates (or, for the bill of materials, those it holds), in definition
    /// order, each with the lines of its part of the project.
    /// </summary>
    public class ReportContentBuilder
    {
        private readonly SoMachineBasicProject _project;
        /// <summary>
        /// Maps a sub report to the title shown for it; the constructor never leaves it null.
        /// </summary>
        private readonly Func<SubReport, string> _titleOf;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportContentBuilder"/> class.
        /// </summary>
        /// <param name="project">The project printed.</param>
        /// <param name="titleOf">The title of a sub report (its localized name); the default title when null.</param>
        public ReportContentBuilder(SoMachineBasicProject project, Func<SubReport, string> titleOf = null)
        {
            this._project = project;
            // With no title function given, each section takes the definition's DefaultTitle.
            this._titleOf = titleOf ?? (s => s.DefaultTitle);
        }

        /// <summary>
        /// Returns the sections of the report, a parent before its children.
        /// </summary>
        /// <param name="subReports">The definitions, in print order.</param>
        /// <param name="bomOnly">True for the bill of materials: the sub reports it holds, whatever the configuration.</param>
        public List<ReportSection> Build(IEnumerable<SubReport> subReports, bool bomOnly)
        {
            var sections = new List<ReportSection>();
            // Starts at level 0; deeper definitions get their parent's level plus one.
            this.Add(sections, subReports, 0, bomOnly);
            return sections;
        }

        /// <summary>
        /// Appends to the shared list in place, so a parent's section always comes before its
        /// children's sections.
        /// </summary>
        private void Add(List<ReportSection> sections, IEnumerable<SubReport> subReports, int level, bool bomOnly)
        {
            var configuration = this._project.ReportConfiguration;
            foreach (var subReport in subReports)
            {
                // A skipped definition's children are skipped too, because continue comes before
                // the recursion.
                if (bomOnly ? !subReport.IsInBom : !configuration.IsActivated(subReport.Guid))
                {
                    continue;
                }

                var section = new ReportSection(subReport, this._titleOf(subReport), level);
                sections.Add(section);
                // Taken after the parent is added, so if the recursion adds nothing the count is
                // unchanged, e.g. 3 before and 3 after.
                int count = sections.Count;
                this.Fill(section);
                // Children are visited after the parent is filled, so the parent's lines sit in
                // its own section and not in its children's.
                this.Add(sections, subReport.Children, level + 1, bomOnly);

                // A group none of whose children prints is left out.
                if (subReport.Kind == SubReportKind.Group && sections.Count == count)
                {
                    // A Group gets no lines from Fill, so an empty group would print as a bare
                    // title.
                    sections.Remove(section);
                }
            }
        }

        private bool Option(SubReport subReport)
        {
            // DataSelection takes precedence over ParameterBool; a definition with neither
            // defaults to false.
            bool defaultValue = subReport.DataSelection != null
                ? subReport.DataSelection.UsedOnlyByDefault
                : subReport.ParameterBool != null && subReport.ParameterBool.DefaultValue;
            // The project's stored choice for this Guid overrides the default.
            return this._project.ReportConfiguration.GetOption(subReport.Guid, defaultValue);
        }

        private void Fill(ReportSection section)
        {
            // Group and any kind not listed here leave the section without lines.
            switch (section.SubReport.Kind)
            {
                case SubReportKind.ProjectProperties:
                    this.FillProperties(section);
                    break;
                case SubReportKind.BillOfMaterials:
                    this.FillBillOfMaterials(section);
                    break;
                case SubReportKind.HardwareConfiguration:
                    this.FillHardware(section, this.Option(section.SubReport));
                    break;
                case SubReportKind.Program:
                    this.FillProgram(section, this.Option(section.SubReport));
                    break;
                case SubReportKind.Display:
                    this.FillDisplay(section);
                    break;
                case SubReportKind.WatchLists:
                    foreach (var watchList in this._project.SoftwareConfiguration.WatchLists)
                    {
                        // Each watch list name is added with the true flag, and its objects follow
                        // beneath it.
                        section.Add(watchList.Name, true);
                        foreach (var item in watchList.Objects)
                        {
                            section.Add(item);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The display pages of the project: each page (number, name, template, application) with its title and help.
        /// </summary>
        private void FillDisplay(ReportSection section)
        {
            // Pages are sorted by Id whatever order the project keeps them in.
            foreach (var page in this._project.DisplayConfiguration.Pages.OrderBy(p => p.Id))
            {
                section.Add(page.Id + " - " + page.Name + " (" + page.TemplateId + ", " + page.ApplicationOwner + ")", true);
                if (!string.IsNullOrEmpty(page.Title))
                {
                    section.Add("    " + page.Title);
                }

                if (!string.IsNullOrEmpty(page.HelpText))
                {
                    section.Add("    " + page.HelpText);
                }
            }
        }

        private void FillProperties(ReportSection section)
        {
            var properties = this._project.GlobalProperties;
            var user = properties.UserInformations;
            var company = properties.CompanyInformations;
            section.Add("Project name: " + properties.ProjectInformations.ProjectName);
            section.Add("Description: " + properties.ProjectInformations.Description);
            // Trim removes the stray space when one name part is empty, e.g. "" and "Smith" give
            // "Smith".
            section.Add("Author: " + (user.FirstName + " " + user.LastName).Trim());
            section.Add("Email: " + user.Email);
            section.Add("Phone: " + user.PhoneNumber);
            section.Add("Company: " + company.CompanyName);
            // Empty parts are dropped before joining, e.g. no street, zip "75001", no city,
            // country "France" give "75001, France".
            section.Add("Address: " + string.Join(", ", new[] { company.Street, (company.ZipCode + " " + company.City).Trim(), company.Country }.Where(s => !string.IsNullOrEmpty(s))));
            section.Add("Web site: " + company.WebSite);
            section.Add("Protected project: " + (properties.ProjectProtection.IsProtected ? "Yes" : "No"));
        }

        /// <summary>
        /// Serves both the bill of materials and the hardware listing, so they see the same device
        /// set.
        /// </summary>
        private IEnumerable<DeviceObject> Devices()
        {
            var plc = this._project.HardwareConfiguration.Plc;
            var devices = new List<DeviceObject> { plc.Cpu, plc.Cartridge1, plc.Cartridge2 };
            devices.AddRange(plc.Extensions);
            // Removes missing cartridges or extensions.
            devices = devices.Where(d => d != null).ToList();
            // Every device returned carries the project's symbol store.
            devices.ForEach(d => d.AttachSymbolStore(this._project.SoftwareConfiguration.Symbols));
            return devices;
        }

        private static string Describe(DeviceObject device)
        {
            string reference = device.Reference ?? string.Empty;
            // The name is shown only when it adds something, e.g. reference "R1" and name "Main"
            // give "R1 (Main)", while name "R1" gives "R1".
            return string.IsNullOrEmpty(device.Name) || device.Name == reference ? reference : reference + " (" + device.Name + ")";
        }

        private void FillBillOfMaterials(ReportSection section)
        {
            // One line per reference, with the number of devices of that reference.
            foreach (var reference in this.Devices().Where(d => !string.IsNullOrEmpty(d.Reference)).GroupBy(d => d.Reference))
            {
                // Groups keep the order of their first device; two devices with the same reference
                // give a line like "2 x REF".
                section.Add(reference.Count() + " x " + reference.Key);
            }

            var modem = this._project.HardwareConfiguration.Plc.SerialLineConfiguration.ModemReference;
            if (!string.IsNullOrEmpty(modem))
            {
                // A modem reference counts as one item, separate from the devices.
                section.Add("1 x " + modem);
            }
        }

        private void FillHardware(ReportSection section, bool usedOnly)
        {
            var plc = this._project.HardwareConfiguration.Plc;
            // This line always comes before the device listing.
            section.Add("Internal RTC: " + (plc.Cpu.TechnicalConfiguration.InternalRtc ? "Yes" : "No"));
            foreach (var device in this.Devices())
            {
                section.Add(Describe(device), true);
                FillDevice(section, device, usedOnly);
            }

            if (!string.IsNullOrEmpty(plc.SerialLineConfiguration.ModemReference))
            {
                section.Add("Serial line modem: " + plc.SerialLineConfiguration.ModemReference);
            }
        }

        private static void FillDevice(ReportSection section, DeviceObject device, bool usedOnly)
        {
            // An I/O is used when it has a symbol, or (an input) an event subroutine.
            foreach (var input in device.DigitalInputs.Where(i => !usedOnly || !string.IsNullOrEmpty(i.Symbol) || !string.IsNullOrEmpty(i.SubroutineNumber)))
            {
                // Inputs with an event subroutine get that subroutine and its Deactivation value
                // appended.
                section.Add(Describe(input) + (string.IsNullOrEmpty(input.SubroutineNumber)
                    ? string.Empty
                    : "  event subroutine " + input.SubroutineNumber + " (" + input.Deactivation + ")"));
            }

            // The cast lets outputs and analog I/Os share one sequence; unlike inputs, they count
            // as used only by their symbol.
            var others = device.DigitalOutputs.Cast<BasePlcObject>().Concat(device.AnalogInputs).Concat(device.AnalogOutputs);
            foreach (var io in others.Where(o => !usedOnly || !string.IsNullOrEmpty(o.Symbol)))
            {
                section.Add(Describe(io));
            }

            // Counters are listed whatever usedOnly says.
            foreach (var counter in device.HighSpeedCounters)
            {
                section.Add(Describe(counter) + "  " + counter.Type + ", preset " + counter.Preset + ", " + counter.Thresholds.Count + " threshold(s)");
            }
        }

        private static string Describe(BasePlcObject io)
        {
            // Empty parts are dropped, so an I/O with only an address prints just the address.
            return string.Join("  ", new[] { io.Address, io.Symbol, io.Comment }.Where(t => !string.IsNullOrEmpty(t)));
        }

        private void FillProgram(ReportSection section, bool withInstructionList)
        {
            var software = this._project.SoftwareConfiguration;
            // The four task groups always print in this order; the option controls only whether
            // rung bodies are printed.
            this.FillPous(section, "Master task", software.MastPous, withInstructionList);
            this.FillPous(section, "Periodic task", software.PeriodicPous, withInstructionList);
            this.FillPous(section, "Events", software.EventPous, withInstructionList);
            this.FillPous(section, "Free POUs", software.FreePous, withInstructionList);
        }

        private void FillPous(ReportSection section, string task, IEnumerable<ProgramOrganizationUnits> pous, bool withInstructionList)
        {
            // The list is built once so the empty check and the loop use the same items.
            var list = pous.ToList();
            if (list.Count == 0)
            {
                // An empty group prints no heading.
                return;
            }

            section.Add(task, true);
            foreach (var pou in list)
            {
                var subroutine = pou as Subroutine;
                // Subroutines are titled by their LinkName, other POUs by index and name.
                section.Add(subroutine != null ? subroutine.LinkName : pou.PouIndex + " - " + pou.Name, true);
                if (pou is GrafcetPou)
                {
                    // A Grafcet POU becomes one diagram line and has no rungs listed.
                    section.Lines.Add(new ReportLine { Text = pou.Name, DiagramPou = pou });
                    continue;
                }

                var ilLadder = pou as IlLadderPou;
                if (ilLadder == null)
                {
                    // POUs that are neither Grafcet nor IL/Ladder keep only their heading.
                    continue;
                }

                foreach (RungEntity rung in ilLadder.RungEntities)
                {
                    // The rung title is added without the heading flag.
                    section.Add("Rung " + rung.RungIndex + (string.IsNullOrEmpty(rung.Name) ? string.Empty : " - " + rung.Name));
                    if (!string.IsNullOrEmpty(rung.Comment))
                    {
                        section.Add("    " + rung.Comment);
                    }

                    // A ladder rung is drawn; an instruction list rung is printed as text.
                    if (withInstructionList && rung.Language == LanguageType.Ladder && rung.LadderEntities.Count > 0)
                    {
                        // A ladder rung with no ladder elements falls through to its IL text, if
                        // any.
                        section.Lines.Add(new ReportLine { Text = rung.Name, DiagramRung = rung });
                    }
                    else if (withInstructionList && !string.IsNullOrEmpty(rung.IlCode))
                    {
                        // Splitting on both CRLF and LF handles either line ending;
                        // StringSplitOptions.None keeps blank lines, which print as indented empty
                        // lines.
                        foreach (var code in rung.IlCode.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
                        {
                            section.Add("    " + code);
                        }
                    }
                }
            }
        }
    }
}
