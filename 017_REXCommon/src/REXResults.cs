/*
 * Results-kind extension object: setting DataTypeVal to Results makes SaveHeader write only the
 * two version ints.
 */
namespace REX.Common
{
    using Autodesk.REX.Framework;

    public class REXResults : REXExtensionData
    {
        // --------------------------
        public REXResults( REXExtension Ext ) : base( Ext )
        // --------------------------
        {
            this.DataTypeVal = DataType.Results;
        }
    }
}
