// Stand-in for the script runtime that converted UnityScript files call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>A list of any values, usable with a collection initializer.</summary>
    public class Array : List<object> { }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();
    }
}
