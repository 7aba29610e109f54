/*
 * Builds a small project for the monitoring tests and installs it as the shared current project,
 * returning it so callers can add symbols, POUs or objects.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    internal static class ProgramSamples
    {
        /// <summary>A current project with one master POU holding rungs of the given IL code.</summary>
        public static SoMachineBasicProject ProjectWithRungs(params string[] rungs)
        {
            var project = new SoMachineBasicProject();
            // The master POU is a FreePou named Main; callers rename it or replace it at index 0.
            var pou = new FreePou { Name = "Main" };
            // Each string becomes one rung, in order, so no arguments give a POU without rungs and
            // an empty string gives a rung with empty code.
            foreach (var code in rungs)
            {
                pou.RungEntities.Add(new RungEntity { IlCode = code });
            }

            project.SoftwareConfiguration.MastPous.Add(pou);
            // Controllers and validators read the singleton's project, so each call replaces
            // whatever an earlier test left there.
            SoMachineBasicContext.Instance.CurrentProject = project;
            return project;
        }
    }
}
