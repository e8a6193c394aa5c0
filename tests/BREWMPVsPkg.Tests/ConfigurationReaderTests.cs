using System;
using System.IO;
using Xunit;
using Talvavan.BREWMPVsPkg;

namespace BREWMPVsPkg.Tests
{
    public class ConfigurationReaderTests
    {
        [Fact]
        public void ReadsAValue()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"a\" value=\"b\"/></appSettings></configuration>");
            Assert.Equal("b", new ConfigurationReader(path).GetValue("a"));
        }
    }
}
