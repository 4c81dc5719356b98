using Lanvania.Data.Runtime;

namespace Lanvania.Common.Configuration
{
    /// <summary>
    /// Configuration that names the default language.
    /// </summary>
    public interface ILocalizeConfig
    {
        WrittenLanguage DefaultLanguage { get; }
    }
}
