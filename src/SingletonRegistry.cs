using System;
using System.Collections;

namespace Torrimex.Navsuite.SingletonManagement
{
	/// <summary>
	/// Keeps the instantiation state of each singleton type.
	/// </summary>
	public static class SingletonRegistry
	{
		static Hashtable _States = new Hashtable();
		public static void SetInstantiationState(Type type, InstantiationState state)
		{
			_States[type] = state;
		}
	}
}
