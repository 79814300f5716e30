// Stand-in for Marshal.ReleaseComObject, compiled into the program: the Excel stand-in's objects are
// plain managed objects, not COM wrappers, so there is nothing to release.
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            return 0;
        }
    }
}
