/*
 * Writes lines to the console, optionally in a colour named by a string matched to ConsoleColor
 * without regard to case. An unknown name keeps the current colour, and the previous colour is
 * restored after each line. DebugInfo prints an exception in red, Print giving only the message
 * and TracePrint the full text with stack trace. ReleaseInfo.TracePrint writes the full text,
 * uncoloured, to standard error.
 */
namespace ixnotia.Util
{
    using System;

    public static class DebugInfo
    {
        public static void Write(string strText, string strColour)
        {
            ConsoleColor colour;
            ConsoleColor oldColour = Console.ForegroundColor;
            if (Enum.TryParse(strColour, true, out colour))
            {
                Console.ForegroundColor = colour;
            }
            Console.WriteLine(strText);
            Console.ForegroundColor = oldColour;
        }

        public static void WriteRed(string strText)
        {
            Write(strText, "red");
        }

        public static void WriteYellow(string strText)
        {
            Write(strText, "yellow");
        }

        public static void Print(Exception exception)
        {
            WriteRed(exception.Message);
        }

        public static void TracePrint(Exception exception)
        {
            WriteRed(exception.ToString());
        }
    }

    public static class ReleaseInfo
    {
        public static void TracePrint(Exception exception)
        {
            Console.Error.WriteLine(exception.ToString());
        }
    }
}
