using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// Finds the subroutines of the program and keeps the objects that call them (events) in step.
    /// </summary>
    public static class SubroutineHelper
    {
        /// <summary>
        /// Gets every subroutine of a program: periodic, event and free POUs.
        /// </summary>
        public static IEnumerable<Subroutine> AllSubroutines(SoftwareConfiguration configuration)
        {
            return configuration.PeriodicPous.Cast<Subroutine>().Concat(configuration.EventPous).Concat(configuration.FreePous);
        }

        /// <summary>
        /// Finds a subroutine by the name its callers use, in the given program or the current project's.
        /// </summary>
        public static Subroutine FindSubroutineByName(string name, SoftwareConfiguration configuration)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            configuration = configuration ?? SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration;
            return AllSubroutines(configuration).FirstOrDefault(s => s.LinkName == name);
        }

        /// <summary>
        /// Gets the devices of the current project: the controller and its extensions.
        /// </summary>
        public static IEnumerable<DeviceObject> Devices()
        {
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            return new DeviceObject[] { plc.Cpu }.Concat(plc.Extensions);
        }

        /// <summary>
        /// After a subroutine is renamed, makes the inputs and thresholds that called it by its former
        /// name call it by the new one.
        /// </summary>
        public static void UpdateSubroutineNameInLinkedObject(Subroutine subroutine)
        {
            var oldName = string.IsNullOrEmpty(subroutine.PreviousName) ? "SR" + subroutine.Number : subroutine.PreviousName;
            foreach (var device in Devices())
            {
                foreach (var input in device.DigitalInputs.Where(i => i.SubroutineNumber == oldName))
                {
                    input.SubroutineNumber = subroutine.LinkName;
                }

                foreach (var threshold in device.HighSpeedCounters.SelectMany(c => c.Thresholds).Where(t => t.SubroutineNumber == oldName))
                {
                    threshold.SubroutineNumber = subroutine.LinkName;
                }
            }
        }
    }
}
