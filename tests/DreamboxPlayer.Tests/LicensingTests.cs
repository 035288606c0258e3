using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Licensing;
using Xunit;
using static DreamboxPlayer.Tests.Reach;

namespace DreamboxPlayer.Tests
{
    /// <summary>
    /// Empty type whose only job is to carry the attribute, so LicenseManager asks
    /// KeyedLicenseProvider about it.
    /// </summary>
    [LicenseProvider(typeof(KeyedLicenseProvider))]
    public class Licensed
    {
    }

    public class LicensingTests
    {
        /// <summary>
        /// The math helpers are non-public and nested, so they are reached by reflection; Call with
        /// a Type invokes them statically.
        /// </summary>
        private static readonly Type Math = typeof(KeyedLicenseProvider).GetNestedType("LargeInteger", BindingFlags.NonPublic).GetNestedType("LargeIntegerMath", BindingFlags.NonPublic);

        /// <summary>
        /// A LargeInteger from its digits, most significant first.
        /// </summary>
        private static object Number(params uint[] digits)
        {
            // Number starts at zero and shifts left 32 bits before adding each digit: Number(1,
            // 13) is 2^32 + 13.
            object value = Call(Math, "WrapUnsigned", 0u);
            foreach (uint digit in digits)
            {
                value = Call(Math, "CombineWithUnsigned", Call(Math, "LeftShiftBox", value, 32), digit);
            }
            return value;
        }

        private static uint[] Digits(object value)
        {
            // Only the first ayz entries of aza count. They come least significant first, the
            // reverse of Number's order.
            return Get<uint[]>(value, "aza").Take((int)Get<uint>(value, "ayz")).ToArray();
        }

        [Fact]
        public void WithoutAValidKeyNoLicenceIsGiven()
        {
            Assert.False(LicenseManager.IsValid(typeof(Licensed)));
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(Licensed)));
            // The provider looks for the type's full name plus ".lic" in the assembly folder. A
            // well-formed 32-digit hex key and non-hex text must both be rejected.
            string keyFile = Path.Combine(Path.GetDirectoryName(typeof(Licensed).Assembly.Location), typeof(Licensed).FullName + ".lic");
            foreach (string forged in new[] { "0123456789ABCDEF0123456789ABCDEF", "not hex" })
            {
                File.WriteAllText(keyFile, forged);
                Assert.False(LicenseManager.IsValid(typeof(Licensed)));
            }
            File.Delete(keyFile);
        }

        [Fact]
        public void MultiplyAccumulateCarriesAcrossDigits()
        {
            uint[] product = new uint[3];
            // (2^64 − 1)(2^32 − 1) = 2^96 − 2^64 − 2^32 + 1, which is 1, FFFFFFFF, FFFFFFFE from
            // the lowest digit up.
            Call(Math, "MultiplyAccumulate", new uint[] { 0xFFFFFFFF, 0xFFFFFFFF }, 0, 2, new uint[] { 0xFFFFFFFF }, 0, 1, product, 0, 3);
            Assert.Equal(new uint[] { 1, 0xFFFFFFFF, 0xFFFFFFFE }, product);
            // (2^64 − 1)(16·2^32 + 15) = 16·2^96 + 15·2^64 − 16·2^32 − 15. Borrowing gives
            // FFFFFFF1, FFFFFFEF, 14, 16.
            Assert.Equal(new uint[] { 0xFFFFFFF1, 0xFFFFFFEF, 14, 16 }, Digits(Call(Math, "MultiplyBoxes", Number(0xFFFFFFFF, 0xFFFFFFFF), Number(0x10, 0xF))));
        }

        [Fact]
        public void TheGcdWorksOnSmallAndLargeNumbers()
        {
            // 48 and 18 give 6. 12·2^64 and 18·2^32 give 6·2^32, which is the digits {0, 6}.
            Assert.Equal(new uint[] { 6 }, Digits(Call(Math, "ModularExponent", Number(48), Number(18))));
            Assert.Equal(new uint[] { 0, 6 }, Digits(Call(Math, "ModularExponent", Number(12, 0, 0), Number(18, 0))));
        }

        [Fact]
        public void InversesExistOnlyForCoprimeNumbers()
        {
            // 3·4 = 12 ≡ 1 mod 11. 4 and 8 share the factor 4, so 0 means no inverse exists.
            Assert.Equal(4u, Call(Math, "ComputeModularInverse", Number(3), 11u));
            Assert.Equal(0u, Call(Math, "ComputeModularInverse", Number(4), 8u));
            Assert.Equal(new uint[] { 4 }, Digits(Call(Math, "ModularPowerWithContext", Number(3), Number(11))));
            // A two-digit modulus, 2^32 + 13. The inverse is checked by 3·inverse mod modulus = 1.
            object modulus = Number(1, 13);
            object inverse = Call(Math, "ModularPowerWithContext", Number(3), modulus);
            Assert.Equal(new uint[] { 1 }, Digits(Call(Math, "RemainderBox", Call(Math, "MultiplyBoxes", inverse, Number(3)), modulus)));
            // 6 and 2^32 + 14 are both even, so no inverse exists and ArithmeticException is
            // thrown.
            Assert.Throws<ArithmeticException>(() => Call(Math, "ModularPowerWithContext", Number(6), Number(1, 14)));
        }

        [Fact]
        public void DivisionGivesQuotientAndRemainder()
        {
            // The result is {quotient, remainder}: 5·2^64 + 7 divided by 2^32 gives 5·2^32,
            // remainder 7.
            object[] divided = (object[])Call(Math, "CopyArray", Number(5, 0, 7), Number(1, 0));
            Assert.Equal(new uint[] { 0, 5 }, Digits(divided[0]));
            Assert.Equal(new uint[] { 7 }, Digits(divided[1]));
            // 2^32 mod 13 = 9, since 2^12 ≡ 1 and 2^32 ≡ 2^8 = 256 = 19·13 + 9.
            Assert.Equal(9u, Call(Math, "RemainderUnsigned", Number(1, 0), 13u));
        }

        [Fact]
        public void ThePurchasePageOpensWithTheHardwareId()
        {
            string log = Path.GetTempFileName();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The stubs folder goes first on PATH, ":"-separated, so the browser found there is
            // the logging one. PATH is restored after the launch.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Box.Root, "stubs") + ":" + path);
            Environment.SetEnvironmentVariable("BROWSER_LOG", log);
            ConfigStorage.MainForm form = new ConfigStorage.MainForm();
            Call(form, "OpenPurchasePage", null, EventArgs.Empty);
            // Gives the launched browser time to write its log line.
            System.Threading.Thread.Sleep(500);
            Environment.SetEnvironmentVariable("PATH", path);
            string hardwareId = form.BuildLaunchArguments();
            Assert.Matches("^[0-9A-F]{40}$", hardwareId);
            // The logged argument ends directly with the 40-digit hardware id.
            Assert.Equal("browser: akp01312" + hardwareId + "\n", File.ReadAllText(log));
            File.Delete(log);
            form.Dispose();
        }
    }
}
