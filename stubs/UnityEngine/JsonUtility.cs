// Stand-in for the Unity engine's JSON serializer (UnityEngine.JsonUtility): a reflection walk over serialized fields, System.Text.Json for the text.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Writes and reads the serialized fields of an object: public instance fields and non-public
    /// ones marked [SerializeField], neither readonly nor [NonSerialized], base-class fields first,
    /// each in declaration order. Field types written: strings, bools, numbers, enums (as numbers),
    /// one-dimensional arrays, List&lt;T&gt; and [Serializable] classes and structs (the math structs
    /// among them). Other fields (engine objects, dictionaries, delegates) are left out.
    /// </summary>
    public static class JsonUtility
    {
        // Nested classes deeper than this are left out, so a class that holds its own type ends.
        const int MaxDepth = 10;

        static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldCache = new ConcurrentDictionary<Type, FieldInfo[]>();

        static readonly HashSet<string> engineBaseTypes = new HashSet<string>
        {
            "UnityEngine.Object", "UnityEngine.Component", "UnityEngine.Behaviour", "UnityEngine.MonoBehaviour", "UnityEngine.ScriptableObject"
        };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        /// <summary>
        /// The object's serialized fields as a JSON object; "" for null, "{}" for a value that is
        /// not an object (a number, string or array). Pretty print indents by four spaces.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            Type type = obj.GetType();
            if (!IsObjectType(type))
            {
                return "{}";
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
                    WriteObject(writer, obj, type, 0);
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
            object result = FromJson(json, typeof(T));
            return result == null ? default(T) : (T)result;
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            JsonDocumentOptions options = new JsonDocumentOptions
            {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            };
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object || !IsObjectType(type))
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                object obj = CreateInstance(type);
                ReadObject(document.RootElement, obj, type, 0);
                return obj;
            }
        }

        // ---- writing ----

        static void WriteObject(Utf8JsonWriter writer, object obj, Type type, int depth)
        {
            ISerializationCallbackReceiver receiver = obj as ISerializationCallbackReceiver;
            if (receiver != null)
            {
                receiver.OnBeforeSerialize();
            }
            writer.WriteStartObject();
            foreach (FieldInfo field in SerializedFields(type))
            {
                if (!IsSupported(field.FieldType, depth + 1))
                {
                    continue;
                }
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType, depth + 1);
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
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
                WriteReal(writer, (float)value, ((float)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (type == typeof(double))
            {
                WriteReal(writer, (double)value, ((double)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (type == typeof(ulong))
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (type.IsEnum || IsInteger(type))
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (IsListType(type))
            {
                Type elementType = ElementType(type);
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, item, elementType, depth);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                // A null class is written as a fresh one, with its initial field values.
                WriteObject(writer, value ?? CreateInstance(type), type, depth);
            }
        }

        static void WriteReal(Utf8JsonWriter writer, double value, string text)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                writer.WriteStringValue(text);
            }
            else
            {
                writer.WriteRawValue(text);
            }
        }

        // ---- reading ----

        static void ReadObject(JsonElement element, object target, Type type, int depth)
        {
            if (element.ValueKind == JsonValueKind.Object)
            {
                foreach (FieldInfo field in SerializedFields(type))
                {
                    JsonElement value;
                    if (!IsSupported(field.FieldType, depth + 1) || !element.TryGetProperty(field.Name, out value))
                    {
                        continue;
                    }
                    field.SetValue(target, ReadValue(value, field.FieldType, field.GetValue(target), depth + 1));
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
        /// cannot be read as that type. A JSON null reads as "", an empty array or a fresh object.
        /// </summary>
        static object ReadValue(JsonElement element, Type type, object current, int depth)
        {
            JsonValueKind kind = element.ValueKind;
            if (type == typeof(string))
            {
                if (kind == JsonValueKind.String)
                {
                    return element.GetString();
                }
                if (kind == JsonValueKind.Null)
                {
                    return "";
                }
                return kind == JsonValueKind.Number || kind == JsonValueKind.True || kind == JsonValueKind.False ? element.GetRawText() : current;
            }
            if (current == null && type.IsValueType)
            {
                current = Activator.CreateInstance(type);
            }
            if (type == typeof(bool))
            {
                double number;
                bool flag;
                if (kind == JsonValueKind.True || kind == JsonValueKind.False)
                {
                    return kind == JsonValueKind.True;
                }
                if (TryReadNumber(element, out number))
                {
                    return number != 0;
                }
                if (kind == JsonValueKind.String && bool.TryParse(element.GetString(), out flag))
                {
                    return flag;
                }
                return current;
            }
            if (type == typeof(float) || type == typeof(double))
            {
                double number;
                if (!TryReadNumber(element, out number))
                {
                    return current;
                }
                return type == typeof(float) ? (object)(float)number : number;
            }
            if (type.IsEnum || IsInteger(type))
            {
                return ReadInteger(element, type, current);
            }
            if (IsListType(type))
            {
                Type elementType = ElementType(type);
                List<object> items = new List<object>();
                if (kind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        items.Add(ReadValue(item, elementType, null, depth));
                    }
                }
                else if (kind != JsonValueKind.Null)
                {
                    return current;
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (kind != JsonValueKind.Object && kind != JsonValueKind.Null)
            {
                return current;
            }
            object obj = CreateInstance(type);
            ReadObject(element, obj, type, depth);
            return obj;
        }

        static object ReadInteger(JsonElement element, Type type, object current)
        {
            long whole;
            double number;
            if (element.ValueKind == JsonValueKind.Number && element.TryGetInt64(out whole))
            {
                // Exact, whatever the size.
            }
            else if (TryReadNumber(element, out number))
            {
                whole = (long)Math.Truncate(number);
            }
            else if (type.IsEnum && element.ValueKind == JsonValueKind.String && Enum.IsDefined(type, element.GetString()))
            {
                return Enum.Parse(type, element.GetString());
            }
            else
            {
                return current;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, whole);
            }
            return type == typeof(ulong) ? (object)unchecked((ulong)whole) : Convert.ChangeType(whole, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A JSON number, or a string holding one (NaN and the infinities are written as strings).
        /// </summary>
        static bool TryReadNumber(JsonElement element, out double number)
        {
            if (element.ValueKind == JsonValueKind.Number)
            {
                return element.TryGetDouble(out number);
            }
            if (element.ValueKind == JsonValueKind.String)
            {
                return double.TryParse(element.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            }
            number = 0;
            return false;
        }

        // ---- types and fields ----

        static bool IsInteger(Type type)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
                || type == typeof(sbyte) || type == typeof(uint) || type == typeof(ushort) || type == typeof(ulong);
        }

        static bool IsListType(Type type)
        {
            return (type.IsArray && type.GetArrayRank() == 1)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        static bool IsEngineObject(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.FullName == "UnityEngine.Object")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A class or struct that can be written as a JSON object at the top level.
        /// </summary>
        static bool IsObjectType(Type type)
        {
            return !type.IsPrimitive && !type.IsEnum && !type.IsArray && !type.IsInterface && !type.IsAbstract
                && type != typeof(string) && type != typeof(decimal) && !IsListType(type);
        }

        /// <summary>
        /// Whether a field of this type is written, at the given nesting depth.
        /// </summary>
        static bool IsSupported(Type type, int depth)
        {
            if (type == typeof(string) || type == typeof(bool) || type == typeof(float) || type == typeof(double)
                || type.IsEnum || IsInteger(type))
            {
                return true;
            }
            if (IsListType(type))
            {
                Type elementType = ElementType(type);
                return !IsListType(elementType) && IsSupported(elementType, depth);
            }
            return depth <= MaxDepth
                && IsObjectType(type)
                && !type.ContainsGenericParameters
                && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(type)
                && !IsEngineObject(type);
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            return fieldCache.GetOrAdd(type, CollectFields);
        }

        static FieldInfo[] CollectFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !engineBaseTypes.Contains(t.FullName); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                FieldInfo[] declared = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                foreach (FieldInfo field in declared.OrderBy(f => f.MetadataToken))
                {
                    bool notSerialized = field.IsDefined(typeof(NonSerializedAttribute), false);
                    bool marked = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (marked && !notSerialized && !field.IsInitOnly)
                    {
                        fields.Add(field);
                    }
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// A value type's default, a class from its parameterless constructor (public or not), or,
        /// when it has none, an uninitialized instance.
        /// </summary>
        static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
