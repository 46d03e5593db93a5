// Stand-in for what the game's modified LitJson had beyond the LitJson NuGet package: TryGetData,
// JsonStreamWriter, the file-writing JsonMapper.ToJson, and the hooks by which a class with its own
// static Convert(IJsonWrapper) or Export(JsonStreamWriter) is read and written wherever it sits.
// The JSON itself is parsed and written by the package.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace LitJson
{
	public static class JsonWrapperExtensions
	{
		/// <summary>True when the object has the key; node is null for a JSON null.</summary>
		public static bool TryGetData(this IJsonWrapper o, string key, out IJsonWrapper node)
		{
			node = null;
			if (o == null || !o.IsObject || !((IDictionary)o).Contains(key)) return false;
			node = ((IDictionary)o)[key] as IJsonWrapper;
			return true;
		}
	}

	public class JsonStreamWriter : JsonWriter
	{
		public JsonStreamWriter() { }
		public JsonStreamWriter(TextWriter writer) : base(writer) { }
		/// <summary>hasItems tells whether anything was written since the start; the package's writer tracks that itself.</summary>
		public void WriteArrayEnd(bool hasItems) { WriteArrayEnd(); }
		public void WriteObjectEnd(bool hasItems) { WriteObjectEnd(); }
	}

	public static class JsonHooks
	{
		const BindingFlags Static = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		public static T ToObject<T>(string json) { return (T)ToObject(typeof(T), JsonMapper.ToObject(json)); }

		public static string ToJson(object obj, bool pretty)
		{
			var sw = new StringWriter();
			var writer = new JsonStreamWriter(sw) { PrettyPrint = pretty };
			Write(obj, writer);
			return sw.ToString();
		}

		static object Raw(IJsonWrapper w)
		{
			if (w == null) return null;
			if (w.IsInt) return w.GetInt();
			if (w.IsLong) return w.GetLong();
			if (w.IsDouble) return w.GetDouble();
			if (w.IsBoolean) return w.GetBoolean();
			if (w.IsString) return w.GetString();
			return w;
		}

		static object Key(Type t, string key)
		{
			if (t == typeof(string)) return key;
			if (t.IsEnum) return Enum.Parse(t, key);
			return System.Convert.ChangeType(key, t, CultureInfo.InvariantCulture);
		}

		public static object ToObject(Type t, IJsonWrapper w)
		{
			if (w == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			var convert = t.GetMethod("Convert", Static, null, new[] { typeof(IJsonWrapper) }, null);
			if (convert != null && t.IsAssignableFrom(convert.ReturnType)) return convert.Invoke(null, new object[] { w });
			var nullable = Nullable.GetUnderlyingType(t);
			if (nullable != null) t = nullable;
			if (t == typeof(object) || typeof(IJsonWrapper).IsAssignableFrom(t)) return w;
			if (t.IsEnum) return Enum.ToObject(t, w.IsString ? Enum.Parse(t, w.GetString()) : Raw(w));
			if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal))
			{
				var raw = Raw(w);
				return t == typeof(string) ? System.Convert.ToString(raw, CultureInfo.InvariantCulture) : System.Convert.ChangeType(raw, t, CultureInfo.InvariantCulture);
			}
			if (t.IsArray)
			{
				var array = Array.CreateInstance(t.GetElementType(), w.Count);
				for (int i = 0; i < w.Count; i++) array.SetValue(ToObject(t.GetElementType(), (IJsonWrapper)((IList)w)[i]), i);
				return array;
			}
			var obj = Activator.CreateInstance(t, true);
			if (obj is IDictionary dict)
			{
				var args = t.GetGenericArguments();
				foreach (DictionaryEntry kv in (IDictionary)w) dict[Key(args[0], (string)kv.Key)] = ToObject(args[1], kv.Value as IJsonWrapper);
				return obj;
			}
			if (obj is IList list)
			{
				var element = t.GetGenericArguments()[0];
				foreach (IJsonWrapper item in (IList)w) list.Add(ToObject(element, item));
				return obj;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>))
			{
				var add = t.GetMethod("Add");
				foreach (IJsonWrapper item in (IList)w) add.Invoke(obj, new[] { ToObject(t.GetGenericArguments()[0], item) });
				return obj;
			}
			foreach (DictionaryEntry kv in (IDictionary)w)
			{
				var name = (string)kv.Key;
				var f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance);
				if (f != null && !f.IsInitOnly) { f.SetValue(obj, ToObject(f.FieldType, kv.Value as IJsonWrapper)); continue; }
				var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) p.SetValue(obj, ToObject(p.PropertyType, kv.Value as IJsonWrapper));
			}
			return obj;
		}

		static bool Skipped(MemberInfo m)
		{
			foreach (var a in m.GetCustomAttributes(true))
			{
				var n = a.GetType().Name;
				if (n == "NonSerializedAttribute" || n == "NonSerializedPropertyAttribute" || n == "NonSerializedPropertyAttribute`1") return true;
			}
			return false;
		}

		public static void Write(object obj, JsonStreamWriter writer)
		{
			if (obj == null) { writer.Write((string)null); return; }
			var t = obj.GetType();
			var export = t.GetMethod("Export", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(JsonStreamWriter) }, null);
			if (export != null) { export.Invoke(obj, new object[] { writer }); return; }
			export = t.GetMethod("Export", Static, null, new[] { t, typeof(JsonStreamWriter) }, null);
			if (export != null) { export.Invoke(null, new[] { obj, writer }); return; }
			switch (obj)
			{
				case string s: writer.Write(s); return;
				case bool b: writer.Write(b); return;
				case float f: writer.Write(f); return;
				case double d: writer.Write(d); return;
				case decimal m: writer.Write(m); return;
				case ulong ul: writer.Write(ul); return;
				case long l: writer.Write(l); return;
				case Enum e: writer.Write(System.Convert.ToInt64(e)); return;
				case IJsonWrapper j: j.ToJson(writer); return;
			}
			if (t.IsPrimitive) { writer.Write(System.Convert.ToInt64(obj)); return; }
			if (obj is IDictionary dict)
			{
				writer.WriteObjectStart();
				foreach (DictionaryEntry kv in dict)
				{
					writer.WritePropertyName(System.Convert.ToString(kv.Key, CultureInfo.InvariantCulture));
					Write(kv.Value, writer);
				}
				writer.WriteObjectEnd();
				return;
			}
			if (obj is IEnumerable seq)
			{
				writer.WriteArrayStart();
				foreach (var item in seq) Write(item, writer);
				writer.WriteArrayEnd();
				return;
			}
			writer.WriteObjectStart();
			foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || Skipped(f)) continue;
				writer.WritePropertyName(f.Name);
				Write(f.GetValue(obj), writer);
			}
			foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || Skipped(p)) continue;
				writer.WritePropertyName(p.Name);
				Write(p.GetValue(obj), writer);
			}
			writer.WriteObjectEnd();
		}
	}

	public static class JsonMapperAdditions
	{
		extension(JsonMapper)
		{
			/// <summary>Writes obj as JSON to the file at path. The last flag is taken and not used.</summary>
			public static void ToJson(string path, object obj, bool prettyPrint, bool flag)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
				File.WriteAllText(path, JsonHooks.ToJson(obj, prettyPrint));
			}
		}
	}
}
