using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace Licensing
{
    [DesignTimeVisible(false)]
    internal partial class KeyedLicenseProvider : LicenseProvider
    {
        // Constants
        private const double RecipTwoTo31 = 4.656612873077393e-10;
        /// <summary>
        /// Equals 2^-32, so multiplying a uint by it gives a value in [0, 1); for example,
        /// 2147483648 becomes 0.5.
        /// </summary>
        private const double RecipTwoTo32 = 2.3283064365386963e-10;
        private const uint SeedConstantA = 842502087u;
        private const uint SeedConstantB = 3579807591u;
        private const uint SeedConstantC = 273326509u;
        /// <summary>
        /// Bit 30 (2^30) and, on the next line, bit 31 (2^31) of a 32-bit word.
        /// </summary>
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

        /// <summary>
        /// The return value reports whether the window was already disabled, not whether the call
        /// succeeded.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(IntPtr p0, [MarshalAs(UnmanagedType.Bool)] bool p1);

        /// <summary>
        /// The default CharSet is Ansi, so this binds to the ANSI entry point. p2 is the buffer
        /// size in characters and must not exceed the StringBuilder's capacity. A result of 0 means
        /// failure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
        public static extern UInt32 GetModuleFileName([In] IntPtr p0, [Out] StringBuilder p1, [In, MarshalAs(UnmanagedType.U4)] int p2);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "TerminateProcess")]
        internal static extern bool TerminateProcess([In] IntPtr p0, [In] int p1);

        /// <summary>
        /// Returns a pseudo-handle for this process that does not need closing.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "GetCurrentProcess")]
        internal static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32", SetLastError = true, EntryPoint = "GetFileSize")]
        private static extern uint GetFileSize([In] uint p0, [In, Out] IntPtr p1);

        /// <summary>
        /// SizeParamIndex = 2 ties the marshalled array length to p2, so p2 must not exceed the
        /// array length. A nonzero result means success.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, EntryPoint = "ReadFile")]
        private static extern uint ReadFile(
            [In] uint p0,
            [In, Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 2)] byte[] p1,
            [In] uint p2,
            ref uint p3,
            [In, Out] IntPtr p4);

        /// <summary>
        /// The default Ansi CharSet resolves this to the ANSI CreateFile.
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
        /// A buffer that is too small returns ERROR_BUFFER_OVERFLOW and writes the required size to
        /// p1, so callers query the size first and then call again.
        /// </summary>
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi, EntryPoint = "GetAdaptersInfo")]
        internal static extern int GetAdaptersInfo([In, Out] IntPtr p0, [In, Out] ref long p1);
    }
}
