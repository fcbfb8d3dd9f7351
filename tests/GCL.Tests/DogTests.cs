/*
 * Tests the licence helpers in CDogControl: devinfo.fxse, devinfo.CheckSerial, the fingerprint
 * from devinfo.GetUnique2, and DogClass.CheckVaild. The fingerprint test rebuilds its expected
 * value from the host's own Ethernet adapters, so its result depends on the machine it runs on.
 */
using System.Linq;
using System.Net.NetworkInformation;
using CDogControl;
using Xunit;

namespace GCL.Tests
{
    public class DogTests
    {
        /// <summary>
        /// The cases expect a hyphen to become V, a space to become D, and the text to be repeated
        /// or cut to ten characters: " 12 34 " gives "D12D34D", which repeats to "D12D34DD12", and
        /// sixteen characters keep their last ten.
        /// </summary>
        [Theory]
        [InlineData("AB-C", "ABVCABVCAB")]
        [InlineData(" 12 34 ", "D12D34DD12")]
        [InlineData("0123456789ABCDEF", "6789ABCDEF")]
        public void FxseMakesTenCharacters(string serial, string expected)
        {
            Assert.Equal(expected, devinfo.fxse(serial));
        }

        [Fact]
        public void CheckSerialRejectsVirtualAdapters()
        {
            Assert.True(devinfo.CheckSerial("50560001AB"));
            Assert.False(devinfo.CheckSerial("1A2B3C4D5E"));
        }

        [Fact]
        public void MacFingerprintComesFromFirstUsableEthernetAdapter()
        {
            string expected = devinfonew.NoHD;
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet))
            {
                // Leading zero bytes are skipped, so an all-zero address gives "" and is passed
                // over, like an address starting 5056; NoHD stays as the expected value when no
                // adapter qualifies.
                string hex = string.Concat(nic.GetPhysicalAddress().GetAddressBytes().SkipWhile(b => b == 0).Select(b => b.ToString("X2")));
                if (hex != "" && !hex.StartsWith("5056")) { expected = hex; break; }
            }
            Assert.Equal(devinfo.fxse(expected), devinfo.GetUnique2());
        }

        [Fact]
        public void LicenceCheckRefusesWithTheMachineCode()
        {
            var dog = new DogClass();
            string message = dog.CheckVaild();
            Assert.NotEqual("", message);
            Assert.Contains(dog.MachineCode, message);
            dog.ExitApplication();
            Assert.NotEqual("", dog.CheckVaild());
        }
    }
}
