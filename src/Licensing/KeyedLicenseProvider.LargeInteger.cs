using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using App.Resources;

namespace Licensing
{
    partial class KeyedLicenseProvider : LicenseProvider
    {
        private partial class LargeInteger
        {
            /// <summary>
            /// The digits, least significant first; ayz of them are in use (at least one).
            /// </summary>
            internal uint[] aza;
            internal uint ayz;

            internal LargeInteger(uint[] digits)
            {
                aza = digits;
                ayz = (uint)digits.Length;
                while (ayz > 1u && aza[ayz - 1] == 0u)
                {
                    ayz--;
                }
            }

            internal void azg()
            {
                Array.Clear(aza, 0, aza.Length);
                ayz = 1u;
            }

            private BigInteger ToBigInteger()
            {
                byte[] bytes = new byte[ayz * 4 + 1];
                Buffer.BlockCopy(aza, 0, bytes, 0, (int)ayz * 4);
                return new BigInteger(bytes);
            }

            private static LargeInteger FromBigInteger(BigInteger value)
            {
                byte[] bytes = value.ToByteArray();
                uint[] digits = new uint[(bytes.Length + 3) / 4];
                Buffer.BlockCopy(bytes, 0, digits, 0, bytes.Length);
                return new LargeInteger(digits);
            }

            public static implicit operator LargeInteger(uint value)
            {
                return new LargeInteger(new uint[] { value });
            }

            public static implicit operator LargeInteger(int value)
            {
                return (uint)value;
            }

            public static LargeInteger operator <<(LargeInteger value, int shift)
            {
                return FromBigInteger(value.ToBigInteger() << shift);
            }

            public static LargeInteger operator >>(LargeInteger value, int shift)
            {
                return FromBigInteger(value.ToBigInteger() >> shift);
            }

            public static LargeInteger operator %(LargeInteger value, LargeInteger divisor)
            {
                return FromBigInteger(value.ToBigInteger() % divisor.ToBigInteger());
            }

            public static uint operator %(LargeInteger value, uint divisor)
            {
                return (uint)(value.ToBigInteger() % divisor);
            }

            public static LargeInteger operator *(LargeInteger left, LargeInteger right)
            {
                uint[] product = new uint[left.ayz + right.ayz];
                LargeIntegerMath.MultiplyAccumulate(left.aza, 0, (int)left.ayz, right.aza, 0, (int)right.ayz, product, 0, product.Length);
                return new LargeInteger(product);
            }

            public static bool operator ==(LargeInteger value, uint number)
            {
                return value.ayz == 1u && value.aza[0] == number;
            }

            public static bool operator !=(LargeInteger value, uint number)
            {
                return !(value == number);
            }

            /// <summary>
            /// The quotient and the remainder.
            /// </summary>
            internal static LargeInteger[] bad(object value, object divisor)
            {
                BigInteger remainder;
                BigInteger quotient = BigInteger.DivRem(((LargeInteger)value).ToBigInteger(), ((LargeInteger)divisor).ToBigInteger(), out remainder);
                return new LargeInteger[] { FromBigInteger(quotient), FromBigInteger(remainder) };
            }

            internal static LargeInteger bac(object value, uint number)
            {
                return FromBigInteger(((LargeInteger)value).ToBigInteger() + number);
            }

            internal static ModularResult azy(object value, object modulus)
            {
                return new ModularResult((LargeInteger)value % (LargeInteger)modulus);
            }

            internal sealed class ModularResult
            {
                internal LargeInteger Value;

                internal ModularResult(LargeInteger value)
                {
                    Value = value;
                }
            }

            internal sealed class ModulusContext
            {
                private LargeInteger modulus;

                internal ModulusContext(LargeInteger modulus)
                {
                    this.modulus = modulus;
                }

                /// <summary>
                /// (first - second) mod the modulus, in [0, modulus).
                /// </summary>
                internal LargeInteger azo(LargeInteger first, LargeInteger second)
                {
                    BigInteger m = modulus.ToBigInteger();
                    return FromBigInteger(((first.ToBigInteger() - second.ToBigInteger()) % m + m) % m);
                }
            }

