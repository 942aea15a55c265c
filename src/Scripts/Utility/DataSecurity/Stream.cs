using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace DataSecurity
{
	/// <summary>
	/// Shares its name with System.IO.Stream, so inside this class the base type must be written
	/// out as System.IO.Stream. Each factory gives the returned object ownership of the FileStream
	/// it opens or the stream it is given. Disposing the returned object closes that stream too.
	/// </summary>
	public class Stream
	{
		const CipherMode c_cipherMode = System.Security.Cryptography.CipherMode.CBC;
		/// <summary>
		/// One AesManaged instance serves every method. Key and IV are passed per call, so none is
		/// kept on it. Key must be 16, 24 or 32 bytes and IV 16 bytes, or creating the transform
		/// throws.
		/// </summary>
		static AesManaged s_aes = new AesManaged();

		/// <summary>
		/// Creates the stream reader.
		/// </summary>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		public static StreamReader CreateStreamReader(string filename, FileMode fileMode)
		{
			// fileMode is passed straight to FileStream: Open throws if the file is missing,
			// Create truncates an existing one.
			FileStream           fileStream   = new FileStream(filename, fileMode);
			StreamReader         streamReader = new StreamReader(fileStream);
			return streamReader;
		}

		/// <summary>
		/// Creates the stream writer.
		/// </summary>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		public static StreamWriter CreateStreamWriter(string filename, FileMode fileMode)
		{
			FileStream           fileStream   = new FileStream(filename, fileMode);
			StreamWriter         streamWriter = new StreamWriter(fileStream);
			return streamWriter;
		}

		/// <summary>
		/// Creates the binary writer.
		/// </summary>
		/// <returns>
		/// The binary writer.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		public static BinaryWriter CreateBinaryWriter(string filename, FileMode fileMode)
		{
			FileStream   fileStream       = new FileStream(filename, fileMode);
			// UTF8 must match CreateBinaryReader, or length-prefixed strings written here decode
			// wrongly when read back.
			BinaryWriter binaryWriter     = new BinaryWriter(fileStream, Encoding.UTF8);
			return binaryWriter;
		}

		/// <summary>
		/// Creates the binary reader.
		/// </summary>
		/// <returns>
		/// The binary reader.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		public static BinaryReader CreateBinaryReader(string filename, FileMode fileMode)
		{
			FileStream       fileStream   = new FileStream(filename, fileMode);
			BinaryReader     binaryReader = new BinaryReader(fileStream, Encoding.UTF8);
			return binaryReader;
		}

		/// <summary>
		/// Creates the crypto stream.
		/// </summary>
		/// <returns>
		/// The crypto stream.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		public static StreamReader CreateCryptoStreamReader(string filename, byte[] key, byte[] initializationVector, FileMode fileMode)
		{

			// Mode is set before the transform is created because the transform takes the mode at
			// creation. With a wrong key, wrong IV or truncated file, decryption typically fails
			// as a CryptographicException on the final padded block, not when the reader is
			// opened.
			s_aes.Mode = c_cipherMode;

			ICryptoTransform decrypt      = s_aes.CreateDecryptor(key, initializationVector);

			FileStream       fileStream   = new FileStream(filename, fileMode);
			CryptoStream     cryptoStream = new CryptoStream(fileStream, decrypt, CryptoStreamMode.Read);
			StreamReader     streamReader = new StreamReader(cryptoStream);
			return streamReader;
		}

		/// <summary>
		/// Creates the crypto stream writer.
		/// </summary>
		/// <returns>
		/// The crypto stream writer.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		public static StreamWriter CreateCryptoStreamWriter(string filename, byte[] key, byte[] initializationVector, FileMode fileMode)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform encrypt      = s_aes.CreateEncryptor(key, initializationVector);

			FileStream       fileStream   = new FileStream(filename, fileMode);
			// The final padded block is written only when the returned writer is disposed. Flush
			// alone leaves the file without it, and it will not decrypt.
			CryptoStream     cryptoStream = new CryptoStream(fileStream, encrypt, CryptoStreamMode.Write);
			StreamWriter     streamWriter = new StreamWriter(cryptoStream);
			return streamWriter;
		}

		/// <summary>
		/// Creates the crypto binary reader.
		/// </summary>
		/// <returns>
		/// The crypto binary reader.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		public static BinaryReader CreateCryptoBinaryReader(string filename, byte[] key, byte[] initializationVector, FileMode fileMode)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform decrypt      = s_aes.CreateDecryptor(key, initializationVector);

			FileStream       fileStream   = new FileStream(filename, fileMode);
			CryptoStream     cryptoStream = new CryptoStream(fileStream, decrypt, CryptoStreamMode.Read);
			// Reading back needs the same key, IV and UTF8 encoding used by
			// CreateCryptoBinaryWriter.
			BinaryReader     binaryReader = new BinaryReader(cryptoStream, Encoding.UTF8);
			return binaryReader;
		}

		/// <summary>
		/// Creates the crypto binary writer.
		/// </summary>
		/// <returns>
		/// The crypto binary writer.
		/// </returns>
		/// <param name='filename'>
		/// Filename.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		/// <param name='fileMode'>
		/// File mode.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		public static BinaryWriter CreateCryptoBinaryWriter(string filename, byte[] key, byte[] initializationVector, FileMode fileMode)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform encrypt      = s_aes.CreateEncryptor(key, initializationVector);

			FileStream       fileStream   = new FileStream(filename, fileMode);
			CryptoStream     cryptoStream = new CryptoStream(fileStream, encrypt, CryptoStreamMode.Write);
			BinaryWriter     binaryWriter = new BinaryWriter(cryptoStream, Encoding.UTF8);
			return binaryWriter;
		}

		/// <summary>
		/// Creates the crypto stream reader.
		/// </summary>
		/// <returns>
		/// The crypto stream reader.
		/// </returns>
		/// <param name='baseStream'>
		/// Base stream.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		public static StreamReader CreateCryptoStreamReader(System.IO.Stream baseStream, byte[] key, byte[] initializationVector)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform decrypt      = s_aes.CreateDecryptor(key, initializationVector);
			// Disposing the returned reader also disposes baseStream.
			CryptoStream     cryptoStream = new CryptoStream(baseStream, decrypt, CryptoStreamMode.Read);
			StreamReader     streamReader = new StreamReader(cryptoStream);
			return streamReader;
		}

		/// <summary>
		/// Creates the crypto stream writer.
		/// </summary>
		/// <returns>
		/// The crypto stream writer.
		/// </returns>
		/// <param name='baseStream'>
		/// Base stream.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		public static StreamWriter CreateCryptoStreamWriter(System.IO.Stream baseStream, byte[] key, byte[] initializationVector)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform encrypt      = s_aes.CreateEncryptor(key, initializationVector);
			// As with the file overload, the last block reaches baseStream only when the writer is
			// disposed, which also disposes baseStream.
			CryptoStream     cryptoStream = new CryptoStream(baseStream, encrypt, CryptoStreamMode.Write);
			StreamWriter     streamWriter = new StreamWriter(cryptoStream);
			return streamWriter;
		}

		/// <summary>
		/// Creates the crypto binary reader.
		/// </summary>
		/// <returns>
		/// The crypto binary reader.
		/// </returns>
		/// <param name='baseStream'>
		/// Base stream.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		public static BinaryReader CreateCryptoBinaryReader(System.IO.Stream baseStream, byte[] key, byte[] initializationVector)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform decrypt      = s_aes.CreateDecryptor(key, initializationVector);
			CryptoStream     cryptoStream = new CryptoStream(baseStream, decrypt, CryptoStreamMode.Read);
			BinaryReader     binaryReader = new BinaryReader(cryptoStream, Encoding.UTF8);
			return binaryReader;
		}

		/// <summary>
		/// Creates the crypto binary writer.
		/// </summary>
		/// <returns>
		/// The crypto binary writer.
		/// </returns>
		/// <param name='baseStream'>
		/// Base stream.
		/// </param>
		/// <param name='key'>
		/// Key.
		/// </param>
		/// <param name='initializationVector'>
		/// Initialization vector.
		/// </param>
		public static BinaryWriter CreateCryptoBinaryWriter(System.IO.Stream baseStream, byte[] key, byte[] initializationVector)
		{
			s_aes.Mode = c_cipherMode;

			ICryptoTransform encrypt      = s_aes.CreateEncryptor(key, initializationVector);
			CryptoStream     cryptoStream = new CryptoStream(baseStream, encrypt, CryptoStreamMode.Write);
			BinaryWriter     binaryWriter = new BinaryWriter(cryptoStream, Encoding.UTF8);
			return binaryWriter;
		}
		/// <summary>
		/// Read decrypts what is read from baseStream; any other mode encrypts what is written to
		/// it. Mode is not set here, so the transform uses the instance's current mode, CBC either
		/// by default or as left by the other methods.
		/// </summary>
		public static CryptoStream CreateCryptoStream(System.IO.Stream baseStream, byte[] key, byte[] iv, CryptoStreamMode mode)
		{
			ICryptoTransform crypto = null;
			if(mode == CryptoStreamMode.Read)
				crypto      = s_aes.CreateDecryptor(key, iv);
			else
				crypto      = s_aes.CreateEncryptor(key, iv);
			CryptoStream     stream = new CryptoStream(baseStream, crypto, mode);
			return stream;
		}
	}
}
