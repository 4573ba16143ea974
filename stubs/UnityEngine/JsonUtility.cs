// Stand-in for the Unity engine's JSON serializer (UnityEngine.JsonUtility): a reflection walk over serialized fields, System.Text.Json for the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Writes and reads the serialized fields of an object: public instance fields and non-public
    /// ones marked [SerializeField], neither readonly nor [NonSerialized], base-class fields first,
    /// each in declaration order. Field types written: strings, bools, ints, floats, enums (as
    /// numbers), one-dimensional arrays, List&lt;T&gt; and [Serializable] classes and structs (the
    /// math structs among them). Other fields are left out.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        /// <summary>
        /// The object's serialized fields as a JSON object; "" for null. Pretty print indents by
        /// four spaces.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            JsonWriterOptions options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    WriteObject(writer, obj, obj.GetType());
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// A new T (from its parameterless constructor) with the fields found in the JSON set; the
        /// others keep their initial values. Null or empty text gives default(T); text that is not
        /// a JSON object throws ArgumentException.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                object obj = Activator.CreateInstance(typeof(T), true);
                ReadObject(document.RootElement, obj, typeof(T));
                return (T)obj;
            }
        }

        // ---- writing ----

        static void WriteObject(Utf8JsonWriter writer, object obj, Type type)
        {
            ISerializationCallbackReceiver receiver = obj as ISerializationCallbackReceiver;
            if (receiver != null)
            {
                receiver.OnBeforeSerialize();
            }
            writer.WriteStartObject();
            foreach (FieldInfo field in SerializedFields(type))
            {
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType);
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, Type type)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type == typeof(float))
            {
                writer.WriteNumberValue((float)value);
            }
            else if (type == typeof(int) || type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (IsListType(type))
            {
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, item, ElementType(type));
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                // A null class is written as a fresh one, with its initial field values.
                WriteObject(writer, value ?? Activator.CreateInstance(type, true), type);
            }
        }

        // ---- reading ----

        static void ReadObject(JsonElement element, object target, Type type)
        {
            if (element.ValueKind == JsonValueKind.Object)
            {
                foreach (FieldInfo field in SerializedFields(type))
                {
                    JsonElement value;
                    if (element.TryGetProperty(field.Name, out value))
                    {
                        field.SetValue(target, ReadValue(value, field.FieldType, field.GetValue(target)));
                    }
                }
            }
            ISerializationCallbackReceiver receiver = target as ISerializationCallbackReceiver;
            if (receiver != null)
            {
                receiver.OnAfterDeserialize();
            }
        }

        /// <summary>
        /// The value of a field of the given type read from the element; current when the element
        /// is not of that kind. A JSON null reads as "", an empty array or a fresh object.
        /// </summary>
        static object ReadValue(JsonElement element, Type type, object current)
        {
            JsonValueKind kind = element.ValueKind;
            if (type == typeof(string))
            {
                return kind == JsonValueKind.String ? element.GetString() : (kind == JsonValueKind.Null ? "" : current);
            }
            if (type == typeof(bool))
            {
                return kind == JsonValueKind.True || kind == JsonValueKind.False ? kind == JsonValueKind.True : current;
            }
            if (type == typeof(float) || type == typeof(int) || type.IsEnum)
            {
                if (kind != JsonValueKind.Number)
                {
                    return current;
                }
                if (type == typeof(float))
                {
                    return (float)element.GetDouble();
                }
                long whole = (long)element.GetDouble();
                return type.IsEnum ? Enum.ToObject(type, whole) : (object)(int)whole;
            }
            if (IsListType(type))
            {
                if (kind != JsonValueKind.Array && kind != JsonValueKind.Null)
                {
                    return current;
                }
                Type elementType = ElementType(type);
                List<object> items = new List<object>();
                if (kind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        items.Add(ReadValue(item, elementType, null));
                    }
                }
                IList list = type.IsArray ? Array.CreateInstance(elementType, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray)
                    {
                        list[i] = items[i];
                    }
                    else
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
            if (kind != JsonValueKind.Object && kind != JsonValueKind.Null)
            {
                return current;
            }
            object obj = Activator.CreateInstance(type, true);
            ReadObject(element, obj, type);
            return obj;
        }

        // ---- types and fields ----

        static bool IsListType(Type type)
        {
            return (type.IsArray && type.GetArrayRank() == 1)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        /// <summary>
        /// Whether a field of this type is written: the types named above, lists of lists left out.
        /// </summary>
        static bool IsSupported(Type type)
        {
            if (type == typeof(string) || type == typeof(bool) || type == typeof(float) || type == typeof(int) || type.IsEnum)
            {
                return true;
            }
            if (IsListType(type))
            {
                return !IsListType(ElementType(type)) && IsSupported(ElementType(type));
            }
            return !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .OrderBy(f => f.MetadataToken)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && IsSupported(f.FieldType)));
        }
    }
}
