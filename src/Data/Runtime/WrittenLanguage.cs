/*
 * Names the written languages; English, the only member, has value zero.
 */
namespace Lanvania.Data.Runtime
{
    public enum WrittenLanguage
    {
        English
    }
}
