/*
 * Inspector attribute that stores a base type given at construction, readable through BaseType.
 */
using UnityEngine;
using System;

namespace Utils {

	public class WeakResourceAttribute : PropertyAttribute {

		public Type BaseType{ get; private set; }

		public WeakResourceAttribute(Type baseType) {
			this.BaseType = baseType;
		}
	}
}
