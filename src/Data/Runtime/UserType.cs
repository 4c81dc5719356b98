/*
 * Names the user types; Disabled, the only member, has value zero.
 */
namespace Lanvania.Data.Runtime
{
    public enum UserType
    {
        Disabled
    }
}
