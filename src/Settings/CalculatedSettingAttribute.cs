using System;

namespace Lanvania.Common.Settings
{
    /// <summary>
    /// Members with this attribute will NOT be serialized.
    /// Users can use this attribute on properties that should NOT be serialized 
    /// </summary>
    public class CalculatedSettingAttribute: Attribute
    {
    }
}
