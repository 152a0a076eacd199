// Working replacement for the maker's enum helper.
using System;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Converts text to an enum value by its name, in any case.
    /// </summary>
    public class EnumHelper : IEnumHelper
    {
        /// <summary>
        /// Null or empty text gives the default and true; a defined name of T gives its value and
        /// true; anything else gives the default and false.
        /// </summary>
        public bool ConvertToEnum<T>(String value, T defaultValue, out T result) where T : struct, Enum
        {
            result = defaultValue;
            if (String.IsNullOrEmpty(value))
            {
                return true;
            }

            String name = Array.Find(Enum.GetNames<T>(), n => String.Equals(n, value, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                return false;
            }

            result = Enum.Parse<T>(name);
            return true;
        }
    }
}
