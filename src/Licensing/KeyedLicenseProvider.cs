/*
 * Grants a component licence only when a key file matches this machine. GetLicense builds a
 * hardware id and reads the hex key stored beside the licensed type's assembly. IsSigned accepts
 * the key only when raising it to the public exponent modulo the embedded modulus gives the
 * SHA-256 digest of that id. ParseHex turns the modulus, the digest and the key into LargeInteger
 * values, and a bad hex digit in the key makes the check fail. aoo hashes a chosen set of machine
 * facts into a hex id, and KeyedLicense carries the accepted id as its key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Text;

namespace Licensing
{
    [DesignTimeVisible(false)]
    internal partial class KeyedLicenseProvider : LicenseProvider
    {
        // Constants
        private const double RecipTwoTo31 = 4.656612873077393e-10;
        private const double RecipTwoTo32 = 2.3283064365386963e-10;
        private const uint SeedConstantA = 842502087u;
        private const uint SeedConstantB = 3579807591u;
        private const uint SeedConstantC = 273326509u;
        private const uint BitMask30 = 1073741824u;
        private const uint BitMask31 = 2147483648u;
        private const uint StateFlagOne = 1;
        private const uint StateFlagTwo = 2;
        private const uint ModeOne = 1;
        private const uint ModeTwo = 2;
        private const uint ModeThree = 3;
        private const uint ModeFour = 4;

        // Static object fields
        internal static object CachedObjectA;
        internal static object CachedObjectB;
        private static object LockObjectA;
        private static object LockObjectB;
        private static bool LockTakenA;
        private static bool LockTakenB;
        internal static object SharedStateObject;

        // Instance fields
        private uint StateWordOne;
        private uint StateWordTwo;
        private uint StateWordThree;
        private uint StateWordFour;
        private uint StateWordFive;
        private uint StateWordSix;

        // More static fields
        internal static object ValueCacheA;
        internal static object ValueCacheB;
        internal static object ValueCacheC;
        private static object ValueLockC;
        internal static object ValueCacheD;
        internal static object ValueCacheE;
        private static object ValueLockE;
        private static bool FlagOne;
        private static object HolderOne;
        private static bool FlagTwo;
        private static object HolderTwo;
        private static bool FlagThree;
        private static object HolderThree;
        private static bool FlagFour;
        private static object HolderFour;
        private static bool FlagFive;
        private static object HolderFive;
        private static bool FlagSix;
        private static object HolderSix;
        private static bool FlagSeven;

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(IntPtr p0, [MarshalAs(UnmanagedType.Bool)] bool p1);

        /// <summary>
        /// p2 is the capacity of the StringBuilder buffer in characters, marshalled as a four-byte
        /// unsigned value.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
        public static extern UInt32 GetModuleFileName([In] IntPtr p0, [Out] StringBuilder p1, [In, MarshalAs(UnmanagedType.U4)] int p2);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "TerminateProcess")]
        internal static extern bool TerminateProcess([In] IntPtr p0, [In] int p1);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "GetCurrentProcess")]
        internal static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32", SetLastError = true, EntryPoint = "GetFileSize")]
        private static extern uint GetFileSize([In] uint p0, [In, Out] IntPtr p1);

        [DllImport("kernel32", SetLastError = true, EntryPoint = "ReadFile")]
        private static extern uint ReadFile(
            [In] uint p0,
            [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 2)] byte[] p1,
            [In] uint p2,
            ref uint p3,
            [In, Out] IntPtr p4);

        /// <summary>
        /// This declaration returns the file handle as uint, which matches the uint handle
        /// parameters of GetFileSize, ReadFile, WriteFile and CloseHandle.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, EntryPoint = "CreateFile")]
        private static extern uint CreateFile(
            [In] string p0,
            [In] uint p1,
            [In] uint p2,
            [In, Out] IntPtr p3,
            [In] uint p4,
            [In] uint p5,
            [In, Out] IntPtr p6);

        /// <summary>
        /// This binds the same CreateFile entry point as the declaration above but returns an
        /// IntPtr handle and takes int flags. It also does not set the last error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern IntPtr OpenFileHandle(
            [In] string p0,
            [In] uint p1,
            [In] int p2,
            [In, Out] IntPtr p3,
            [In] int p4,
            [In] int p5,
            [In, Out] IntPtr p6);

        [DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
        private static extern bool WriteFile(
            [In] uint p0,
            [In, Out] byte[] p1,
            [In] uint p2,
            ref uint p3,
            [In, Out] IntPtr p4);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle([In] uint p0);

        /// <summary>
        /// p1 is passed by reference so the native call can read the buffer size and write back the
        /// size it needs.
        /// </summary>
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi, EntryPoint = "GetAdaptersInfo")]
        internal static extern int GetAdaptersInfo([In, Out] IntPtr p0, [In, Out] ref long p1);

        /// <summary>
        /// The public half of the key that signs licences; its private half is not kept here.
        /// </summary>
        private const string PublicModulus = "F0588EB71A12C4406D5ED0C08E510A7750CEED644285E206F3074C0CE08E5253AC11A27037C62162CE302D9DD51A0E84F304D147D78F823B9A3323096E9F32D6256A706794BF44CA44687993ACD9738A2FEE5ACA7067BD206B3C2B2CA03C5EDCF6A1C54464380C6D7E9A96F2F78361CD776BC61DFCF7D5FB80A1AAA2F71D218F";
        private const uint PublicExponent = 65537u;

        /// <summary>
        /// A licence for the type only where the key file beside its assembly (the type's full name
        /// and ".lic") holds, in hex, an RSA signature of this machine's hardware id.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            string hardwareId = Formatting.FlagsFormatter.FormatFlags(true, true, false, true, true, false);
            // The key file sits in the assembly's own directory and is named after the full type
            // name, so a type Demo.Widget needs Demo.Widget.lic.
            string keyFile = Path.Combine(Path.GetDirectoryName(type.Assembly.Location), type.FullName + ".lic");
            // The && stops the file being read when it does not exist. Trim drops surrounding
            // whitespace and line breaks, so a trailing newline in the key file still parses.
            if (File.Exists(keyFile) && IsSigned(hardwareId, File.ReadAllText(keyFile).Trim()))
            {
                return new KeyedLicense(hardwareId);
            }
            // Without allowExceptions a failed check yields null instead of throwing. The
            // exception message carries the hardware id.
            if (allowExceptions)
            {
                throw new LicenseException(type, instance, "No valid licence key for this machine: " + hardwareId);
            }
            return null;
        }

        /// <summary>
        /// Whether signature^e mod n is the SHA-256 digest of the hardware id.
        /// </summary>
        private static bool IsSigned(string hardwareId, string signatureHex)
        {
            // The modulus and the digest are always non-empty hex, so only parsing the signature
            // can throw.
            LargeInteger modulus = ParseHex(PublicModulus);
            // The SHA-256 bytes become a hex string without dashes, and that string is parsed as
            // one big number to compare with the decrypted signature.
            LargeInteger digest = ParseHex(BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(hardwareId))).Replace("-", string.Empty));
            LargeInteger power;
            try
            {
                // Reducing the signature modulo n first keeps every later product below n squared.
                // A non-hex or empty key raises FormatException, which rejects it.
                power = ParseHex(signatureHex) % modulus;
            }
            catch (FormatException)
            {
                return false;
            }
            // Square-and-multiply: each pass multiplies result by power when the low exponent bit
            // is set, then squares power. For 65537 (binary 1 followed by fifteen 0s and a 1), the
            // result picks up s at bit 0 and s^65536 at bit 16. That gives s^65537 mod n after
            // seventeen passes.
            LargeInteger result = 1u;
            for (uint exponent = PublicExponent; exponent != 0u; exponent >>= 1)
            {
                if ((exponent & 1u) != 0u)
                {
                    result = result * power % modulus;
                }
                power = power * power % modulus;
            }
            // The key is accepted only when the ModulusContext call on result and digest returns
            // zero.
            return new LargeInteger.ModulusContext(modulus).azo(result, digest) == 0u;
        }

        private static LargeInteger ParseHex(string hex)
        {
            // An empty string would otherwise parse as zero. Throwing instead lets IsSigned treat
            // an empty key file as invalid.
            if (hex.Length == 0)
            {
                throw new FormatException();
            }
            LargeInteger value = 0u;
            foreach (char digit in hex)
            {
                // Each digit shifts the value four bits left before the digit's value is passed
                // with it to bac. Convert.ToInt32 with base 16 throws FormatException on any
                // character that is not a hex digit.
                value = LargeInteger.bac(value << 4, (uint)Convert.ToInt32(digit.ToString(), 16));
            }
            return value;
        }

        /// <summary>
        /// The machine's hardware id: a SHA-1 hash, in hex, of the machine facts that the flags
        /// select (processors, machine name, user name, network adapters, system, system volume).
        /// </summary>
        internal static string aoo(bool processor, bool machine, bool user, bool adapters, bool system, bool volume)
        {
            StringBuilder facts = new StringBuilder();
            if (processor)
            {
                // Each selected fact is followed by '|', and the facts keep a fixed order, so the
                // same flags on the same machine give the same text to hash. With every flag false
                // the hashed text is empty and the id is the same on all machines.
                facts.Append(Environment.ProcessorCount).Append(Environment.Is64BitOperatingSystem).Append('|');
            }
            if (machine)
            {
                facts.Append(Environment.MachineName).Append('|');
            }
            if (user)
            {
                facts.Append(Environment.UserName).Append('|');
            }
            if (adapters)
            {
                // Loopback adapters are left out and the remaining physical addresses are sorted
                // ordinally. This way the order in which adapters are enumerated does not change
                // the id.
                List<string> addresses = new List<string>();
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        addresses.Add(adapter.GetPhysicalAddress().ToString());
                    }
                }
                addresses.Sort(StringComparer.Ordinal);
                facts.Append(string.Join(",", addresses.ToArray())).Append('|');
            }
            if (system)
            {
                facts.Append(Environment.OSVersion.VersionString).Append('|');
            }
            if (volume)
            {
                // This takes the total size of the drive that holds the core library's assembly,
                // not the free space, so filling the disk does not change the id.
                facts.Append(new DriveInfo(Path.GetPathRoot(typeof(object).Assembly.Location)).TotalSize).Append('|');
            }
            // The SHA-1 digest becomes 40 uppercase hex characters with the dashes removed.
            return BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(facts.ToString()))).Replace("-", string.Empty);
        }

        /// <summary>
        /// License object returned on success. Its LicenseKey is the hardware id that passed the
        /// signature check, and Dispose has nothing to release because it holds only that string.
        /// </summary>
        private sealed class KeyedLicense : License
        {
            private string key;

            internal KeyedLicense(string key)
            {
                this.key = key;
            }

            public override string LicenseKey
            {
                get { return key; }
            }

            public override void Dispose()
            {
            }
        }
    }
}
