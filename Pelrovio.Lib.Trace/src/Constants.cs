/*
 * Declares an empty public class with no members or behavior.
 */
namespace Pelrovio.Lib.Trace
{
    public class Constants
    {
    }
}
