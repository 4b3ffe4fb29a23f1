// Stand-in for the game's server: the client's data tables, read from the same JSON files under
// the game's Resources/Data folder (one object a row, fields named as in the table's Model class).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed class Tables
    {
        public readonly string DataDir;
        readonly Dictionary<string, JArray> loaded = new Dictionary<string, JArray>();

        public Tables(string dataDir)
        {
            DataDir = dataDir ?? Find();
        }

        /// <summary>
        /// src/Resources/Data in the working directory or the first folder above it (or above the
        /// program) that has one.
        /// </summary>
        static string Find()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "src", "Resources", "Data");
                    if (Directory.Exists(path))
                        return path;
                }
            }
            return null;
        }

        /// <summary>
        /// The rows of a table by its file name (Exp for Exp.json); no rows when the file is absent.
        /// </summary>
        public JArray Rows(string table)
        {
            JArray rows;
            if (!loaded.TryGetValue(table, out rows))
            {
                string path = DataDir == null ? null : Path.Combine(DataDir, table + ".json");
                rows = path != null && File.Exists(path) ? JArray.Parse(File.ReadAllText(path)) : new JArray();
                loaded[table] = rows;
            }
            return rows;
        }

        /// <summary>
        /// The row whose id is the given one, or null.
        /// </summary>
        public JObject Row(string table, int id)
        {
            foreach (JToken row in Rows(table))
            {
                if (row.Type == JTokenType.Object && (int?)row["id"] == id)
                    return (JObject)row;
            }
            return null;
        }

        /// <summary>
        /// The smallest id of a table's rows, or fallback when it has none.
        /// </summary>
        public int FirstId(string table, int fallback = 0)
        {
            int? first = null;
            foreach (JToken row in Rows(table))
            {
                int? id = row.Type == JTokenType.Object ? (int?)row["id"] : null;
                if (id != null && (first == null || id < first))
                    first = id;
            }
            return first ?? fallback;
        }

        /// <summary>
        /// A field of a row as an int, or fallback when the row or the field is missing.
        /// </summary>
        public int Int(string table, int id, string field, int fallback = 0)
        {
            JObject row = Row(table, id);
            JToken value = row == null ? null : row[field];
            return value == null || value.Type == JTokenType.Null ? fallback : (int)value;
        }
    }
}
