/*
 * Keeps the player's settings in a file beside the executable and encrypts the four login fields
 * while they are stored. LoadConfiguration reads the file or starts from defaults, then passes
 * each stored login through DecryptText. SaveConfiguration copies the settings, passes each login
 * through EncryptText and writes the copy. Both text methods derive a Rijndael key and IV from a
 * password and a salt with PBKDF2, so a value decrypts only with the same password and salt that
 * encrypted it. The remaining members are one-line static wrappers around framework calls and
 * Configuration members.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Configuration;
using System.Runtime.CompilerServices;
using App.Resources;

namespace ConfigStorage
{
	public partial class ConfigStore
	{
		/// <summary>
		/// Folder prefix that file names are appended to. The constructor sets it under the user's
		/// application data folder, but LoadConfiguration and SaveConfiguration each reset it from
		/// the executable's folder before using it.
		/// </summary>
		private object configPath;

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static string GetExecutingDirectory()
		{
			Assembly assembly = GetExecutingAssembly() as Assembly;
			// Location is empty for an assembly loaded from bytes rather than from a file.
			string text = GetAssemblyLocation(assembly) as string;
			return GetDirectoryName(text) as string;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static string EncryptText(object plainText, object password)
		{
			string result = string.Empty;
			// RijndaelManaged defaults to a 256-bit key and a 128-bit block, so the steps below
			// ask PBKDF2 for 32 key bytes and then 16 IV bytes.
			RijndaelManaged algorithm = new RijndaelManaged();
			try
			{
				// The salt is the ASCII bytes of a resource text; it and the password must give
				// the same bytes as those used in DecryptText.
				byte[] salt = (byte[])GetEncodedBytes(GetAsciiEncoding(), ResourceDecryptor.akp(716));
				Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes((string)password, salt);
				SetKey(algorithm, DeriveKeyBytes(keyDerivation, GetKeySize(algorithm) / 8));
				// The IV is the next 16 bytes of the same derivation, so both methods must draw
				// the key first and the IV second.
				SetIV(algorithm, DeriveKeyBytes(keyDerivation, GetBlockSize(algorithm) / 8));
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptor(algorithm);
				MemoryStream memoryStream = new MemoryStream();
				try
				{
					CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
					try
					{
						// Without a given encoding, StreamWriter writes UTF-8 with no byte order
						// mark; a null text writes nothing.
						StreamWriter streamWriter = new StreamWriter(cryptoStream);
						try
						{
							WriteText(streamWriter, plainText);
						}
						finally
						{
							if (streamWriter != null)
							{
								// Disposing the writer flushes its buffer into the CryptoStream,
								// and also closes that stream and the MemoryStream under it.
								DisposeObject(streamWriter);
							}
						}
					}
					finally
					{
						if (cryptoStream != null)
						{
							DisposeObject(cryptoStream);
						}
					}
					// This read comes after the CryptoStream is disposed, because that step writes
					// the final padded block. With the default PKCS7 padding, an empty or null
					// text still gives one 16-byte block, which is 24 Base64 characters, so the
					// result is never empty.
					result = (string)ToBase64String(ToByteArray(memoryStream));
				}
				finally
				{
					if (memoryStream != null)
					{
						DisposeObject(memoryStream);
					}
				}
			}
			finally
			{
				if (algorithm != null)
				{
					// Clear disposes the algorithm, which also wipes its key and IV.
					ClearAlgorithm(algorithm);
				}
			}
			return result;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static string DecryptText(object cipherText, object password)
		{
			string result = string.Empty;
			// An empty value, as on a first start with no settings saved, stands for an empty text.
			if (string.IsNullOrEmpty((string)cipherText))
			{
				return result;
			}
			RijndaelManaged algorithm = new RijndaelManaged();
			try
			{
				byte[] salt = (byte[])GetEncodedBytes(GetAsciiEncoding(), ResourceDecryptor.akp(720));
				Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes((string)password, salt);
				// Same derivation order as EncryptText: 32 key bytes first, then 16 IV bytes from
				// the same stream.
				SetKey(algorithm, DeriveKeyBytes(keyDerivation, GetKeySize(algorithm) / 8));
				SetIV(algorithm, DeriveKeyBytes(keyDerivation, GetBlockSize(algorithm) / 8));
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateDecryptor(algorithm);
				// A non-Base64 value throws here. A wrong password or wrong salt usually
				// throws while reading instead, with a padding error.
				byte[] cipherBytes = (byte[])FromBase64String(cipherText);
				MemoryStream memoryStream = new MemoryStream(cipherBytes);
				try
				{
					CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read);
					try
					{
						// StreamReader reads UTF-8 by default, which matches what the writer in
						// EncryptText produced.
						StreamReader streamReader = new StreamReader(cryptoStream);
						try
						{
							result = (string)ReadAllText(streamReader);
						}
						finally
						{
							if (streamReader != null)
							{
								DisposeObject(streamReader);
							}
						}
					}
					finally
					{
						if (cryptoStream != null)
						{
							DisposeObject(cryptoStream);
						}
					}
				}
				finally
				{
					if (memoryStream != null)
					{
						DisposeObject(memoryStream);
					}
				}
			}
			finally
			{
				if (algorithm != null)
				{
					ClearAlgorithm(algorithm);
				}
			}
			return result;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void LoadConfiguration(out DreamboxPlayer.Configuration configuration)
		{
			// Replaces the folder set by the constructor.
			configPath = ConcatStrings(GetExecutingDirectory(), ResourceDecryptor.akp(724));
			// When no file exists, defaults are used, and their empty logins decrypt to empty
			// texts.
			if (FileExists(ConcatStrings(configPath, ResourceDecryptor.akp(728))))
			{
				// Errors from reading or parsing the file are outside the try below and reach the
				// caller.
				configuration = (DreamboxPlayer.Configuration)DeserializeConfiguration(ConcatStrings(configPath, ResourceDecryptor.akp(732)));
			}
			else
			{
				configuration = new DreamboxPlayer.Configuration();
			}
			// If a decryption throws, the earlier fields stay decrypted, that field and the later
			// ones keep their stored text, and StreamVLCPath is left unset.
			try
			{
				SetUsername(configuration, DecryptText(GetUsername(configuration), ResourceDecryptor.akp(736)));
				SetPassword(configuration, DecryptText(GetPassword(configuration), ResourceDecryptor.akp(740)));
				SetStreamUsername(configuration, DecryptText(GetStreamUsername(configuration), ResourceDecryptor.akp(744)));
				SetStreamPassword(configuration, DecryptText(GetStreamPassword(configuration), ResourceDecryptor.akp(748)));
				// When reached, the player path is rebuilt from the executable's folder every
				// time, whatever value the file held.
				SetStreamVlcPath(configuration, ConcatStrings(GetExecutingDirectory(), ResourceDecryptor.akp(752)));
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void SaveConfiguration(DreamboxPlayer.Configuration configuration)
		{
			// Replaces the folder set by the constructor, so the file is written next to the
			// executable.
			configPath = ConcatStrings(GetExecutingDirectory(), ResourceDecryptor.akp(756));
			// The logins are encrypted in a copy, so the caller's object keeps the plain logins.
			configuration = (DreamboxPlayer.Configuration)CopyConfiguration(configuration);
			try
			{
				// If one encryption throws, that field and the ones after it are written as they
				// were.
				SetUsername(configuration, EncryptText(GetUsername(configuration), ResourceDecryptor.akp(760)));
				SetPassword(configuration, EncryptText(GetPassword(configuration), ResourceDecryptor.akp(764)));
				SetStreamUsername(configuration, EncryptText(GetStreamUsername(configuration), ResourceDecryptor.akp(768)));
				SetStreamPassword(configuration, EncryptText(GetStreamPassword(configuration), ResourceDecryptor.akp(772)));
			}
			catch (Exception)
			{
			}
			// Write errors are outside the try and reach the caller; the file receives whatever
			// the copy holds after the encryption step.
			SaveConfigFile(ConcatStrings(configPath, ResourceDecryptor.akp(776)), configuration);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public ConfigStore()
		{
			// Only sets the starting prefix; both load and save replace it before it is read.
			configPath = ConcatStrings(GetFolderPath(Environment.SpecialFolder.ApplicationData), ResourceDecryptor.akp(780));
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetExecutingAssembly()
		{
			return Assembly.GetExecutingAssembly();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetAssemblyLocation(object assembly)
		{
			return ((Assembly)assembly).Location;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetDirectoryName(object path)
		{
			return Path.GetDirectoryName((string)path);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetAsciiEncoding()
		{
			return Encoding.ASCII;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetEncodedBytes(object encoding, object text)
		{
			return ((Encoding)encoding).GetBytes((string)text);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static int GetKeySize(object algorithm)
		{
			// KeySize is in bits, so callers divide by 8 to get a byte count.
			return ((SymmetricAlgorithm)algorithm).KeySize;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object DeriveKeyBytes(object deriveBytes, int count)
		{
			// Each call continues the same derived byte stream, so a call for 32 bytes followed by
			// one for 16 gives bytes 0 to 31 and then 32 to 47.
			return ((DeriveBytes)deriveBytes).GetBytes(count);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetKey(object algorithm, object key)
		{
			((SymmetricAlgorithm)algorithm).Key = (byte[])key;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static int GetBlockSize(object algorithm)
		{
			return ((SymmetricAlgorithm)algorithm).BlockSize;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetIV(object algorithm, object iv)
		{
			((SymmetricAlgorithm)algorithm).IV = (byte[])iv;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object CreateEncryptor(object algorithm)
		{
			// Uses the Key and IV already set, so SetKey and SetIV must come first.
			return ((SymmetricAlgorithm)algorithm).CreateEncryptor();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void WriteText(object writer, object text)
		{
			((TextWriter)writer).Write((string)text);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object ToByteArray(object stream)
		{
			// ToArray still works after the MemoryStream has been closed, which EncryptText
			// depends on.
			return ((MemoryStream)stream).ToArray();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object ToBase64String(object bytes)
		{
			return Convert.ToBase64String((byte[])bytes);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void ClearAlgorithm(object algorithm)
		{
			((SymmetricAlgorithm)algorithm).Clear();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object CreateDecryptor(object algorithm)
		{
			return ((SymmetricAlgorithm)algorithm).CreateDecryptor();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object FromBase64String(object text)
		{
			// Throws FormatException on text that is not valid Base64, including whitespace-free
			// strings whose length is not a multiple of four.
			return Convert.FromBase64String((string)text);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object ReadAllText(object reader)
		{
			return ((TextReader)reader).ReadToEnd();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object first, object second)
		{
			// A null part counts as empty, so null plus "abc" gives "abc".
			return (string)first + (string)second;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static bool FileExists(object path)
		{
			// Returns false, rather than an error, for a null, empty or invalid path and for a
			// file the process cannot see.
			return File.Exists((string)path);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object DeserializeConfiguration(object path)
		{
			return DreamboxPlayer.Configuration.Deserialize((string)path);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetUsername(object configuration)
		{
			return ((DreamboxPlayer.Configuration)configuration).Username;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetUsername(object configuration, object value)
		{
			((DreamboxPlayer.Configuration)configuration).Username = (string)value;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetPassword(object configuration)
		{
			return ((DreamboxPlayer.Configuration)configuration).Password;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetPassword(object configuration, object value)
		{
			((DreamboxPlayer.Configuration)configuration).Password = (string)value;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetStreamUsername(object configuration)
		{
			return ((DreamboxPlayer.Configuration)configuration).StreamUsername;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetStreamUsername(object configuration, object value)
		{
			((DreamboxPlayer.Configuration)configuration).StreamUsername = (string)value;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetStreamPassword(object configuration)
		{
			return ((DreamboxPlayer.Configuration)configuration).StreamPassword;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetStreamPassword(object configuration, object value)
		{
			((DreamboxPlayer.Configuration)configuration).StreamPassword = (string)value;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SetStreamVlcPath(object configuration, object value)
		{
			((DreamboxPlayer.Configuration)configuration).StreamVLCPath = (string)value;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object CopyConfiguration(object configuration)
		{
			// Lets SaveConfiguration replace the logins with cipher text without writing through
			// the caller's object.
			return ((DreamboxPlayer.Configuration)configuration).Copy();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void SaveConfigFile(object path, object configuration)
		{
			DreamboxPlayer.Configuration.Serialize((string)path, (DreamboxPlayer.Configuration)configuration);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static object GetFolderPath(Environment.SpecialFolder folder)
		{
			// Returns an empty string when the special folder does not exist on this machine.
			return Environment.GetFolderPath(folder);
		}
	}
}
