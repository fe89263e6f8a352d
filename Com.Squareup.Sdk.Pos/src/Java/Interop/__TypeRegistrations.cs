/*
 * Registers Java-to-managed type lookups with the runtime; both lists passed here are empty, so
 * nothing is added.
 */
using System;

namespace Java.Interop {
	class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
				System.Array.Empty<string> (),
				System.Array.Empty<global::System.Converter<string, global::System.Type>> ());
		}

		/// <summary>
		/// Returns null when no mapping exists for javaType; otherwise it loads the mapped managed
		/// type by name.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			string mapping = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			if (mapping == null)
				return null;
			return System.Type.GetType (mapping);
		}
	}
}
