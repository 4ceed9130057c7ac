/*
 * Builds the empty schema that the combo setter binds when the interface list comes back with no
 * rows: eleven string columns and no rows.
 */
using System.Data;

namespace DordaVik.FormSetter
{
    class DataTableSetter
    {
        /// <summary>
        /// Each call returns a new table, so a caller can bind or fill it without affecting another
        /// caller's copy.
        /// </summary>
        public DataTable setDgvInterfaceDataTable ()
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("ID", typeof(string)));
            table.Columns.Add(new DataColumn("HospitalDr", typeof(string)));
            table.Columns.Add(new DataColumn("InterfaceID", typeof(string)));
            table.Columns.Add(new DataColumn("InterfaceName", typeof(string)));
            table.Columns.Add(new DataColumn("HospitalNO", typeof(string)));
            table.Columns.Add(new DataColumn("HospitalLevel", typeof(string)));
            table.Columns.Add(new DataColumn("CenterURL", typeof(string)));
            table.Columns.Add(new DataColumn("CenterURL2", typeof(string)));
            table.Columns.Add(new DataColumn("DLLName", typeof(string)));
            table.Columns.Add(new DataColumn("AreaCode", typeof(string)));
            table.Columns.Add(new DataColumn("UseFlag", typeof(string)));
            return table;
        }
    }



}
