/*
 * Passes text to Debug.WriteLine, which runs only in builds where DEBUG is defined.
 */
using System.Diagnostics;

namespace UtilityClassLibrary
{
    public class QPDebug
    {
        public static void WriteLine(string sTxt)
        {
            Debug.WriteLine(sTxt);
        }
    }
}
