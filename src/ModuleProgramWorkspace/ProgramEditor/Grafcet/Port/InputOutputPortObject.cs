/*
 * Pairs two lists of port Guids, one for inputs and one for outputs, exposed by reference so
 * callers read and modify the lists themselves.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public class InputOutputPortObject
    {
        private readonly List<Guid> _inputIdPorts;
        private readonly List<Guid> _outputIdPorts;

        public List<Guid> InputIdPorts
        {
            get
            {
                return _inputIdPorts;
            }
        }

        public List<Guid> OutputIdPorts
        {
            get
            {
                return _outputIdPorts;
            }
        }
    }
}
