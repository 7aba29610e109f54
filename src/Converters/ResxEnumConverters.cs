/*
 * Three converters that differ only in the fixed resource prefix each one returns through
 * ResourcePrefix, which overrides a member of ComObjectTypeEnumConverterBase. Each prefix selects
 * a different group of resource keys in that base class.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class WriteReadVarObjectTypeEnumConverter : ComObjectTypeEnumConverterBase
    {        
        protected override string ResourcePrefix
        {
            get { return "FbWriteReadVar"; }
        }
    }

    public class WriteVarObjectTypeEnumConverter : ComObjectTypeEnumConverterBase
    {        
        protected override string ResourcePrefix
        {
            get { return "FbWriteVar"; }
        }
    }

    public class ReadVarObjectTypeEnumConverter : ComObjectTypeEnumConverterBase
    {        
        protected override string ResourcePrefix
        {
            get { return "FbReadVar"; }
        }
    }
}
