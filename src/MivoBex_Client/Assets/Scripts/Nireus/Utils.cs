using System;

namespace Nireus
{
    public class Utils
    {
        //the game's web root, ending in "/", from the setting WEB_ROOT
        public static string getWebRoot()
        {
            // Null when WEB_ROOT is unset. No trailing "/" is added here.
            return Environment.GetEnvironmentVariable("WEB_ROOT");
        }
    }
}
