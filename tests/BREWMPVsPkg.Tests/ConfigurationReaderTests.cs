/*
 * Checks how ConfigurationReader turns one appSettings entry into a value. A plain value comes
 * back as written, $(NAME) is replaced by the environment variable of that name, and a leading .\
 * resolves against the package folder. A key that is absent, or a value with an unclosed $( ),
 * throws ArgumentOutOfRangeException whose ParamName is E_InvalidKey followed by the key.
 */
using System;
using System.IO;
using Xunit;
using Talvavan.BREWMPVsPkg;

namespace BREWMPVsPkg.Tests
{
    public class ConfigurationReaderTests
    {
        /// <summary>
        /// Writes a config with the single entry into a fresh temporary folder and reads the key
        /// back while the folder still exists, so each test sees only its own entry.
        /// </summary>
        static string Read(string key, string value)
        {
            using (TempFolder dir = new TempFolder())
            {
                string config = dir.Write("vsplugin.config", "<?xml version=\"1.0\"?><configuration><appSettings>" +
                    "<add key=\"" + key + "\" value=\"" + value + "\"/></appSettings></configuration>");
                return new ConfigurationReader(config).GetValue(key);
            }
        }

        [Fact]
        public void ReadsAValue()
        {
            Assert.Equal("http://example.com/", Read("a", "http://example.com/"));
        }

        [Fact]
        public void ExpandsAnEnvironmentVariable()
        {
            // The variable is set in this process only, which is where the reader looks it up; its
            // value is joined with the rest, so \sdk plus \bin\tool.exe gives \sdk\bin\tool.exe.
            Environment.SetEnvironmentVariable("BREWMPTEST_SDK", "\\sdk");
            Assert.Equal("\\sdk\\bin\\tool.exe", Read("a", "$(BREWMPTEST_SDK)\\bin\\tool.exe"));
        }

        [Fact]
        public void DotBackslashIsThePackageFolder()
        {
            // Only existence is asserted, so the test holds wherever the package folder happens to
            // be.
            Assert.True(File.Exists(Read("a", ".\\BREWMPVsPkg.dll")));
        }

        // StandardCmdHandler and RunTargetManager catch it to tell that the config names no tool.
        [Fact]
        public void UnknownKeyThrowsInvalidKey()
        {
            using (TempFolder dir = new TempFolder())
            {
                string config = dir.Write("c.config", "<?xml version=\"1.0\"?><configuration><appSettings/></configuration>");
                ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => new ConfigurationReader(config).GetValue("nokey"));
                Assert.Equal(Resources.E_InvalidKey + "nokey", e.ParamName);
            }
        }

        [Fact]
        public void UnclosedVariableThrowsInvalidKey()
        {
            // With no closing parenthesis the failure names the key k, the same way an unknown key
            // does.
            ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => Read("k", "$(BREWMPTEST_SDK\\x"));
            Assert.Equal(Resources.E_InvalidKey + "k", e.ParamName);
        }
    }
}
