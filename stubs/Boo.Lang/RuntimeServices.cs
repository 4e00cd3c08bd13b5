// Stand-in for the Boo runtime's RuntimeServices (Boo.Lang.Runtime), written from the game's calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	/// <summary>The late-bound conversions, comparisons and operators that compiled UnityScript calls.</summary>
	public static class RuntimeServices
	{
		/// <summary>
		/// Converts value to toType where it can: null stays null, an instance of toType is returned
		/// as is, a built-in array becomes a UnityScript Array, a number becomes another number type.
		/// Anything else is returned unchanged, so the caller's cast decides.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType == null)
				return value;
			if (toType.IsInstanceOfType(value))
				return value;
			if (toType == typeof(UnityScript.Lang.Array))
			{
				System.Array array = value as System.Array;
				if (array != null)
					return (UnityScript.Lang.Array)array;
				return value;
			}
			if (IsNumber(value) && IsNumericType(toType))
				return Convert.ChangeType(value, toType, CultureInfo.CurrentCulture);
			return value;
		}

		/// <summary>An Int32 as is; any other IConvertible through ToInt32; otherwise a plain unboxing cast.</summary>
		public static int UnboxInt32(object value)
		{
			if (value is int)
				return (int)value;
			IConvertible convertible = value as IConvertible;
			if (convertible != null)
				return convertible.ToInt32(CultureInfo.CurrentCulture);
			return (int)value;
		}

		/// <summary>
		/// Boo's ==: the same reference (or both null) is equal; two numbers compare by value across
		/// types (0 == 0.0); otherwise Equals. Null-safe.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (lhs == null || rhs == null)
				return false;
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsIntegral(lhs) && IsIntegral(rhs))
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			}
			return lhs.Equals(rhs);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		/// <summary>
		/// The late-bound binary operator. Only "op_Addition" is used: if either side is a string the
		/// two are concatenated (null as ""); two numbers are added in the wider of their types.
		/// </summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName != "op_Addition")
				throw new NotSupportedException("Operator " + operatorName + " is not supported");
			if (lhs is string || rhs is string)
				return string.Concat(lhs, rhs);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is double || rhs is double)
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				if (lhs is float || rhs is float)
					return Convert.ToSingle(lhs, CultureInfo.InvariantCulture) + Convert.ToSingle(rhs, CultureInfo.InvariantCulture);
				if (lhs is decimal || rhs is decimal)
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) + Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				if (lhs is long || rhs is long || lhs is ulong || rhs is ulong || lhs is uint || rhs is uint)
					return Convert.ToInt64(lhs, CultureInfo.InvariantCulture) + Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
				return Convert.ToInt32(lhs, CultureInfo.InvariantCulture) + Convert.ToInt32(rhs, CultureInfo.InvariantCulture);
			}
			throw new InvalidOperationException("Cannot add " + TypeName(lhs) + " and " + TypeName(rhs));
		}

		private static string TypeName(object value)
		{
			return value == null ? "null" : value.GetType().FullName;
		}

		private static bool IsNumber(object value)
		{
			return value != null && IsNumericType(value.GetType());
		}

		private static bool IsIntegral(object value)
		{
			TypeCode code = Type.GetTypeCode(value.GetType());
			return IsNumericType(value.GetType()) && code != TypeCode.Single && code != TypeCode.Double && code != TypeCode.Decimal;
		}

		private static bool IsNumericType(Type type)
		{
			if (type.IsEnum)
				return false;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}
	}
}
