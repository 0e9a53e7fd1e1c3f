/*
 * Checks the library's version attributes: the three-part assembly version reads back with a zero
 * revision, and the file version is the full build name.
 */
using System;
using System.Reflection;
using Tobii.UpdateService.Interface;
using Xunit;

namespace UpdateService.Tests
{
    public class VersionTests
    {
        [Fact]
        public void AssemblyCarriesVersionInfoVersions()
        {
            Assembly library = typeof(UpdateManager).Assembly;

            Assert.Equal(new Version(1, 8, 0, 0), library.GetName().Version);
            Assert.Equal("1.8.0.5941", library.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
        }
    }
}
