/*
 * Turns an enum value into the text of its DescriptionAttribute for WPF bindings, or into the
 * member name when there is none. Any failure during lookup gives null, and ConvertBack always
 * returns an empty string.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace WelraVo.Cadastro.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-enum value makes this path throw, and the catch turns that into a
                // null result.
                var myEnum = (Enum)value;
                return GetEnumDescription(myEnum);
            }
            catch (Exception)
            {
                return null;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        private string GetEnumDescription(Enum enumObj)
        {
            // A value matching no single member, such as combined flags that ToString renders as
            // "A, B", makes GetField return null, so the next line throws and Convert returns
            // null.
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            DescriptionAttribute attrib = null;
            foreach (var at in attribArray)
            {
                if (at is DescriptionAttribute)
                {
                    attrib = at as DescriptionAttribute;
                }
            }
            if (attrib != null)
            {
                return attrib.Description;
            }
            return enumObj.ToString();
        }
    }
}
