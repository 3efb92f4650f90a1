/*
 * A plain exception that carries only a message.
 */
namespace ixnotia.Util
{
    using System;

    public class ThrowFieldObject : Exception
    {
        public ThrowFieldObject(string strMessage) : base(strMessage)
        {
        }
    }
}
