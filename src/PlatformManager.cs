using System;
using System.Collections.Generic;
using System.IO;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// The Brew MP platforms installed. A Brew MP SDK keeps each platform version in a folder
    /// of its own, &lt;SDK root&gt;\&lt;version&gt;\platform, and BREWMP_PLATFORM names the platform
    /// folder of the version in use (projects include $(BREWMP_PLATFORM)\..\inc, test modules
    /// live in &lt;version&gt;\pvs\platform). The installed platforms are the versions beside it.
    /// </summary>
    public static class PlatformManager
    {
        public const string PlatformVariable = "BREWMP_PLATFORM";

        /// <summary>
        /// The versions of the SDK root that hold a platform folder, in order
        /// </summary>
        public static string[] GetAllPlatforms()
        {
            List<string> platforms = new List<string>();
            string sdkRoot = GetParentDirectory(GetParentDirectory(GetPlatformDirectory()));

            if (sdkRoot != string.Empty && Directory.Exists(sdkRoot))
            {
                foreach (string versionDir in Directory.GetDirectories(sdkRoot))
                {
                    if (Directory.Exists(Path.Combine(versionDir, "platform")))
                    {
                        platforms.Add(GetFolderName(versionDir));
                    }
                }
            }

            platforms.Sort(StringComparer.OrdinalIgnoreCase);
            return platforms.ToArray();
        }

        /// <summary>
        /// The version BREWMP_PLATFORM points into, empty when it is not set
        /// </summary>
        public static string GetDefaultPlatform()
        {
            return GetFolderName(GetParentDirectory(GetPlatformDirectory()));
        }

        private static string GetPlatformDirectory()
        {
            string platformDir = Environment.GetEnvironmentVariable(PlatformVariable);
            return (platformDir == null) ? string.Empty : platformDir.Trim().TrimEnd('\\', '/');
        }

        // Paths may be in Windows or POSIX form (Mono)
        private static string GetParentDirectory(string dir)
        {
            int index = dir.LastIndexOfAny(new char[] { '\\', '/' });
            return (index > 0) ? dir.Substring(0, index) : string.Empty;
        }

        private static string GetFolderName(string dir)
        {
            return dir.Substring(dir.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }
    }
}
