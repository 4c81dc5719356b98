/*
 * Pairs a raw string setting value with its SimpleType; CopySimpleValue copies both, the type
 * through CopySimpleType, and throws if Type is null.
 */
namespace Lanvania.Common.Settings.Data
{
    public class SimpleValue : Value
    {
        public SimpleType Type { get; set; }
        public string Value { get; set; }


        public override Value Copy()
        {
            return CopySimpleValue();
        }

        public SimpleValue CopySimpleValue()
        {
            return new SimpleValue
                       {
                           Value = this.Value, 
                           Type = this.Type.CopySimpleType()
                       };
        }
    }
}
