/*
 * Tests whether an enum value has every bit of a given flag set; a null value yields false, while
 * a null or undefined flag throws.
 */
using UnityEngine;
using System;
using System.Reflection;

public static class EnumExtensions {

	public static bool HasFlag(this Enum variable, Enum value)
	{
		if (variable == null)
		{
			return false;
		}

		if (value == null)
		{
			throw new ArgumentNullException("value");
		}

		if (!Enum.IsDefined(variable.GetType(), value))
		{
			throw new ArgumentException(string.Format("Enumeration type mismatch.  The flag is of type '{0}', was expecting '{1}'.", value.GetType(), variable.GetType()));
		}

		ulong num = Convert.ToUInt64(value);
		// Example: 5 & 4 gives 4, so true.
		return (Convert.ToUInt64(variable) & num) == num;
	}
    
}
