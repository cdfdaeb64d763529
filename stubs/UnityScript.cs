// Stand-in for the UnityScript runtime that Unity ships (UnityScript.Lang). Not its code.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array() { }
        public Array(params object[] items) : base(items) { }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

        // Writes an iterated value type back into its collection; the reference types here need nothing.
        public static void Update(IEnumerator enumerator, object newValue) { }
    }
}
