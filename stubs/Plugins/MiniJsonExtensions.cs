// Stands in for the MiniJSON library's extension methods (MiniJsonExtensions); the JSON work is done by LitJson.
// Objects become Hashtable, arrays ArrayList, numbers int/long/double, true/false bool; null or empty text gives null.
using System;
using System.Collections;
using LitJson;

public static class MiniJsonExtensions
{
    public static Hashtable hashtableFromJson(this string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            JsonReader r = new JsonReader(json);
            return r.Read() ? Read(r) as Hashtable : null;
        }
        catch (JsonException) { return null; }
    }

    static object Read(JsonReader r)
    {
        if (r.Token == JsonToken.ObjectStart)
        {
            Hashtable h = new Hashtable();
            while (r.Read() && r.Token == JsonToken.PropertyName)
            {
                string key = (string)r.Value;
                r.Read();
                h[key] = Read(r);
            }
            return h;
        }
        if (r.Token == JsonToken.ArrayStart)
        {
            ArrayList a = new ArrayList();
            while (r.Read() && r.Token != JsonToken.ArrayEnd) a.Add(Read(r));
            return a;
        }
        return r.Value;
    }

    // Keys are written with ToString (enum names, numbers as text).
    public static string toJson(this Hashtable obj)
    {
        if (obj == null) return null;
        JsonWriter w = new JsonWriter();
        Write(w, obj);
        return w.ToString();
    }

    static void Write(JsonWriter w, object o)
    {
        if (o == null) w.Write((string)null);
        else if (o is string || o is Enum || o is char) w.Write(o.ToString());
        else if (o is bool) w.Write((bool)o);
        else if (o is IDictionary)
        {
            w.WriteObjectStart();
            foreach (DictionaryEntry e in (IDictionary)o)
            {
                w.WritePropertyName(e.Key.ToString());
                Write(w, e.Value);
            }
            w.WriteObjectEnd();
        }
        else if (o is IEnumerable)
        {
            w.WriteArrayStart();
            foreach (object x in (IEnumerable)o) Write(w, x);
            w.WriteArrayEnd();
        }
        else if (o is float || o is double || o is decimal) w.Write(Convert.ToDouble(o));
        else if (o is IConvertible) w.Write(Convert.ToInt64(o));
        else w.Write(o.ToString());
    }
}
