using System;
using RenveNex;
using Xunit;

namespace Desktop.Tests
{
    public class ControlSettingsTests
    {
        [Fact]
        public void AControlPropertyIsKeptEncryptedAndReadBack()
        {
            Assert.False(ControlSettings.GetControlProperty("never set " + Guid.NewGuid(), out int missing));
            Assert.Equal(0, missing);

            int stored = Environment.TickCount;
            Assert.True(ControlSettings.SetControlProperty("Desktop.Tests.BackColor", stored));
            Assert.True(ControlSettings.GetControlProperty("Desktop.Tests.BackColor", out int value));
            Assert.Equal(stored, value);
        }
    }
}
