/*
 * Holds fixed version and build strings as constants and derives formatted version strings from
 * them. BuildNumber joins Major, Minor and Release, AssemblyVersion and Version return it
 * unchanged, and FullBuildNumber appends Build to it, so editing those constants changes every
 * derived string.
 */
using System.Globalization;

namespace Tobii.Internal.BuildInfo
{
    /// <summary>
    /// VersionInfo is a static class to expose version, build number and revision info.
    /// </summary>
    internal static class VersionInfo
    {
        public const string Major = @"1";
        public const string Minor = @"8";
        public const string Release = @"0";
        public const string Build = @"5941";
        public const string Prefix = @"";
        public const string Postfix = @"";
        public const string BuildDate = @"2015-12-15";
        public const string BuildTime = @"14:00";
        public const string RevisionNumber = @"1f0fca15cc3d81deef3b5dc35a47d7a805dce8d0";
        public const string ChangeList = @"1f0fca15cc3d81deef3b5dc35a47d7a805dce8d0";
        public const string Platform = @"Win32";
        public const string Configuration = @"Release";
        public const string DeveloperBuildRevision = @"65534";
        /// <summary>
        /// BuildName is a separate literal and does not follow edits to the other constants.
        /// </summary>
        public const string BuildName = @"1.8.0.5941";

        public static string BuildNumber
        {
            // The invariant culture keeps the dotted output the same under any current culture;
            // the shown values give "1.8.0".
            get { return string.Format(CultureInfo.InvariantCulture, @"{0}.{1}.{2}", Major, Minor, Release); }
        }

        public static string AssemblyVersion
        {
            get { return BuildNumber; }
        }

        /// <summary>
        /// Appends Build as a fourth part, giving "1.8.0.5941" with the shown constants.
        /// </summary>
        public static string FullBuildNumber
        {
            // For example @"3.2.427.1":
            get { return string.Format(CultureInfo.InvariantCulture, @"{0}.{1}", BuildNumber, Build); }
        }

        public static bool IsDeveloperBuild
        {
            // An ordinal comparison of two constants: Build "5941" against DeveloperBuildRevision
            // "65534" gives false.
            get { return Build.Equals(DeveloperBuildRevision); }
        }

        public static string Version { get { return BuildNumber; } }
    }
}
