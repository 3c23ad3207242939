/*
 * Writes an exception's message, without its stack trace, to standard error through one shared
 * static instance.
 */
using System;

namespace UtilityClassLibrary
{
    public class Logger
    {
        public static Logger LOGGER = new Logger();

        public void HandleException(Exception e)
        {
            Console.Error.WriteLine(e.Message);
        }
    }
}
