using System.IO;
using Autodesk.REX.Framework;
using REX.API.Reinforcement;
using Xunit;

namespace REX.Tests
{
    // 012: reinforcement settings written to a stream and read back, also through a context.
    public class ReinforcementTests
    {
        static ReinforcementSettings Sample()
        {
            var settings = new ReinforcementSettings { ReinfCode = "EN1992", LongSteelName = "B500B", LongSteelStrength = 500, TranSteelName = "B500A", FormworkOnly = true, ClosestDiam = true };
            settings.Levels.Add("Level 1");
            settings.REXdiams.AddRange(new[] { 8.0, 12.0 });
            settings.RsaBarSteel.Add("B500");
            return settings;
        }

        [Fact]
        public void SettingsTravelThroughAContext()
        {
            var context = new REXContext();
            Assert.True(Sample().Write(ref context));
            Assert.True(Sample().Write(ref context));
            var read = new ReinforcementSettings();
            Assert.True(read.Read(ref context));
            Assert.Equal("EN1992", read.ReinfCode);
            Assert.Equal(new[] { "Level 1" }, read.Levels);
            Assert.Equal(new[] { 8.0, 12.0 }, read.REXdiams);
            Assert.Equal(new[] { "B500" }, read.RsaBarSteel);
            Assert.True(read.FormworkOnly);
        }

        [Fact]
        public void SetCopiesAndMissingOrShortDataIsRefused()
        {
            var copy = new ReinforcementSettings();
            copy.Set(Sample());
            Assert.Equal("B500B", copy.LongSteelName);
            Assert.Equal(500, copy.LongSteelStrength);
            Assert.True(copy.ClosestDiam);

            var context = new REXContext();
            Assert.False(new ReinforcementSettings().Read(ref context));
            var shortStream = new MemoryStream(new byte[] { 3, 0, 0, 0 });
            Assert.False(new ReinforcementSettings().Read(ref shortStream));
        }

        [Fact]
        public void AnOlderStreamIsReadByItsOwnVersion()
        {
            var stream = new MemoryStream();
            var wr = new BinaryWriter(stream);
            wr.Write(1); wr.Write("EN1992");
            for (int n = 0; n < 4; n++) wr.Write(0);
            wr.Write(true); wr.Write("B500B"); wr.Write(500.0);
            wr.Write(true); wr.Write("B500A"); wr.Write(435.0);
            wr.Write(false); wr.Write(false); wr.Write(false); wr.Write(false); wr.Write("");
            wr.Write(1); wr.Write(12.0); wr.Write(0);
            var read = new ReinforcementSettings();
            Assert.True(read.Read(ref stream));
            Assert.Equal("B500A", read.TranSteelName);
            Assert.Equal(new[] { 12.0 }, read.REXdiams);
        }
    }
}
