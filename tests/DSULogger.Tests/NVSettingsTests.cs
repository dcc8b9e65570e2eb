/*
 * Checks NVSettings round trips in a scratch subkey, TestSettings, under the application's user
 * registry data, which Dispose deletes after each test. String, bool and int values read back as
 * written, and a float of 3.7 read through ReadInt gives 3. Reads of a name never written return
 * false and hand back the given default.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DSULogger.Tests
{
    public class NVSettingsTests : IDisposable
    {
        private readonly NVSettings _settings = new NVSettings("TestSettings");

        public void Dispose()
        {
            // Passing false lets the delete pass quietly when the subkey was never created.
            Application.UserAppDataRegistry.DeleteSubKeyTree("TestSettings", false);
        }

        [Fact]
        public void WrittenValuesReadBackAndMissingGiveDefaults()
        {
            Assert.True(_settings.WriteString("HostName", "dsu-host"));
            Assert.True(_settings.WriteBool("IsEthernet", false));
            Assert.True(_settings.WriteInt("Count", 42));
            Assert.True(_settings.WriteSingle("Fraction", 3.7f));

            string host;
            bool isEthernet;
            int count, fraction, missingInt;
            Assert.True(_settings.ReadString("HostName", out host, "default"));
            Assert.Equal("dsu-host", host);
            Assert.True(_settings.ReadBool("IsEthernet", out isEthernet, true));
            Assert.False(isEthernet);
            Assert.True(_settings.ReadInt("Count", out count, 0));
            Assert.Equal(42, count);
            Assert.True(_settings.ReadInt("Fraction", out fraction, 0));
            Assert.Equal(3, fraction);

            Assert.False(_settings.ReadString("Missing", out host, "default"));
            Assert.Equal("default", host);
            Assert.False(_settings.ReadInt("Missing", out missingInt, 7));
            Assert.Equal(7, missingInt);
        }
    }
}
