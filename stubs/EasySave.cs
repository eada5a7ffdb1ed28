// Stand-in for Easy Save 2 (ES2, read only) and the Easy Save 3 base types that src/ES3Types derives from.
// ES2 file format: a text file under Application.persistentDataPath, one "tag=<JSON value>" per line.
// A key "file?tag=name" reads tag "name" from that file; a bare key "name" reads tag "name" from "ES2.txt".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	static string Find(string key)
	{
		string file = "ES2.txt", tag = key;
		int q = key.IndexOf("?tag=", StringComparison.Ordinal);
		if (q >= 0)
		{
			file = key.Substring(0, q);
			tag = key.Substring(q + 5);
		}
		string path = Path.Combine(Application.persistentDataPath, file);
		if (!File.Exists(path))
		{
			return null;
		}
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.StartsWith(tag + "=", StringComparison.Ordinal))
			{
				return line.Substring(tag.Length + 1);
			}
		}
		return null;
	}

	public static bool Exists(string key)
	{
		return Find(key) != null;
	}

	public static T Load<T>(string key)
	{
		return JsonSerializer.Deserialize<T>(Find(key), options);
	}

	public static T[] LoadArray<T>(string key)
	{
		return Load<T[]>(key);
	}

	public static List<T> LoadList<T>(string key)
	{
		return Load<List<T>>(key);
	}
}

[AttributeUsage(AttributeTargets.Class)]
public class ES3PropertiesAttribute : Attribute
{
	public ES3PropertiesAttribute(params string[] members)
	{
	}
}

// Nothing saves with Easy Save 3 here: the game's ES3 types derive from these and read and write lists of properties.
public class ES3Writer
{
	internal List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();

	public void WriteProperty(string name, object value, ES3Types.ES3Type type)
	{
		properties.Add(new KeyValuePair<string, object>(name, value));
	}
}

// Properties walks the names, Read gives the value of the current one.
public class ES3Reader
{
	internal List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();
	int index;

	public IEnumerable<string> Properties
	{
		get
		{
			for (index = 0; index < properties.Count; index++)
			{
				yield return properties[index].Key;
			}
		}
	}

	public T Read<T>(ES3Types.ES3Type type)
	{
		return (T)properties[index].Value;
	}

	public void Skip()
	{
	}
}

namespace ES3Types
{
	public abstract class ES3Type
	{
		protected ES3Type(Type type)
		{
		}
	}

	public class ES3Type_int : ES3Type
	{
		public static ES3Type Instance = new ES3Type_int();

		public ES3Type_int() : base(typeof(int))
		{
		}
	}

	public abstract class ES3ObjectType : ES3Type
	{
		protected ES3ObjectType(Type type) : base(type)
		{
		}

		protected abstract void WriteObject(object obj, ES3Writer writer);
		protected abstract void ReadObject<T>(ES3Reader reader, object obj);
		protected abstract object ReadObject<T>(ES3Reader reader);
	}

	public class ES3ArrayType : ES3Type
	{
		public ES3ArrayType(Type type, ES3Type elementType) : base(type)
		{
		}
	}
}
