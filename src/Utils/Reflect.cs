/*
 * Finds concrete classes in the assembly that contains Reflect that can be assigned to a given
 * type. It returns them either as Type objects or as full type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Utils {
	public static class Reflect {

		/// <summary>
		/// Get all the types that are inherited from a given type. This will only return the types thats not
		/// interfaces or abstract. It will not return something that is, or inherited from the given type.
		/// </summary>
		/// <typeparam name="T">The requested baseType</typeparam>
		/// <param name="checkInterfaces">Check if the type has and interface that matches that baseType</param>
		/// <returns>A list of affected types</returns>
		public static IEnumerable<Type> AllTypesFrom<T>(bool checkInterfaces = false) {
			return AllTypesFrom (typeof(T), checkInterfaces);
		}

		/// <summary>
		/// Get all the types that are inherited from a given type. This will only return the types thats not
		/// interfaces or abstract. It will not return something that is, or inherited from the given type.
		/// </summary>
		/// <param name="type">The requested baseType</param>
		/// <param name="checkInterfaces">Check if the type has and interface that matches that baseType</param>
		/// <returns>A list of affected types</returns>
		public static IEnumerable<Type> AllTypesFrom(Type type, bool checkInterfaces = false) {
			// Only this one assembly is scanned, so types from other assemblies are never
			// returned.
			Assembly assembly = Assembly.GetAssembly (typeof(Reflect));
			// A type qualifies when it is neither an interface nor abstract, is not the given
			// type, and the given type is assignable from it or, with checkInterfaces, from one of
			// its interfaces. For base Animal, concrete Dog : Animal is returned, while abstract
			// Pet : Animal and Animal itself are not. The query is deferred, so every enumeration
			// calls GetTypes again.
			return from t in assembly.GetTypes()
				where !t.IsInterface && !t.IsAbstract && t != type && ((checkInterfaces && t.GetInterfaces().Any(x => type.IsAssignableFrom(x))) || type.IsAssignableFrom(t))
				select t;
		}

		/// <summary>
		/// Get all the types that are inherited from a given type. This will only return the types thats not
		/// interfaces or abstract. It will not return something that is, or inherited from the given type. The best
		/// thing to do is to save this output somewhere since it will no longer be used but strings
		/// </summary>
		/// <typeparam name="T">The requested baseType</typeparam>
		/// <param name="checkInterfaces">Check if the type has and interface that matches that baseType</param>
		/// <returns>A list of affected types</returns>
		public static IEnumerable<string> AllTypeStringsFrom<T>(bool checkInterfaces = false) {
			return AllTypeStringsFrom (typeof (T), checkInterfaces);
		}

		/// <summary>
		/// Get all the types that are inherited from a given type. This will only return the types thats not
		/// interfaces or abstract. It will not return something that is, or inherited from the given type. The best
		/// thing to do is to save this output somewhere since it will no longer be used but strings
		/// </summary>
		/// <param name="type">The requested baseType</param>
		/// <param name="checkInterfaces">Check if the type has and interface that matches that baseType</param>
		/// <returns>A list of affected types</returns>
		public static IEnumerable<string> AllTypeStringsFrom(Type type, bool checkInterfaces = false) {

			// Enumerating here runs the scan once and keeps the names in a list, so the result can
			// be read many times without another scan.
			IEnumerable<Type> types = AllTypesFrom (type, checkInterfaces);
			List<string> names = new List<string>();
			foreach (Type t in types) {
				names.Add (t.FullName);
			}

			return names;
		}
	}
}
