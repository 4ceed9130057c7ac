// Stand-in for the hospital insurance platform's catalogue maintenance and settlement-record search (/insu,
// part of HostServer, see Program.cs): 09010141 import catalogue rows, 09010142 catalogue of a type,
// 09010143 save one catalogue entry, 09010144 settlement records. Data in HB_MedInsuDirectory and BS_MedInsuSettlement.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class InsuDirectory
    {
        // Columns of one line of the center's catalogue file (see Center.Catalog), in order
        private static readonly string[] FileColumns = { "Code", "Name", "Specification", "DosageFormName", "UnitOfValuation",
            "ChargeItemLevel", "StartDate", "EndDate", "ValidFlag", "VersionNO" };

        public static JObject Handle(string code, JObject p)
        {
            switch (code)
            {
                case "09010141": return Import(p);
                case "09010142":
                    JArray rows = Db.Query("SELECT * FROM HB_MedInsuDirectory WHERE Interface_Dr=@p0 AND HisType=@p1 ORDER BY ID", p["Interface_Dr"], p["HisType"]);
                    return Db.Reply(new JObject { { "data", rows }, { "total", rows.Count } });
                case "09010143": return Save(p);
                case "09010144":
                    JArray setl = Db.Query("SELECT * FROM BS_MedInsuSettlement WHERE ValidFlag=1 AND billType=1 AND Hospital_Dr=@p0"
                        + " AND (@p1='' OR Adm_Dr=@p1) AND (@p2='' OR PatientName LIKE '%'||@p2||'%')"
                        + " AND (@p3='' OR OccurTime>=@p3) AND (@p4='' OR OccurTime<=@p4) ORDER BY ID",
                        p["Hospital_Dr"], (string)p["Adm_Dr"] ?? "", (string)p["PatientName"] ?? "", (string)p["StartTime"] ?? "", (string)p["EndTime"] ?? "");
                    return Db.Reply(new JObject { { "data", setl }, { "total", setl.Count } });
            }
            return null;
        }

        /// <summary>Each row replaces the entry of the same code in that catalogue, or is added.</summary>
        private static JObject Import(JObject p)
        {
            JArray rows = (JArray)p["rows"];
            foreach (JArray row in rows)
            {
                JObject entry = new JObject { { "Interface_Dr", p["Interface_Dr"] }, { "HisType", p["HisType"] }, { "UseFlag", "1" } };
                for (int i = 0; i < FileColumns.Length && i < row.Count; i++) entry[FileColumns[i]] = row[i];
                JArray old = Db.Query("SELECT ID FROM HB_MedInsuDirectory WHERE Interface_Dr=@p0 AND HisType=@p1 AND Code=@p2", entry["Interface_Dr"], entry["HisType"], entry["Code"]);
                entry["ID"] = old.Count > 0 ? old[0]["ID"] : "";
                Store(entry);
            }
            return Db.Reply(null, "导入" + rows.Count + "条");
        }

        private static JObject Save(JObject p)
        {
            if (string.IsNullOrEmpty((string)p["Code"]) || string.IsNullOrEmpty((string)p["Name"])) return Db.Error(-1, "目录编码和名称不能为空");
            Store(p);
            return Db.Reply(null, "保存成功");
        }

        /// <summary>Inserts the entry (ID empty) or updates row ID, with the keys that are columns of the table.</summary>
        private static void Store(JObject entry)
        {
            string[] cols = Db.Query("PRAGMA table_info(HB_MedInsuDirectory)").Select(c => (string)c["name"]).Where(n => n != "ID" && entry[n] != null).ToArray();
            object[] args = cols.Select(n => (object)entry[n]).Concat(new object[] { entry["ID"] }).ToArray();
            if ((string)entry["ID"] == "")
                Db.Exec("INSERT INTO HB_MedInsuDirectory (" + string.Join(",", cols) + ") VALUES (" + string.Join(",", cols.Select((n, i) => "@p" + i)) + ")", args.Take(cols.Length).ToArray());
            else
                Db.Exec("UPDATE HB_MedInsuDirectory SET " + string.Join(",", cols.Select((n, i) => n + "=@p" + i)) + " WHERE ID=@p" + cols.Length, args);
        }
    }
}
