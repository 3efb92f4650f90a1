/*
 * Gives the Description text on T's public property strFieldName, or "" when it has none. An
 * unknown name throws, because GetCustomAttribute is handed null.
 */
namespace ixnotia.Util
{
    using System.ComponentModel;
    using System.Reflection;

    public static class AttributeHelper
    {
        public static string GetFieldRemark<T>(string strFieldName)
        {
            DescriptionAttribute attribute = PropertyHelper.GetPropertyByFieldName<T>(strFieldName).GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? "";
        }
    }
}
