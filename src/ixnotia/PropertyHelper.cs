/*
 * Finds T's public instance or static property by exact name, or returns null when there is none.
 */
namespace ixnotia.Util
{
    using System.Reflection;

    public static class PropertyHelper
    {
        public static PropertyInfo GetPropertyByFieldName<T>(string strFieldName)
        {
            return typeof(T).GetProperty(strFieldName);
        }
    }
}
