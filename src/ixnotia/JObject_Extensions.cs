/*
 * Helpers over a Newtonsoft JObject with case-sensitive keys. GetStringValue gives the token's
 * ToString when the key is present, otherwise strDefault; ExistAttr tells whether the key exists.
 */
namespace ixnotia.Util
{
    using Newtonsoft.Json.Linq;

    public static class JObject_Extensions
    {
        public static string GetStringValue(this JObject jsnObject, string strKey, string strDefault)
        {
            JToken token;
            return jsnObject.TryGetValue(strKey, out token) ? token.ToString() : strDefault;
        }

        public static bool ExistAttr(this JObject jsnObject, string strKey)
        {
            return jsnObject.ContainsKey(strKey);
        }
    }
}
