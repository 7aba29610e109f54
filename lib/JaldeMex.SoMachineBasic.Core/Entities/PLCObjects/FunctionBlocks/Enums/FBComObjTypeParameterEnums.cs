using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// The kinds of object that the read/write variable communication blocks exchange; the string
    /// follows the block's resource prefix (FbReadVar, FbWriteVar, FbWriteReadVar) in the labels.
    /// </summary>
    public enum FBComObjTypeParameterEnums
    {
        [StringValue("ObjectTypeMW")]
        MW,

        [StringValue("ObjectTypeI")]
        I,

        [StringValue("ObjectTypeQ")]
        Q,

        [StringValue("ObjectTypeIW")]
        IW
    }
}
