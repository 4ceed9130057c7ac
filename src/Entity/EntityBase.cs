/*
 * Base for request and response entities. It reads property attributes by reflection to build
 * DataGridView columns and JSON. SetHeaderText turns each property that has both DisplayName and
 * StringLength into a text column sized from byte counts. It also hooks a handler that resizes
 * every column whenever a data cell changes. ConvertToDBJson keys values by Column names, while
 * ToJson uses Json.NET's default serialisation with property names. Both width calculations count
 * UTF-8 bytes via CalculateVarCharLength and scale them by 6.5.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Diagnostics.Eventing.Reader;
using System.Text;

namespace DordaVik.Entity
{
    public class EntityBase
    {

        /// <summary>
        /// Name is set to the property name so a column can be looked up by it. DisplayedCells
        /// autosizing replaces the fixed width once set.
        /// </summary>
        protected void AddDGVColumn(DataGridView dgv, string headerText,string dataPropertyName,int width=120,bool isAdapter=false)
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = headerText; // 设置表头文本
            column.Width = width; // 设置列宽（可选）
            column.DataPropertyName = dataPropertyName;
            column.Name=dataPropertyName;
            // 根据您的需求，可以进一步配置该列，例如设置bound、visible、readonly等属性
            if(isAdapter)column.AutoSizeMode= DataGridViewAutoSizeColumnMode.DisplayedCells;
            // 将列添加到DataGridView中
            dgv.Columns.Add(column);
        }

        #region 设置DGV控件表头函数

        /// <summary>
        /// 设置DGV表头
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderText(DataGridView dgv, Font font)
        {
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties(); // 获取所有属性
            // Turning off auto-generation keeps binding from adding a column for every public
            // property. Clearing first keeps a repeat call from stacking duplicate columns.
            dgv.AutoGenerateColumns = false; // 设置自动生成列表头为false
            dgv.Columns.Clear(); // 清空所有列
            dgv.Font=font;//设置字体
            foreach (PropertyInfo property in properties)
            {
                DisplayNameAttribute attribute = property.GetCustomAttribute<DisplayNameAttribute>();
                if (attribute == null) { continue;}
                string displayName = attribute.DisplayName;//获取字段的DisplayName特性的值
                int displayLen = CalculateVarCharLength(displayName);//获取displayName的每个字符长度
                StringLengthAttribute lengthAttribute = property.GetCustomAttribute<StringLengthAttribute>();
                // Properties without StringLength get no column even when they have a DisplayName.
                // Here that covers the ints, decimals and DateTime.
                if (lengthAttribute == null) { continue;}
                int dataLen = lengthAttribute.MaximumLength;//获取字段的StringLengthAttribute特性的长度，作为字段值
                // Example: StringLength 4 with display name 结算年度 (12 UTF-8 bytes) gives 12 × 6.5 =
                // 78. A cap of 31 with a shorter name gives 201, which is above 200 and switches
                // the column to autosize.
                int columnWidth = dataLen > displayLen ? (int)(dataLen * 6.5f) : (int)(displayLen * 6.5f);
                bool isAdapter = columnWidth>200;
                AddDGVColumn(dgv, displayName, property.Name, columnWidth, isAdapter);
                
            }
            // The handler is static, so one method serves every grid and takes the grid from
            // sender.
            dgv.CellValueChanged+= DataGridView_CellValueChanged;
        }

        /// <summary>
        /// 计算字符长度
        /// </summary>
        public static int CalculateVarCharLength(string input)
        {
            // UTF-8 counts each Chinese character as three bytes and each ASCII character as one,
            // so 证件号码 gives 12 and an 18-digit number gives 18.
            var encoding = System.Text.Encoding.UTF8;
            var bytes = encoding.GetBytes(input);
            return bytes.Length;
        }
        #endregion

        #region 转换json对象
        /// <summary>
        /// 把类转换为数据库所需Json对象
        /// </summary>
        public JObject ConvertToDBJson()
        {
            //获取类中的属性
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties();
            //创建Json对象
            JObject jsonObject = new JObject();
            foreach (PropertyInfo property in properties)
            {
                //获取属性上的特性
                ColumnAttribute attribute= property.GetCustomAttribute<ColumnAttribute>();
                // Properties without a Column attribute are left out. The key is the attribute's
                // Name, and JObject.Add throws if two properties share one.
                if (attribute == null) { continue; }
                string nameInDB = attribute.Name;
                //获取属性的值
                object value = property.GetValue(this, null);
                //将属性名和属性值添加到JSON对象中
                JToken propertyValue = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                jsonObject.Add(nameInDB, propertyValue);
            }
            return jsonObject;
        }
        public JObject ToJson()
        {
            // The JSON is built by serialising to text and parsing it back. Keys are property
            // names, and Column attributes play no part.
            string jsonStr = JsonConvert.SerializeObject(this);
            return JObject.Parse(jsonStr);
        }
        #endregion

        #region 自动调整列表宽度
        /// <summary>
        /// RowIndex or ColumnIndex of -1 marks a header cell, and changes there do not trigger a
        /// resize.
        /// </summary>
        private static void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs when a data cell (row and column index not -1) changes.
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                // 值发生更改时自动调整列宽
                AdjustColumnWidths((DataGridView)sender);
            }
        }
        /// <summary>
        /// Every cell of every column is rescanned on each change, so the cost grows with rows
        /// times columns.
        /// </summary>
        private static void AdjustColumnWidths(DataGridView dataGridView)
        {
            // Width is ceil(max bytes × 6.5) + 5. For example, header 证件号码 (12 bytes) with a
            // longest value of 18 digits gives ceil(117) + 5 = 122.
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                DataGridViewColumn column = dataGridView.Columns[i];

                // 初始化最大宽度为表头的宽度
                float maxWidth = CalculateVarCharLength(column.HeaderText);

                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // Skips the new-row placeholder and empty cells, so a column with no values
                    // keeps the header's width.
                    if (!row.IsNewRow && !string.IsNullOrEmpty(row.Cells[i].Value?.ToString()))
                    {
                        float cellWidth = CalculateVarCharLength(row.Cells[i].Value.ToString());
                        // Empty cells and the new-row placeholder are skipped, so a column without
                        // values keeps its header width.
                        maxWidth = Math.Max(maxWidth, cellWidth);
                    }
                }

                // 设置列宽为计算得到的最大宽度
                column.Width = (int)Math.Ceiling(maxWidth * 6.5f) + 5;
            }
        }
        #endregion
    }
}
