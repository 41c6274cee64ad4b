// Stand-in for the Unity engine's serialization: which fields an Instantiate copies, prefab files
// (plain JSON) and the blank children that stand for links an editor would have made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Event)]
	public sealed class HideInInspector : Attribute
	{
	}

	internal static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 4;

		static bool IsEngineBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
					{
						yield return f;
					}
				}
			}
		}

		static bool IsObjectType(Type t) => typeof(Object).IsAssignableFrom(t);

		static Type ElementType(Type t)
		{
			if (t.IsArray)
			{
				return t.GetElementType();
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return t.GetGenericArguments()[0];
			}
			return null;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			if (value is Object o)
			{
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			Type t = value.GetType();
			if (ElementType(t) != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// A Serializable class value is copied only one level deep here, so its own lists and
			// nested objects stay shared with the original. Unity's Instantiate copies them by
			// value all the way down.
			if (t.IsClass && t != typeof(string) && t.IsSerializable)
			{
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			}
			return value;
		}

		static bool Copyable(Type t)
		{
			Type e = ElementType(t);
			if (e != null)
			{
				return Copyable(e);
			}
			// Any struct counts as copyable here, where Unity serializes a custom struct field
			// only when the struct is marked Serializable.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || IsObjectType(t) || t.IsSerializable;
		}

		internal static void Copy(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				if (Copyable(f.FieldType))
				{
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		// A link the file leaves unset becomes a blank child carrying the linked type; a type already
		// on the chain is left null, and arrays stay empty.
		internal static void FillLinks(Component c, List<Type> chain, int depth)
		{
			if (c is Transform)
			{
				return;
			}
			chain.Add(c.GetType());
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null && !(f.GetValue(c) is Object o && !o))
				{
					continue;
				}
				if (t.IsArray)
				{
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
					continue;
				}
				if (ElementType(t) != null)
				{
					f.SetValue(c, Activator.CreateInstance(t));
					continue;
				}
				if (depth >= MaxDepth || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) || t.IsAbstract || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Behaviour))
				{
					continue;
				}
				if (chain.Exists(x => t.IsAssignableFrom(x)))
				{
					continue;
				}
				GameObject child = new GameObject(f.Name, c.gameObject.m_IsPrefab);
				child.transform.SetParent(c.transform, false);
				if (t == typeof(GameObject))
				{
					f.SetValue(c, child);
				}
				else if (t == typeof(Transform))
				{
					f.SetValue(c, child.transform);
				}
				else
				{
					Component added = child.AddComponent(t);
					f.SetValue(c, added);
					FillLinks(added, new List<Type>(chain), depth + 1);
				}
			}
		}

		// Prefab files: { "components": { "Type": { "field": value } }, "children": { "name": { … } },
		// "active": bool, "tag": "…" }. A string given to a GameObject or Component field names a child
		// by path (from the prefab's root), or else a Resources path.
		internal static GameObject BuildPrefab(string name, string json)
		{
			using JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			bool was = Engine.s_BuildingPrefab;
			Engine.s_BuildingPrefab = true;
			try
			{
				List<KeyValuePair<Component, JsonElement>> values = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = BuildNode(name, doc.RootElement, null, values);
				foreach (KeyValuePair<Component, JsonElement> v in values)
				{
					foreach (JsonProperty p in v.Value.EnumerateObject())
					{
						SetMember(v.Key, p.Name, p.Value, root);
					}
				}
				foreach (Component c in root.Collect<Component>(true, true))
				{
					FillLinks(c, new List<Type>(), 0);
				}
				return root;
			}
			finally
			{
				Engine.s_BuildingPrefab = was;
			}
		}

		static GameObject BuildNode(string name, JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> values)
		{
			GameObject go = new GameObject(name, true);
			go.transform.SetParent(parent, false);
			if (node.ValueKind != JsonValueKind.Object)
			{
				return go;
			}
			if (node.TryGetProperty("active", out JsonElement active))
			{
				go.m_ActiveSelf = active.GetBoolean();
			}
			if (node.TryGetProperty("tag", out JsonElement tag))
			{
				go.tag = tag.GetString();
			}
			if (node.TryGetProperty("components", out JsonElement comps))
			{
				foreach (JsonProperty p in comps.EnumerateObject())
				{
					Type t = Engine.FindType(p.Name);
					if (t == null)
					{
						Debug.LogWarning("The referenced script on this Behaviour (" + p.Name + ") is missing!");
						continue;
					}
					Component c = go.GetComponent(t) ?? go.AddComponent(t);
					if (p.Value.ValueKind == JsonValueKind.Object)
					{
						values.Add(new KeyValuePair<Component, JsonElement>(c, p.Value.Clone()));
					}
				}
			}
			if (node.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonProperty p in children.EnumerateObject())
				{
					BuildNode(p.Name, p.Value, go.transform, values);
				}
			}
			return go;
		}

		static void SetMember(Component c, string member, JsonElement value, GameObject root)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, Fields);
				if (f != null)
				{
					f.SetValue(c, Convert(value, f.FieldType, root));
					return;
				}
				PropertyInfo p = t.GetProperty(member, Fields);
				if (p != null && p.CanWrite)
				{
					p.SetValue(c, Convert(value, p.PropertyType, root));
					return;
				}
			}
			Debug.LogWarning("Prefab " + root.name + ": " + c.GetType().Name + " has no member " + member);
		}

		static float F(JsonElement e, int i) => e.GetArrayLength() > i ? e[i].GetSingle() : 0f;

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null)
			{
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			if (t == typeof(string))
			{
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			}
			if (t.IsEnum)
			{
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			}
			if (t == typeof(bool))
			{
				return v.GetBoolean();
			}
			if (t.IsPrimitive || t == typeof(decimal))
			{
				return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(Vector3))
			{
				return new Vector3(F(v, 0), F(v, 1), F(v, 2));
			}
			if (t == typeof(Vector2))
			{
				return new Vector2(F(v, 0), F(v, 1));
			}
			if (t == typeof(Vector4))
			{
				return new Vector4(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			}
			if (t == typeof(Color))
			{
				return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1f);
			}
			Type e = ElementType(t);
			if (e != null)
			{
				IList list = t.IsArray ? Array.CreateInstance(e, v.GetArrayLength()) : (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					object x = Convert(item, e, root);
					if (t.IsArray)
					{
						list[i++] = x;
					}
					else
					{
						list.Add(x);
					}
				}
				return list;
			}
			if (IsObjectType(t))
			{
				string path = v.GetString();
				Transform found = path.Length == 0 ? root.transform : root.transform.Find(path);
				if (found != null)
				{
					if (t == typeof(GameObject))
					{
						return found.gameObject;
					}
					return found.gameObject.GetComponent(t);
				}
				return Resources.Load(path, t);
			}
			return JsonSerializer.Deserialize(v.GetRawText(), t, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
