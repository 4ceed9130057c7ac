/*
 * Fills Sunny.UI combo boxes from service replies and reads back one field of the selected row.
 * Each setter parses the JSON array at result.data of the reply into a DataTable and binds it with
 * fixed display and value columns. On an empty array it binds an empty table that still has those
 * columns. getCbxSelectedValue depends on that binding, because it indexes the bound table by the
 * combo's SelectedIndex.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using Sunny.UI;
using System;
using System.Windows.Forms;
using System.Data;

namespace DordaVik.FormSetter
{
    class ComboxSetter
    {

        InvokeHelper invoker = new InvokeHelper();
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();

        /// <summary>
        /// A failed interface query only shows its message. The array then stays empty, so the
        /// fallback table from DataTableSetter is bound instead.
        /// </summary>
        public void setCbxInterfaceDataSource(UIComboBox cbx)
        {
            DataTable dt = new DataTable();
            JArray array = new JArray();
            try
            {
                JObject root = mIS.getInterface();
                array = JArray.Parse(JsonHelper.getDestValue(root, "result.data"));
            }
            catch (Exception e)
            {

                MessageBox.Show(e.Message);
            }

            
            // With no rows the empty fallback table is bound, so cbx keeps no stale items.
            if (array.Count == 0)
            {
                DataTableSetter setter = new DataTableSetter();
                // The fallback table has the ID and InterfaceName columns used below, so
                // DisplayMember and ValueMember resolve even when the list is empty.
                dt = setter.setDgvInterfaceDataTable();
            }
            else
            {
                // Newtonsoft builds the columns from the properties of the row objects.
                // AcceptChanges leaves every row in the Unchanged state.
                dt = (DataTable)array.ToObject(typeof(DataTable));
                dt.AcceptChanges();
            }
            cbx.DataSource = dt;
            cbx.DisplayMember = "InterfaceName";
            cbx.ValueMember = "ID";
            
        }

        public void setCbxDictionaryDataSource(string interfaceDr,string dicType,UIComboBox cbx)
        {
            InsuServices services = new InsuServices();
            DataTable dt = new DataTable();
            // Unlike the interface list, nothing here is caught, so a failing service call or
            // parse reaches the caller.
            JObject root = services.getSpecDictionary(interfaceDr, dicType);
            JArray array = new JArray();


            array = JArray.Parse(JsonHelper.getDestValue(root, "result.data"));
            if (array.Count == 0)
            {
                // No rows: an empty table of name and code is bound, so cbx keeps no stale items.
                dt.Columns.Add("name");
                dt.Columns.Add("code");
            }
            else
            {
                dt = (DataTable)array.ToObject(typeof(DataTable));
                dt.AcceptChanges();
            }
            cbx.DataSource = dt;
            cbx.DisplayMember = "name";
            cbx.ValueMember = "code";
        }

        /// <summary>
        /// Returns column selectedName of the row at SelectedIndex in the bound DataTable; for
        /// example, "code" on the third item gives dt.Rows[2]["code"]. If nothing is selected
        /// (index -1), the DataSource is not a DataTable or the column is unknown, the exception is
        /// swallowed and "" is returned.
        /// </summary>
        public string getCbxSelectedValue (UIComboBox cbx,string selectedName)
        {
            try
            {
                DataTable dt = (DataTable)cbx.DataSource;
                int i = cbx.SelectedIndex;
                return dt.Rows[i][selectedName].ToString();
            }
            catch (Exception)
            {
                return "";
            }
            
        }
    }
}
