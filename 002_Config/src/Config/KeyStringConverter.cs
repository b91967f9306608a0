/*
 * Converts between a Key and its name in either direction. A string is parsed to a Key, a Key
 * becomes its name, and any other value throws ArgumentException.
 */
using System;
using System.Windows.Data;
using System.Windows.Input;

namespace Moe_Dun2.Config
{
	sealed class KeyStringConverter : IValueConverter
	{
		/// <summary>
		///	Keyを文字列表示に変化する
		/// </summary>
		/// <param name="value">対象がKeyと文字列</param>
		/// <returns>変化後の値</returns>
		public object Convert(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			if(value is string)
			{
				return (Key)Enum.Parse(typeof(Key), value.ToString());
			}
			else if(value is Key)
			{
				return value.ToString();
			}

			throw new ArgumentException();
		}

		public object ConvertBack(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			Console.WriteLine(culture);
			// Reuses Convert, so the runtime type of the value picks the direction and targetType
			// is ignored.
			return Convert(value, targetType, parameter, culture);
		}
	}
}
