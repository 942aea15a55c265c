using UnityEngine;
using System;

namespace DataSecurity
{
	/// <summary>
	/// 보안적인 요소들.
	/// </summary>
	public class Security 
	{
		public class 	RC4 
		{
			public byte[] box = new byte[256];
			public byte[] key = new byte[256];
		}

		/// <summary>
		/// 기기별 고유 ID
		/// </summary>
		public static string DeviceID
		{
			get
			{
				return SystemInfo.deviceUniqueIdentifier;
			}
		}

		/// <summary>
		/// 기본 암호키 값.
		/// </summary>
		public static string DefaultKey
		{
			get
			{
				return "85ecac70-1217-480e-a0b4-9ab56a43b71e";
			}
		}
		
		/// <summary>
		/// 기본 암호 벡터 값.
		/// </summary>
		public static string DefaultIV
		{
			get
			{
				return "3dbe5d0e-11ce-47bb-8b22-65154d9a2aa5";
			}
		}


		/// <summary>
		/// RC4 암호화 수행
		/// </summary>
		/// <param name="src">암호화 대상.</param>
		/// <param name="startIndex">배열 시작 인덱스</param>
		/// <param name="count">배열 갯수</param>
		/// <param name="key">암호화 키</param>
		public static void RC4EnCode(byte[] src, int startIndex, int count, byte[] key)
		{
			RC4 rc4 = new RC4();
			int keyLength = key.Length;
			for(int i = 0 ; i < 256 ; ++ i)
			{
				// The key repeats to fill 256 bytes; an empty key throws DivideByZeroException
				// here.
				rc4.key[ i ] = key[ i % keyLength ];
				rc4.box [ i ] = Convert.ToByte( i );				
			}
			
			int j = 0;
			for(int i = 0 ; i < 256 ; ++ i)
			{
				// Masking with 0xff keeps indices in 0..255, e.g. 200 + 100 gives 44.
				j = ( j + rc4.box[ i ] + rc4.key[ i ] ) & 0x000000ff;
				Swap(ref rc4.box[ i ], ref rc4.box[ j ]);
			}
			
			int beginIndex = 0, tmpIndex = 0, datIndex = 0;
			byte tmp;
			// startIndex + count must stay within src; the bytes before a bad index are already
			// changed when it throws.
			for(int i = startIndex ; i < startIndex + count ; ++ i)
			{
				beginIndex = ( beginIndex + 1 ) & 0x000000ff;
				tmpIndex = ( tmpIndex + rc4.box[ beginIndex ] ) & 0x000000ff;
				Swap( ref rc4.box[ beginIndex ], ref rc4.box[ tmpIndex ] );
				
				tmp = rc4.box [ ( rc4.box[ beginIndex ] + rc4.box[ tmpIndex ] ) & 0x000000ff ];
				// Each call restarts the keystream from the key, so a buffer encoded in two calls
				// differs from one encoded in one call.
				src [ i ] ^= tmp;
			}
		}

		/// <summary>
		/// RC4 암호화 해제
		/// </summary>
		/// <param name="src">해제 대상.</param>
		/// <param name="startIndex">배열 시작 인덱스</param>
		/// <param name="count">배열 갯수</param>
		/// <param name="key">암호화 키</param>
		public static void RC4DeCode(byte[] src, int startIndex, int count, byte[] key)
		{
			// XOR with the same keystream restores the bytes.
			RC4EnCode( src, startIndex, count, key );
		}

		/// <summary>
		/// 바이트 단위 스왑.
		/// </summary>
		/// <param name="a">첫번째</param>
		/// <param name="b">두번째</param>
		public static void Swap(ref byte a, ref byte b)
		{
			// Through a temporary, a slot swapped with itself stays intact; key setup can do this.
			byte tmp = a;
			a = b;
			b = tmp;
		}


	}
}
