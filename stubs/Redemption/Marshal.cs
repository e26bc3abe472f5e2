// Stands in for System.Runtime.InteropServices.Marshal.ReleaseComObject (mscorlib) inside the PSTWriter assembly.
// Under Mono the real one throws for objects that are not COM objects, and the Redemption stand-in's objects are
// plain .NET objects: releasing one frees nothing, so the writer's release calls pass. Compiled into PSTWriter only
// (CS0436 is silenced there), where it takes precedence over mscorlib's Marshal.
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        /// <summary>Releases a reference; a managed stand-in object holds no COM reference count, so none remain.</summary>
        public static int ReleaseComObject(object o)
        {
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            return 0;
        }
    }
}
