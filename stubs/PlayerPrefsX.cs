// Stand-in for PlayerPrefsX: int and Vector4 arrays kept as comma-separated text in PlayerPrefs under the same key.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	static string[] Split(string key)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new string[0] : s.Split(',');
	}

	public static void SetIntArray(string key, int[] value)
	{
		PlayerPrefs.SetString(key, string.Join(",", value));
	}

	public static int[] GetIntArray(string key)
	{
		return Array.ConvertAll(Split(key), int.Parse);
	}

	public static void SetVector4Array(string key, Vector4[] value)
	{
		string[] s = Array.ConvertAll(value, v => string.Join(",", Array.ConvertAll(new[] { v.x, v.y, v.z, v.w }, f => f.ToString("R", CultureInfo.InvariantCulture))));
		PlayerPrefs.SetString(key, string.Join(",", s));
	}

	public static Vector4[] GetVector4Array(string key)
	{
		float[] f = Array.ConvertAll(Split(key), v => float.Parse(v, CultureInfo.InvariantCulture));
		Vector4[] v4 = new Vector4[f.Length / 4];
		for (int i = 0; i < v4.Length; i++)
		{
			v4[i] = new Vector4(f[i * 4], f[i * 4 + 1], f[i * 4 + 2], f[i * 4 + 3]);
		}
		return v4;
	}
}
