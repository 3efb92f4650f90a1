/*
 * IsTrue returns the value unchanged and IsFalse returns its negation.
 */
namespace ixnotia.Util
{
    public static class Bool_Extensions
    {
        public static bool IsTrue(this bool bValue)
        {
            return bValue;
        }

        public static bool IsFalse(this bool bValue)
        {
            return !bValue;
        }
    }
}
