// Stand-in for UnityScript.Lang's runtime helpers that compiled UnityScript calls.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => obj is IEnumerable e ? e.GetEnumerator() : new[] { obj }.GetEnumerator();
		/// <summary>Writes a changed value type back into the collection; the scripts only walk objects, so there is nothing to write.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}
}
