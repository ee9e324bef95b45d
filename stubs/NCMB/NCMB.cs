// Stand-in for the NCMB ranking backend: a store inside the process that really keeps the saved
// objects and answers the queries, each call answering on the game's thread a moment later. While a
// data file is set, the store outlives the process as a real server does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace NCMB
{
    public class NCMBException : Exception
    {
        public NCMBException(string message) : base(message) { }
    }

    /// <summary>The stand-in's own controls, for tests and the host.</summary>
    public static class NCMBServer
    {
        /// <summary>Every call fails with an NCMBException, as when the server can't be reached.</summary>
        public static bool Unreachable;
        /// <summary>While set, the tables are read from this file when first used (none: an empty store) and written back after each save.</summary>
        public static string DataFile;
        internal const double Latency = 0.25;
        internal static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
        static bool loaded;

        public static void Clear() => tables.Clear();

        internal static List<Dictionary<string, object>> Table(string className)
        {
            if (DataFile != null && !loaded)
            {
                loaded = true;
                if (System.IO.File.Exists(DataFile))
                    foreach (var kept in JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, JsonElement>>>>(System.IO.File.ReadAllText(DataFile)))
                        tables[kept.Key] = kept.Value.Select(r => r.ToDictionary(f => f.Key, f => Stored(f.Value))).ToList();
            }
            if (!tables.TryGetValue(className, out var t)) tables[className] = t = new List<Dictionary<string, object>>();
            return t;
        }

        /// <summary>Whole numbers come back as integers and text as strings, as the scripts stored them.</summary>
        static object Stored(JsonElement value) =>
            value.ValueKind != JsonValueKind.Number ? value.GetString() : value.TryGetInt32(out int i) ? (object)i : value.GetDouble();

        internal static void Written()
        {
            if (DataFile != null) System.IO.File.WriteAllText(DataFile, JsonSerializer.Serialize(tables));
        }

        internal static void Call(Action work, Action<NCMBException> done) => Engine.After(Latency, () =>
        {
            if (Unreachable) { done(new NCMBException("The server could not be reached.")); return; }
            work();
            done(null);
        });

        /// <summary>Numbers compare by value whatever their type, anything else as text.</summary>
        internal static int Compare(object a, object b)
        {
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            return string.CompareOrdinal(Convert.ToString(a), Convert.ToString(b));
        }
    }

    public class NCMBObject
    {
        readonly string className;
        internal Dictionary<string, object> fields = new Dictionary<string, object>();
        internal Dictionary<string, object> record;

        public NCMBObject(string className) { this.className = className; }

        public object this[string key]
        {
            get => fields.TryGetValue(key, out var v) ? v : null;
            set => fields[key] = value;
        }

        /// <summary>A new object is stored; one that was stored or found is updated.</summary>
        public void SaveAsync(Action<NCMBException> callback) => NCMBServer.Call(() =>
        {
            if (record == null) NCMBServer.Table(className).Add(record = new Dictionary<string, object>());
            foreach (var f in fields) record[f.Key] = f.Value;
            NCMBServer.Written();
        }, callback);
    }

    public class NCMBQuery<T> where T : NCMBObject
    {
        readonly string className;
        readonly List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>();
        string descending;

        public int Limit { get; set; } = 100;
        public int Skip { get; set; }

        public NCMBQuery(string className) { this.className = className; }

        public void WhereEqualTo(string key, object value) =>
            conditions.Add(r => r.TryGetValue(key, out var v) && NCMBServer.Compare(v, value) == 0);

        public void WhereGreaterThan(string key, object value) =>
            conditions.Add(r => r.TryGetValue(key, out var v) && NCMBServer.Compare(v, value) > 0);

        public void OrderByDescending(string key) => descending = key;

        List<Dictionary<string, object>> Matches()
        {
            var rows = NCMBServer.Table(className).Where(r => conditions.All(c => c(r)));
            if (descending != null)
                rows = rows.OrderByDescending(r => r.TryGetValue(descending, out var v) ? v : null, Comparer<object>.Create(NCMBServer.Compare));
            return rows.ToList();
        }

        public void FindAsync(Action<List<T>, NCMBException> callback)
        {
            List<T> found = null;
            NCMBServer.Call(() => found = Matches().Skip(Skip).Take(Limit)
                .Select(r => (T)new NCMBObject(className) { record = r, fields = new Dictionary<string, object>(r) }).ToList(),
                e => callback(found, e));
        }

        public void CountAsync(Action<int, NCMBException> callback)
        {
            int count = 0;
            NCMBServer.Call(() => count = Matches().Count, e => callback(count, e));
        }
    }
}
