// Stand-in database layer of HostServer (see Program.cs): SQLite through Mono.Data.Sqlite.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Db
    {
        public static SqliteConnection Conn;

        public static void Open(string file, string schema, string seed)
        {
            if (File.Exists(file)) File.Delete(file);
            Conn = new SqliteConnection("Data Source=" + file);
            Conn.Open();
            Exec(schema);
            Exec(seed);
        }

        private static SqliteCommand Command(string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, Conn);
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] is JToken t ? ((JValue)t).Value : args[i]);
            return cmd;
        }

        /// <summary>Runs a statement; parameters are @p0, @p1, ...; returns the rows changed.</summary>
        public static int Exec(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sql, args)) return cmd.ExecuteNonQuery();
        }

        public static long LastId()
        {
            using (SqliteCommand cmd = Command("SELECT last_insert_rowid()", new object[0])) return (long)cmd.ExecuteScalar();
        }

        /// <summary>Runs a query; parameters are @p0, @p1, ...; returns the rows as JSON objects.</summary>
        public static JArray Query(string sql, params object[] args)
        {
            JArray rows = new JArray();
            using (SqliteCommand cmd = Command(sql, args))
            using (IDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    JObject row = new JObject();
                    for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? JValue.CreateNull() : new JValue(r.GetValue(i));
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>The reply shape of the HIS and the insurance platform.</summary>
        public static JObject Reply(JToken result, string msg = "")
        {
            return new JObject { { "errorCode", 0 }, { "errorMessage", msg }, { "result", result } };
        }

        public static JObject Error(int code, string msg)
        {
            return new JObject { { "errorCode", code }, { "errorMessage", msg }, { "result", null } };
        }
    }
}
