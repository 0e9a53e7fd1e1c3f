using System.Reflection;
using Tobii.Internal.BuildInfo;

// The version attributes come from VersionInfo: the three-part assembly version, and the build
// name as the file version.
[assembly: AssemblyVersion(VersionInfo.Major + "." + VersionInfo.Minor + "." + VersionInfo.Release)]
[assembly: AssemblyFileVersion(VersionInfo.BuildName)]
