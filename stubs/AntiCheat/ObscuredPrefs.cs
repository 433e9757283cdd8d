// Small working replacement for the anti-cheat plug-in's obscured prefs: keys and values kept encoded in PlayerPrefs.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Each entry is stored as a string under an encoded key name, so PlayerPrefs.HasKey(plainKey) is false.
	/// </summary>
	public static class ObscuredPrefs
	{
		private static readonly byte[] cryptoKey = Encoding.UTF8.GetBytes("obscured");

		public static int GetInt(string key, int defaultValue = 0)
		{
			if (!HasKey(key))
			{
				return defaultValue;
			}
			return int.Parse(Decode(PlayerPrefs.GetString(Encode(key))));
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetString(Encode(key), Encode(value.ToString()));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			if (!HasKey(key))
			{
				return defaultValue;
			}
			return Decode(PlayerPrefs.GetString(Encode(key)));
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(Encode(key), Encode(value));
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(Encode(key));
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(Encode(key));
		}

		// XOR with the key bytes, written as hex so the stored text is plain ASCII.
		private static string Encode(string text)
		{
			return Convert.ToHexString(Xor(Encoding.UTF8.GetBytes(text)));
		}

		private static string Decode(string text)
		{
			return Encoding.UTF8.GetString(Xor(Convert.FromHexString(text)));
		}

		private static byte[] Xor(byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] ^= cryptoKey[i % cryptoKey.Length];
			}
			return bytes;
		}
	}
}
