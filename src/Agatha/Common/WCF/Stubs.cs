/*
 * Declares an empty public class named Stubs in this namespace.
 */
namespace Agatha.Common.WCF
{
    public class Stubs
    {
    }
}
