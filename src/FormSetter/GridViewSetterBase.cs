/*
 * Shared helpers for building grid columns and filling drop-downs from a SQL query.
 * GetDBLKComboxTable sends the SQL string to the insurance service and converts the result of the
 * reply into a DataTable. SetDBLKCombox and SetCombox bind that table to a DBLookupCombox or to a
 * plain ComboBox. Subclasses lay out grid columns one at a time with AddDGVColumn.
 */
namespace DordaVik.FormSetter
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Newtonsoft.Json.Linq;
    using PTControl;
    using DordaVik.Helper;

   

    
    public class GridViewSetterBase
    {
        /// <param name="dgv"></param>
        /// <param name="headerText">字段描述</param>
        /// <param name="dataPropertyName">数据库字段名称</param>
        /// <param name="width">字段列宽</param>
        protected void AddDGVColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {

            DataGridViewColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = headerText;
            col.Width = width;
            col.DataPropertyName = dataPropertyName;
            col.Name = dataPropertyName;
            dgv.Columns.Add(col);
        }


        /// <summary>
        /// 给下拉框赋值
        /// </summary>
        public void SetDBLKCombox(ref DBLookupCombox dblcbx, string sqlStr)
        {
            // Any exception from the service call propagates to the caller, because nothing is
            // caught on this path.
            SetDBLKCombox(ref dblcbx, GetDBLKComboxTable(sqlStr));
        }

        public void SetDBLKCombox(ref DBLookupCombox dblcbx, DataTable dt)
        {
            // A null table leaves the control untouched.
            if (dt == null)
                return;
            dblcbx.sDisplayField = "Code,Name,SearchCode";
            dblcbx.sDisplayMember = "名称";
            dblcbx.sKeyWords = "Code,SearchCode"; //指定进行查询的字段，逗号(,)分隔, 一般指定为展示代码和名称的字段
            dblcbx.DataSource = dt;
            dblcbx.RowFilterVisible = true; //启用筛选行（默认此项是关闭的） //设为False时, 则不进行流动查询
            dblcbx.TextBox.Width = 400;
            dblcbx.DataGridView.Width = 400;
            // These renames assume that, once DataSource is set, the grid has at least three
            // columns in Code, Name, SearchCode order. Column 1 gets 名称, the same text given to
            // sDisplayMember.
            dblcbx.DataGridView.Columns[0].Name = "编码";
            dblcbx.DataGridView.Columns[1].Name = "名称";
            dblcbx.DataGridView.Columns[2].Name = "查找码";
            dblcbx.DataGridView.Columns[0].Width = 100;
            dblcbx.DataGridView.Columns[1].Width = 200;
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        public DataTable GetDBLKComboxTable(string sqlStr)
        {
            InvokeHelper invoker = new InvokeHelper();

            // Using dynamic JObject lets properties be set by name. The request becomes
            // {"params":[{"sqlStr":...}],"code":"09010014"}.
            dynamic jsonDic = new JObject();
            dynamic dataDic = new JObject();

            dataDic.sqlStr = sqlStr;

            JArray paramArray = new JArray();
            paramArray.Add(dataDic);

            jsonDic.Add("params", paramArray);
            jsonDic.code = "09010014";

            string jsonDicString = jsonDic.ToString();
            JObject value = invoker.invokeInsuService(jsonDicString, "获取下拉框消息");

            // The result token must be an array of flat row objects, whose properties become the
            // table's columns.
            DataTable dt = (DataTable)value["result"].ToObject(typeof(DataTable));

            return dt;
        }

        /// <param name="cbx"></param>
        /// <param name="sqlStr"></param>
        public void SetCombox(ref ComboBox cbx, string sqlStr,string displayMember = "Name",string valueMember = "Code")
        {
            try
            {

                // The data source is assigned only after the table arrives. A failing fetch
                // therefore leaves cbx bound as it was, and only a message naming the control is
                // shown.
                cbx.DataSource = GetDBLKComboxTable(sqlStr);
                cbx.DisplayMember = displayMember;
                cbx.ValueMember = valueMember;
            }
            catch (Exception ex)
            {

                MessageBox.Show("SetCombox" + "控件" + cbx.Name + "设置异常：" + ex.Message);
            }

        }

    }
}
