using System;

namespace virtualsdt270.Base_Classes
{
    public class BLShared
    {
        /// <summary>
        /// Major version above 5 picks %PUBLIC%; older systems fall back to %ALLUSERSPROFILE%.
        /// </summary>
        public static string GetAllUsersPublicFolder()
        {
            if (System.Environment.OSVersion.Version.Major > 5) // Windows VISTA and later versions (this works for Win 10)
                return System.Environment.ExpandEnvironmentVariables("%PUBLIC%");
            else
                return System.Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%");

        }
    }
}
