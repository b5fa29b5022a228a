/*
 * Wraps a Hashtable of protocol values and turns it into JSON text and back with LitJson,
 * optionally passing that text through AES and Base64. Decoding rebuilds plain .NET values through
 * FromJson, so a decoded table holds Hashtables, ArrayLists, strings, numbers and booleans instead
 * of JsonData. The encrypting forms only add Encrypt after encoding or Decrypt before decoding, so
 * both ends need the same Key and IV.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace ClientUse
{
    /// <summary>
    /// Key/value table of the web service protocol: written as JSON, and for the _Encrypt forms
    /// encrypted with AES under the protocol's fixed key and sent as Base64.
    /// </summary>
    public class TableParams
    {
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("match3.clientuse.tableparams.key");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("clientuse.iv.016");

        private Hashtable table;

        public TableParams()
        {
            table = new Hashtable();
        }

        /// <summary>
        /// The given Hashtable itself is used, so a change made through either reference is seen
        /// through the other.
        /// </summary>
        public TableParams(Hashtable table)
        {
            this.table = table;
        }

        public object this[string key]
        {
            get { return table[key]; }
            set { table[key] = value; }
        }

        /// <summary>
        /// Add throws on a key that is already present, whereas the indexer setter replaces its
        /// value.
        /// </summary>
        public void Add(string key, object value)
        {
            table.Add(key, value);
        }

        public string Encode2String_noEncypt()
        {
            return ToJson(table);
        }

        public string Encode2String_Encrypt()
        {
            return Encrypt(Encode2String_noEncypt());
        }

        public static TableParams DecodeFromString_noEncypt(string str)
        {
            // The cast expects an object at the top level of the JSON; an array there makes the
            // cast throw.
            return new TableParams((Hashtable)FromJson(JsonMapper.ToObject(str)));
        }

        public static TableParams DecodeFromString_Encypt(string str)
        {
            return DecodeFromString_noEncypt(Decrypt(str));
        }

        public static ArrayList DecodeFromString2ArrayList_noEncypt(string str)
        {
            JsonData data = JsonMapper.ToObject(str);
            // A top level that is not an array gives null instead of throwing.
            return data.IsArray ? (ArrayList)FromJson(data) : null;
        }

        public static ArrayList DecodeFromString2ArrayList_Encypt(string str)
        {
            return DecodeFromString2ArrayList_noEncypt(Decrypt(str));
        }

        /// <summary>JSON of a table or a list (tables, lists, strings, numbers and booleans inside).</summary>
        public static string ToJson(object value)
        {
            TableParams tp = value as TableParams;
            return JsonMapper.ToJson(tp != null ? tp.table : value);
        }

        /// <summary>
        /// Numbers are tried as int, then long, then double, so 5 comes back as an int and 5.5 as a
        /// double; whatever is left falls to the bool cast.
        /// </summary>
        private static object FromJson(JsonData data)
        {
            if (data == null)
                return null;
            if (data.IsObject)
            {
                Hashtable ht = new Hashtable();
                foreach (string key in data.Keys)
                    ht[key] = FromJson(data[key]);
                return ht;
            }
            if (data.IsArray)
            {
                ArrayList list = new ArrayList();
                for (int i = 0; i < data.Count; i++)
                    list.Add(FromJson(data[i]));
                return list;
            }
            if (data.IsString) return (string)data;
            if (data.IsInt) return (int)data;
            if (data.IsLong) return (long)data;
            if (data.IsDouble) return (double)data;
            return (bool)data;
        }

        public static string Encrypt(string plain)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform enc = aes.CreateEncryptor(Key, IV))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(plain);
                // TransformFinalBlock pads the UTF-8 bytes out to whole AES blocks, so a 5-byte
                // text becomes 16 bytes, which is 24 Base64 characters.
                return Convert.ToBase64String(enc.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string cipher)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform dec = aes.CreateDecryptor(Key, IV))
            {
                byte[] bytes = Convert.FromBase64String(cipher);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