            internal sealed partial class LargeIntegerMath
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                public static void MultiplyAccumulate(object left, int leftOffset, int leftLength, object right, int rightOffset, int rightLength, object result, int resultOffset, int resultLength)
                {
                    if (!ResourceDecryptor.TryUnlockPayload(308))
                    {
                        return;
                    }
                    uint[] leftDigits = (uint[])left;
                    uint[] rightDigits = (uint[])right;
                    uint[] resultDigits = (uint[])result;
                    uint leftEnd = (uint)leftOffset + (uint)leftLength;
                    uint rightStart = (uint)rightOffset;
                    uint rightEnd = rightStart + (uint)rightLength;
                    uint resultStart = (uint)resultOffset;
                    uint resultEnd = resultStart + (uint)resultLength;
                    for (uint i = (uint)leftOffset; i < leftEnd; i++, resultStart++)
                    {
                        if (leftDigits[i] == 0u)
                        {
                            continue;
                        }
                        ulong carry = 0ul;
                        uint k = resultStart;
                        for (uint j = rightStart; j < rightEnd && k < resultEnd; j++, k++)
                        {
                            carry += (ulong)leftDigits[i] * rightDigits[j] + resultDigits[k];
                            resultDigits[k] = (uint)carry;
                            carry >>= 32;
                        }
                        if (carry != 0ul && k < resultEnd)
                        {
                            resultDigits[k] = (uint)carry;
                        }
                    }
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public static LargeInteger ModularExponent(object first, object second)
                {
                    LargeInteger x = (LargeInteger)first;
                    LargeInteger y = (LargeInteger)second;
                    while (x.ayz > 1u)
                    {
                        LargeInteger previous = x;
                        x = (LargeInteger)RemainderBox(y, x);
                        y = previous;
                    }
                    if (IsEqualTo(x, 0u))
                    {
                        return y;
                    }
                    uint u = ((uint[])x.aza)[0];
                    uint v = RemainderUnsigned(y, u);
                    int shift = 0;
                    while (((v | u) & 1u) == 0u)
                    {
                        v >>= 1;
                        u >>= 1;
                        shift++;
                    }
                    while (v != 0u)
                    {
                        while ((v & 1u) == 0u)
                        {
                            v >>= 1;
                        }
                        while ((u & 1u) == 0u)
                        {
                            u >>= 1;
                        }
                        if (v < u)
                        {
                            u = (u - v) >> 1;
                        }
                        else
                        {
                            v = (v - u) >> 1;
                        }
                    }
                    return (LargeInteger)WrapUnsigned(u << shift);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public static uint ComputeModularInverse(object value, uint modulus)
                {
                    if (ResourceDecryptor.TryUnlockPayload(316))
                    {
                        return 0u;
                    }
                    uint b = modulus;
                    uint a = RemainderUnsigned(value, modulus);
                    uint p = 0u;
                    uint q = 1u;
                    while (a != 0u)
                    {
                        if (a == 1u)
                        {
                            return q;
                        }
                        p += b / a * q;
                        b %= a;
                        if (b == 0u)
                        {
                            return 0u;
                        }
                        if (b == 1u)
                        {
                            return modulus - p;
                        }
                        q += a / b * p;
                        a %= b;
                    }
                    return 0u;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public static LargeInteger ModularPowerWithContext(object value, object modulus)
                {
                    LargeInteger mod = (LargeInteger)modulus;
                    if (mod.ayz == 1u)
                    {
                        return (LargeInteger)WrapUnsigned(ModularInverseOf(value, ((uint[])mod.aza)[0]));
                    }
                    LargeInteger[] coefficients = new LargeInteger[2];
                    coefficients[0] = (LargeInteger)WrapSigned(0);
                    coefficients[1] = (LargeInteger)WrapSigned(1);
                    LargeInteger[] quotients = new LargeInteger[2];
                    LargeInteger[] remainders = new LargeInteger[2];
                    remainders[0] = (LargeInteger)WrapSigned(0);
                    remainders[1] = (LargeInteger)WrapSigned(0);
                    int step = 0;
                    LargeInteger dividend = mod;
                    LargeInteger divisor = (LargeInteger)value;
                    ModulusContext context = new ModulusContext(mod);
                    while (IsNotEqualTo(divisor, 0u))
                    {
                        if (step > 1)
                        {
                            LargeInteger next = (LargeInteger)ApplyContext(context, coefficients[0], MultiplyBoxes(coefficients[1], quotients[0]));
                            coefficients[0] = coefficients[1];
                            coefficients[1] = next;
                        }
                        LargeInteger[] divided = (LargeInteger[])CopyArray(dividend, divisor);
                        quotients[0] = quotients[1];
                        quotients[1] = divided[0];
                        remainders[0] = remainders[1];
                        remainders[1] = divided[1];
                        dividend = divisor;
                        divisor = divided[1];
                        step++;
                    }
                    if (IsNotEqualTo(remainders[0], 1u))
                    {
                        throw new ArithmeticException(ResourceDecryptor.akp(4900));
                    }
                    return (LargeInteger)ApplyContext(context, coefficients[0], MultiplyBoxes(coefficients[1], quotients[0]));
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public LargeIntegerMath()
                {
                    drf(this);
                }

                // The constructor's hook, standing for the base-constructor call: nothing to do.
                internal static void drf(object instance)
                {
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static void ReleaseValue(object value)
                {
                    ((LargeInteger)value).azg();
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object WrapUnsigned(uint value)
                {
                    return (LargeInteger)value;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private static LargeInteger.ModularResult CreateReduction(object value, object modulus)
                {
                    return azy(value, modulus);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object WrapSigned(int value)
                {
                    return (LargeInteger)value;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object CombineWithUnsigned(object value, uint number)
                {
                    return bac(value, number);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object LeftShiftBox(object value, int shift)
                {
                    return (LargeInteger)value << shift;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object RightShiftBox(object value, int shift)
                {
                    return (LargeInteger)value >> shift;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object RemainderBox(object value, object divisor)
                {
                    return (LargeInteger)value % (LargeInteger)divisor;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool IsEqualTo(object value, uint number)
                {
                    return (LargeInteger)value == number;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static uint RemainderUnsigned(object value, uint divisor)
                {
                    return (LargeInteger)value % divisor;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static uint ModularInverseOf(object value, uint modulus)
                {
                    return ComputeModularInverse(value, modulus);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object MultiplyBoxes(object left, object right)
                {
                    return (LargeInteger)left * (LargeInteger)right;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object ApplyContext(object context, object first, object second)
                {
                    return ((LargeInteger.ModulusContext)context).azo((LargeInteger)first, (LargeInteger)second);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static object CopyArray(object left, object right)
                {
                    return bad(left, right);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal static bool IsNotEqualTo(object value, uint number)
                {
                    return (LargeInteger)value != number;
                }
            }
        }

        [GeneratedCode("wsdl", "2.0.50727.42")]
        internal delegate void NotifyEventHandler(object sender, NotifyEventArgs e);

        internal class NotifyEventArgs : EventArgs
        {
        }

        internal struct ShortBuffer
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Name;
        }

        internal struct NativeRecord
        {
            public IntPtr Handle;
            public int Flags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string FileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string ShortName;
            public uint Attributes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reserved;
            public int Size;
            public uint Created;
            public uint Offset;
            public IntPtr Parent;
            public NativeEntry Primary;
            public NativeEntry Secondary;
            public NativeEntry Tertiary;
            public bool IsValid;
            public NativeEntry Left;
            public NativeEntry Right;
            public int Low;
            public int High;
        }

        internal struct NativeEntry
        {
            public IntPtr Pointer;
            public ShortBuffer First;
            public ShortBuffer Second;
            public int Length;
        }
    }
}

namespace Markers
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct |
    AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
    AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter |
    AttributeTargets.Delegate, Inherited = false, AllowMultiple = true)]
    [Skip(StripAfterObfuscation = true, ApplyToMembers = true, Exclude = true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    sealed partial class SkipAttribute : Attribute
    {
        bool applyToMembers;
        bool exclude;
        bool stripAfterObfuscation;

        public bool ApplyToMembers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (applyToMembers); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { applyToMembers = value; }
        }

        public bool Exclude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (exclude); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { exclude = value; }
        }

        public bool StripAfterObfuscation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (stripAfterObfuscation); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { stripAfterObfuscation = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkipAttribute()
        {
            applyToMembers = true;
            exclude = true;
            stripAfterObfuscation = true;
            bau(this);
        }

        // The constructor's hook, standing for the base-constructor call: nothing to do.
        internal static void bau(object instance)
        {
        }
    }
}

namespace Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false, AllowMultiple = false)]
    [Markers.Skip(StripAfterObfuscation = true, ApplyToMembers = true, Exclude = true)]
    sealed partial class MarkerAttribute : Attribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarkerAttribute()
        {
            bav(this);
        }

        // The constructor's hook, standing for the base-constructor call: nothing to do.
        internal static void bav(object instance)
        {
        }
    }
}

namespace Formatting
{
    [Markers.Skip(StripAfterObfuscation = true, ApplyToMembers = true, Exclude = true)]
    partial class FlagsFormatter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatFlags(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth)
        {
            return (string)ComposeFlags(first, third, fourth, second, fifth, sixth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlagsFormatter()
        {
            bax((object)this);
        }

        // The constructor's hook, standing for the base-constructor call: nothing to do.
        internal static void bax(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComposeFlags(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth)
        {
            return Licensing.KeyedLicenseProvider.aoo(first, second, third, fourth, fifth, sixth);
        }
    }
}
