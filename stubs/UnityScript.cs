// Stand-in for the UnityScript runtime that Unity ships (UnityScript.Lang). Not its code.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array() { }
        public Array(params object[] items) : base(items) { }
    }
}
