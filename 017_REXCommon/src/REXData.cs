/*
 * Data-kind extension object: the constructor sets DataTypeVal to Data, so saved headers carry the
 * full metadata block.
 */
namespace REX.Common
{
    using Autodesk.REX.Framework;

    public class REXData : REXExtensionData
    {
        // --------------------------
        public REXData( REXExtension Ext ) : base( Ext )
        // --------------------------
        {
            this.DataTypeVal = DataType.Data;
        }
    }
}
