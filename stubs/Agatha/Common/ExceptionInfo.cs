// Stand-in for two types of the Agatha request/response layer, which no package registry serves.
// Only what Response needs: the types themselves, and a None member so that a Response that
// carries no exception still serializes.
namespace Agatha.Common
{
    public class ExceptionInfo
    {
    }

    public enum ExceptionType
    {
        None
    }
}
