using Sunny.UI;
namespace DordaVik.Forms
{
    partial class Clearing
    {
        private void InitializeComponentPart4()
        {
            this.dpST_2.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dpST_2.Location = new System.Drawing.Point(13, 31);
            this.dpST_2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dpST_2.MaxLength = 10;
            this.dpST_2.MinimumSize = new System.Drawing.Size(63, 0);
            this.dpST_2.Name = "dpST_2";
            this.dpST_2.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dpST_2.Size = new System.Drawing.Size(200, 29);
            this.dpST_2.SymbolDropDown = 61555;
            this.dpST_2.SymbolNormal = 61555;
            this.dpST_2.TabIndex = 0;
            this.dpST_2.Text = "2022-06-01";
            this.dpST_2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dpST_2.Value = new System.DateTime(2022, 6, 1, 0, 0, 0, 0);
            this.dpST_2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(dgvClearingData);
            tabPage3.Controls.Add(uiPanel5);
            tabPage3.Location = new System.Drawing.Point(0, 30);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new System.Drawing.Size(1321, 698);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "清算撤销";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // dgvClearingData
            // 
            this.dgvClearingData.AllowUserToAddRows = false;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            this.dgvClearingData.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle17;
            this.dgvClearingData.BackgroundColor = System.Drawing.Color.White;
            this.dgvClearingData.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle18.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvClearingData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvClearingData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvClearingData.DefaultCellStyle = dataGridViewCellStyle19;
            this.dgvClearingData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvClearingData.EnableHeadersVisualStyles = false;
            this.dgvClearingData.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvClearingData.GridColor = System.Drawing.Color.FromArgb(80, 160, 255);
            this.dgvClearingData.Location = new System.Drawing.Point(0, 0);
            this.dgvClearingData.Name = "dgvClearingData";
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle20.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dataGridViewCellStyle20.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle20.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvClearingData.RowHeadersDefaultCellStyle = dataGridViewCellStyle20;
            this.dgvClearingData.RowHeadersWidth = 51;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle21.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle21.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvClearingData.RowsDefaultCellStyle = dataGridViewCellStyle21;
            this.dgvClearingData.RowTemplate.Height = 23;
            this.dgvClearingData.SelectedIndex = -1;
            this.dgvClearingData.Size = new System.Drawing.Size(1321, 591);
            this.dgvClearingData.StripeOddColor = System.Drawing.Color.FromArgb(235, 243, 255);
            this.dgvClearingData.TabIndex = 1;
            this.dgvClearingData.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiPanel5
            // 
            this.uiPanel5.Controls.Add(this.btnCancleClearing);
            this.uiPanel5.Controls.Add(this.uiGroupBox6);
            this.uiPanel5.Controls.Add(this.rbgTimeWay);
            this.uiPanel5.Controls.Add(this.btnClose_3);
            this.uiPanel5.Controls.Add(this.btnQueryClearing);
            this.uiPanel5.Controls.Add(this.uiGroupBox5);
            this.uiPanel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiPanel5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiPanel5.Location = new System.Drawing.Point(0, 591);
            this.uiPanel5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel5.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel5.Name = "uiPanel5";
            this.uiPanel5.Size = new System.Drawing.Size(1321, 107);
            this.uiPanel5.TabIndex = 0;
            this.uiPanel5.Text = null;
            this.uiPanel5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiPanel5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnCancleClearing
            // 
            this.btnCancleClearing.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancleClearing.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancleClearing.Location = new System.Drawing.Point(975, 26);
            this.btnCancleClearing.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnCancleClearing.Name = "btnCancleClearing";
            this.btnCancleClearing.Size = new System.Drawing.Size(116, 61);
            this.btnCancleClearing.TabIndex = 27;
            this.btnCancleClearing.Text = "撤销清算数据";
            this.btnCancleClearing.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancleClearing.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnCancleClearing.Click += new System.EventHandler(this.btnCancleClearing_Click);
            // 
            // uiGroupBox6
            // 
            this.uiGroupBox6.Controls.Add(this.cbInterface_3);
            this.uiGroupBox6.Controls.Add(this.cbValid_3);
            this.uiGroupBox6.Controls.Add(this.uiLabel13);
            this.uiGroupBox6.Controls.Add(this.uiLabel17);
            this.uiGroupBox6.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox6.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiGroupBox6.Location = new System.Drawing.Point(354, 0);
            this.uiGroupBox6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox6.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.uiGroupBox6.Size = new System.Drawing.Size(236, 107);
            this.uiGroupBox6.TabIndex = 26;
            this.uiGroupBox6.TabStop = false;
            this.uiGroupBox6.Text = null;
            this.uiGroupBox6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiGroupBox6.TitleTop = 10;
            this.uiGroupBox6.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbInterface_3
            // 
            this.cbInterface_3.DataSource = null;
            this.cbInterface_3.FillColor = System.Drawing.Color.White;
            this.cbInterface_3.FilterMaxCount = 50;
            this.cbInterface_3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbInterface_3.ItemHeight = 20;
            this.cbInterface_3.Items.AddRange(new object[] { "1", "2" });
            this.cbInterface_3.Location = new System.Drawing.Point(85, 32);
            this.cbInterface_3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbInterface_3.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbInterface_3.Name = "cbInterface_3";
            this.cbInterface_3.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbInterface_3.Size = new System.Drawing.Size(130, 25);
            this.cbInterface_3.TabIndex = 11;
            this.cbInterface_3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbInterface_3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbValid_3
            // 
            this.cbValid_3.DataSource = null;
            this.cbValid_3.FillColor = System.Drawing.Color.White;
            this.cbValid_3.FilterMaxCount = 50;
            this.cbValid_3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbValid_3.ItemHeight = 20;
            this.cbValid_3.Items.AddRange(new object[] { "全部", "有效", "无效" });
            this.cbValid_3.Location = new System.Drawing.Point(85, 67);
            this.cbValid_3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbValid_3.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbValid_3.Name = "cbValid_3";
            this.cbValid_3.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbValid_3.Size = new System.Drawing.Size(130, 25);
            this.cbValid_3.TabIndex = 9;
            this.cbValid_3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbValid_3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel13
            // 
            this.uiLabel13.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel13.Location = new System.Drawing.Point(12, 66);
            this.uiLabel13.Name = "uiLabel13";
            this.uiLabel13.Size = new System.Drawing.Size(63, 23);
            this.uiLabel13.TabIndex = 8;
            this.uiLabel13.Text = "有效标志";
            this.uiLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel13.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel17
            // 
            this.uiLabel17.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel17.Location = new System.Drawing.Point(14, 33);
            this.uiLabel17.Name = "uiLabel17";
            this.uiLabel17.Size = new System.Drawing.Size(63, 23);
            this.uiLabel17.TabIndex = 0;
            this.uiLabel17.Text = "接口目录";
            this.uiLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel17.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // rbgTimeWay
            // 
            this.rbgTimeWay.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbgTimeWay.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbgTimeWay.Items.AddRange(new object[] { "按清算时间统计", "按起止时间统计" });
            this.rbgTimeWay.Location = new System.Drawing.Point(178, 0);
            this.rbgTimeWay.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rbgTimeWay.MinimumSize = new System.Drawing.Size(1, 1);
            this.rbgTimeWay.Name = "rbgTimeWay";
            this.rbgTimeWay.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.rbgTimeWay.Size = new System.Drawing.Size(176, 107);
            this.rbgTimeWay.TabIndex = 25;
            this.rbgTimeWay.Text = null;
            this.rbgTimeWay.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbgTimeWay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnClose_3
            // 
            this.btnClose_3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose_3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose_3.Location = new System.Drawing.Point(1095, 26);
            this.btnClose_3.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnClose_3.Name = "btnClose_3";
            this.btnClose_3.Size = new System.Drawing.Size(100, 61);
            this.btnClose_3.TabIndex = 24;
            this.btnClose_3.Text = "退  出";
            this.btnClose_3.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose_3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnClose_3.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnQueryClearing
            // 
            this.btnQueryClearing.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQueryClearing.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQueryClearing.Location = new System.Drawing.Point(823, 26);
            this.btnQueryClearing.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnQueryClearing.Name = "btnQueryClearing";
            this.btnQueryClearing.Size = new System.Drawing.Size(148, 61);
            this.btnQueryClearing.TabIndex = 23;
            this.btnQueryClearing.Text = "查询清算数据";
            this.btnQueryClearing.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQueryClearing.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnQueryClearing.Click += new System.EventHandler(this.btnQueryClearing_Click);
            // 
            // uiGroupBox5
            // 
            this.uiGroupBox5.Controls.Add(this.dpED_3);
            this.uiGroupBox5.Controls.Add(this.dpST_3);
            this.uiGroupBox5.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox5.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiGroupBox5.Location = new System.Drawing.Point(0, 0);
            this.uiGroupBox5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox5.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.uiGroupBox5.Size = new System.Drawing.Size(178, 107);
            this.uiGroupBox5.TabIndex = 22;
            this.uiGroupBox5.Text = null;
            this.uiGroupBox5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiGroupBox5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dpED_3
            // 
            this.dpED_3.DateFormat = "yyyy-MM-dd";
            this.dpED_3.FillColor = System.Drawing.Color.White;
            this.dpED_3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dpED_3.Location = new System.Drawing.Point(13, 68);
            this.dpED_3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dpED_3.MaxLength = 10;
            this.dpED_3.MinimumSize = new System.Drawing.Size(63, 0);
            this.dpED_3.Name = "dpED_3";
            this.dpED_3.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dpED_3.Size = new System.Drawing.Size(150, 29);
            this.dpED_3.SymbolDropDown = 61555;
            this.dpED_3.SymbolNormal = 61555;
            this.dpED_3.TabIndex = 1;
            this.dpED_3.Text = "2022-06-01";
            this.dpED_3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dpED_3.Value = new System.DateTime(2022, 6, 1, 23, 59, 59, 0);
            this.dpED_3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dpST_3
            // 
            this.dpST_3.DateFormat = "yyyy-MM-dd";
            this.dpST_3.FillColor = System.Drawing.Color.White;
            this.dpST_3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dpST_3.Location = new System.Drawing.Point(13, 29);
            this.dpST_3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dpST_3.MaxLength = 10;
            this.dpST_3.MinimumSize = new System.Drawing.Size(63, 0);
            this.dpST_3.Name = "dpST_3";
            this.dpST_3.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dpST_3.Size = new System.Drawing.Size(150, 29);
            this.dpST_3.SymbolDropDown = 61555;
            this.dpST_3.SymbolNormal = 61555;
            this.dpST_3.TabIndex = 0;
            this.dpST_3.Text = "2022-06-01";
            this.dpST_3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dpST_3.Value = new System.DateTime(2022, 6, 1, 0, 0, 0, 0);
            this.dpST_3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage11
            // 
            tabPage11.Controls.Add(this.uiSplitContainer1);
            tabPage11.Controls.Add(this.uiPanel8);
            tabPage11.Location = new System.Drawing.Point(0, 30);
            tabPage11.Name = "tabPage11";
            tabPage11.Size = new System.Drawing.Size(1321, 698);
            tabPage11.TabIndex = 4;
            tabPage11.Text = "跨省异地结算清分确认";
            tabPage11.UseVisualStyleBackColor = true;
            // 
            // uiSplitContainer1
            // 
            this.uiSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.uiSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.uiSplitContainer1.MinimumSize = new System.Drawing.Size(20, 20);
            this.uiSplitContainer1.Name = "uiSplitContainer1";
            this.uiSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // uiSplitContainer1.Panel1
            // 
            this.uiSplitContainer1.Panel1.Controls.Add(this.tpInsuRecord);
            this.uiSplitContainer1.Panel1MinSize = 0;
            // 
            // uiSplitContainer1.Panel2
            // 
            this.uiSplitContainer1.Panel2.Controls.Add(this.tpHISRecord);
            this.uiSplitContainer1.Size = new System.Drawing.Size(1321, 609);
            this.uiSplitContainer1.SplitterDistance = 288;
            this.uiSplitContainer1.SplitterWidth = 11;
            this.uiSplitContainer1.TabIndex = 2;
            this.uiSplitContainer1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tpInsuRecord
            // 
            this.tpInsuRecord.Controls.Add(this.dgvMedInsuSettleRecord);
            this.tpInsuRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpInsuRecord.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tpInsuRecord.Location = new System.Drawing.Point(0, 0);
            this.tpInsuRecord.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tpInsuRecord.MinimumSize = new System.Drawing.Size(1, 1);
            this.tpInsuRecord.Name = "tpInsuRecord";
            this.tpInsuRecord.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
            this.tpInsuRecord.ShowText = false;
            this.tpInsuRecord.Size = new System.Drawing.Size(1321, 288);
            this.tpInsuRecord.TabIndex = 7;
            this.tpInsuRecord.Text = "医保中心结算记录";
            this.tpInsuRecord.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tpInsuRecord.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dgvMedInsuSettleRecord
            // 
            this.dgvMedInsuSettleRecord.AllowUserToAddRows = false;
            this.dgvMedInsuSettleRecord.AllowUserToDeleteRows = false;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle29.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            this.dgvMedInsuSettleRecord.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle29;
            this.dgvMedInsuSettleRecord.BackgroundColor = System.Drawing.Color.FromArgb(243, 249, 255);
            this.dgvMedInsuSettleRecord.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle30.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle30.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle30.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle30.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMedInsuSettleRecord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle30;
            this.dgvMedInsuSettleRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle31.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle31.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.Color.FromArgb(220, 236, 255);
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMedInsuSettleRecord.DefaultCellStyle = dataGridViewCellStyle31;
            this.dgvMedInsuSettleRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMedInsuSettleRecord.EnableHeadersVisualStyles = false;
            this.dgvMedInsuSettleRecord.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvMedInsuSettleRecord.GridColor = System.Drawing.Color.FromArgb(104, 173, 255);
            this.dgvMedInsuSettleRecord.Location = new System.Drawing.Point(0, 35);
            this.dgvMedInsuSettleRecord.Name = "dgvMedInsuSettleRecord";
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle32.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            dataGridViewCellStyle32.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle32.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle32.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle32.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle32.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMedInsuSettleRecord.RowHeadersDefaultCellStyle = dataGridViewCellStyle32;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle33.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle33.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle33.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle33.SelectionBackColor = System.Drawing.Color.FromArgb(220, 236, 255);
            dataGridViewCellStyle33.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.dgvMedInsuSettleRecord.RowsDefaultCellStyle = dataGridViewCellStyle33;
            this.dgvMedInsuSettleRecord.RowTemplate.Height = 23;
            this.dgvMedInsuSettleRecord.SelectedIndex = -1;
            this.dgvMedInsuSettleRecord.Size = new System.Drawing.Size(1321, 253);
            this.dgvMedInsuSettleRecord.TabIndex = 8;
            this.dgvMedInsuSettleRecord.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tpHISRecord
            // 
            this.tpHISRecord.Controls.Add(this.dgvSettlRecord);
            this.tpHISRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpHISRecord.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tpHISRecord.Location = new System.Drawing.Point(0, 0);
            this.tpHISRecord.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tpHISRecord.MinimumSize = new System.Drawing.Size(1, 1);
            this.tpHISRecord.Name = "tpHISRecord";
            this.tpHISRecord.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
            this.tpHISRecord.ShowText = false;
            this.tpHISRecord.Size = new System.Drawing.Size(1321, 310);
            this.tpHISRecord.TabIndex = 7;
            this.tpHISRecord.Text = "HIS结算记录";
            this.tpHISRecord.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tpHISRecord.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dgvSettlRecord
            // 
            this.dgvSettlRecord.AllowUserToAddRows = false;
            this.dgvSettlRecord.AllowUserToDeleteRows = false;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle34.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            this.dgvSettlRecord.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle34;
            this.dgvSettlRecord.BackgroundColor = System.Drawing.Color.FromArgb(243, 249, 255);
            this.dgvSettlRecord.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle35.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle35.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle35.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle35.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSettlRecord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle35;
            this.dgvSettlRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSettlRecord.ContextMenuStrip = this.cmsOtherLocSettleClear;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle36.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle36.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle36.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle36.SelectionBackColor = System.Drawing.Color.FromArgb(220, 236, 255);
            dataGridViewCellStyle36.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle36.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSettlRecord.DefaultCellStyle = dataGridViewCellStyle36;
            this.dgvSettlRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSettlRecord.EnableHeadersVisualStyles = false;
            this.dgvSettlRecord.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvSettlRecord.GridColor = System.Drawing.Color.FromArgb(104, 173, 255);
            this.dgvSettlRecord.Location = new System.Drawing.Point(0, 35);
            this.dgvSettlRecord.Name = "dgvSettlRecord";
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle37.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            dataGridViewCellStyle37.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle37.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle37.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle37.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle37.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSettlRecord.RowHeadersDefaultCellStyle = dataGridViewCellStyle37;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle38.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle38.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle38.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle38.SelectionBackColor = System.Drawing.Color.FromArgb(220, 236, 255);
            dataGridViewCellStyle38.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.dgvSettlRecord.RowsDefaultCellStyle = dataGridViewCellStyle38;
            this.dgvSettlRecord.RowTemplate.Height = 23;
            this.dgvSettlRecord.SelectedIndex = -1;
            this.dgvSettlRecord.Size = new System.Drawing.Size(1321, 275);
            this.dgvSettlRecord.TabIndex = 8;
            this.dgvSettlRecord.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.dgvSettlRecord.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dgvSettlRecord_RowPrePaint);
            // 
            // cmsOtherLocSettleClear
            // 
            this.cmsOtherLocSettleClear.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            this.cmsOtherLocSettleClear.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmsOtherLocSettleClear.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSingle,
            this.ToolStripMenuItemSingleCancel,
            this.ToolStripMenuItemAllCancel});
            this.cmsOtherLocSettleClear.Name = "cmsOtherLocSettleClear";
            this.cmsOtherLocSettleClear.Size = new System.Drawing.Size(241, 82);
            this.cmsOtherLocSettleClear.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // ToolStripMenuItemSingle
            // 
            this.ToolStripMenuItemSingle.Name = "ToolStripMenuItemSingle";
            this.ToolStripMenuItemSingle.Size = new System.Drawing.Size(240, 26);
            this.ToolStripMenuItemSingle.Text = "单条清分结果确认";
            this.ToolStripMenuItemSingle.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSingleCancel
            // 
            this.ToolStripMenuItemSingleCancel.Name = "ToolStripMenuItemSingleCancel";
            this.ToolStripMenuItemSingleCancel.Size = new System.Drawing.Size(240, 26);
            this.ToolStripMenuItemSingleCancel.Text = "单条清分结果确认回退";
            this.ToolStripMenuItemSingleCancel.Click += new System.EventHandler(this.ToolStripMenuItemSingleCancel_Click);
            // 
            // ToolStripMenuItemAllCancel
            // 
            this.ToolStripMenuItemAllCancel.Name = "ToolStripMenuItemAllCancel";
            this.ToolStripMenuItemAllCancel.Size = new System.Drawing.Size(240, 26);
            this.ToolStripMenuItemAllCancel.Text = "全部清分结果确认回退";
            this.ToolStripMenuItemAllCancel.Visible = false;
            this.ToolStripMenuItemAllCancel.Click += new System.EventHandler(this.ToolStripMenuItemAllCancel_Click);
            // 
            // uiPanel8
            // 
            this.uiPanel8.Controls.Add(this.btnCancelResultCheck);
            this.uiPanel8.Controls.Add(this.uiLabel22);
            this.uiPanel8.Controls.Add(this.dpt_Date);
            this.uiPanel8.Controls.Add(this.btnResultCheck);
            this.uiPanel8.Controls.Add(this.uiButton7);
            this.uiPanel8.Controls.Add(this.btnQuery);
            this.uiPanel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiPanel8.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiPanel8.Location = new System.Drawing.Point(0, 609);
            this.uiPanel8.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel8.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel8.Name = "uiPanel8";
            this.uiPanel8.Size = new System.Drawing.Size(1321, 89);
            this.uiPanel8.TabIndex = 1;
            this.uiPanel8.Text = null;
            this.uiPanel8.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiPanel8.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnCancelResultCheck
            // 
            this.btnCancelResultCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelResultCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancelResultCheck.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancelResultCheck.Location = new System.Drawing.Point(973, 11);
            this.btnCancelResultCheck.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnCancelResultCheck.Name = "btnCancelResultCheck";
            this.btnCancelResultCheck.Size = new System.Drawing.Size(224, 69);
            this.btnCancelResultCheck.TabIndex = 34;
            this.btnCancelResultCheck.Text = "全部清分结果确认撤销-3262";
            this.btnCancelResultCheck.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancelResultCheck.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnCancelResultCheck.Click += new System.EventHandler(this.btnCancelResultCheck_Click);
            // 
            // uiLabel22
            // 
            this.uiLabel22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uiLabel22.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel22.Location = new System.Drawing.Point(29, 34);
            this.uiLabel22.Name = "uiLabel22";
            this.uiLabel22.Size = new System.Drawing.Size(91, 23);
            this.uiLabel22.TabIndex = 33;
            this.uiLabel22.Text = "结算年月：";
            this.uiLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel22.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dpt_Date
            // 
            this.dpt_Date.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dpt_Date.DateFormat = "yyyy-MM";
            this.dpt_Date.FillColor = System.Drawing.Color.White;
            this.dpt_Date.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dpt_Date.Location = new System.Drawing.Point(124, 33);
            this.dpt_Date.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dpt_Date.MaxLength = 7;
            this.dpt_Date.MinimumSize = new System.Drawing.Size(63, 0);
            this.dpt_Date.Name = "dpt_Date";
            this.dpt_Date.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dpt_Date.Size = new System.Drawing.Size(129, 29);
            this.dpt_Date.SymbolDropDown = 61555;
            this.dpt_Date.SymbolNormal = 61555;
            this.dpt_Date.TabIndex = 32;
            this.dpt_Date.Text = "2024-12";
            this.dpt_Date.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dpt_Date.Value = new System.DateTime(2024, 12, 1, 0, 0, 0, 0);
            this.dpt_Date.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnResultCheck
            // 
            this.btnResultCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResultCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResultCheck.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnResultCheck.Location = new System.Drawing.Point(779, 11);
            this.btnResultCheck.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnResultCheck.Name = "btnResultCheck";
            this.btnResultCheck.Size = new System.Drawing.Size(192, 69);
            this.btnResultCheck.TabIndex = 27;
            this.btnResultCheck.Text = "全部清分结果确认-3261";
            this.btnResultCheck.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnResultCheck.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnResultCheck.Click += new System.EventHandler(this.btnResultCheck_Click);
            // 
            // uiButton7
            // 
            this.uiButton7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uiButton7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton7.Location = new System.Drawing.Point(1199, 11);
            this.uiButton7.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton7.Name = "uiButton7";
            this.uiButton7.Size = new System.Drawing.Size(118, 69);
            this.uiButton7.TabIndex = 24;
            this.uiButton7.Text = "退  出";
            this.uiButton7.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiButton7.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuery.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQuery.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQuery.Location = new System.Drawing.Point(655, 11);
            this.btnQuery.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(122, 69);
            this.btnQuery.TabIndex = 23;
            this.btnQuery.Text = "查    询-3260";
            this.btnQuery.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQuery.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // uiContextMenuStrip1
            // 
            this.uiContextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            this.uiContextMenuStrip1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiContextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.uiContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.uiContextMenuStrip1.Name = "cmsClearing";
            this.uiContextMenuStrip1.Size = new System.Drawing.Size(203, 56);
            this.uiContextMenuStrip1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(202, 26);
            this.toolStripMenuItem2.Text = "单条清算";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(202, 26);
            this.toolStripMenuItem3.Text = "查看HIS结算记录";
            // 
            // Clearing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1321, 728);
            this.Controls.Add(uiTabControl1);
            this.Name = "Clearing";
            this.Text = "对账与清算";
            this.Load += new System.EventHandler(this.Clearing_Load);
            uiTabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            this.uiPanel2.ResumeLayout(false);
            uiTabControl3.ResumeLayout(false);
            tabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvHisSettlRec).EndInit();
            tabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvCenterSettlRec).EndInit();
            tabPage8.ResumeLayout(false);
            uiTabControl2.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvSettlSummary).EndInit();
            this.cmsCheck.ResumeLayout(false);
            tabPage5.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            this.gbConditionSet.ResumeLayout(false);
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox10.ResumeLayout(false);
            this.gbDateTime.ResumeLayout(false);
            tabPage10.ResumeLayout(false);
            this.uiPanel7.ResumeLayout(false);
            uiTabControl6.ResumeLayout(false);
            tabPage14.ResumeLayout(false);
            uiTabControl7.ResumeLayout(false);
            tabPage15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvOthCheck).EndInit();
            this.cmdOthPlcCheck.ResumeLayout(false);
            this.uiPanel6.ResumeLayout(false);
            this.uiGroupBox7.ResumeLayout(false);
            this.uiGroupBox8.ResumeLayout(false);
            this.uiGroupBox9.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            this.uiPanel4.ResumeLayout(false);
            uiTabControl4.ResumeLayout(false);
            tabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvHisSettlRec_2).EndInit();
            uiTabControl5.ResumeLayout(false);
            tabPage12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvClearingSum).EndInit();
            this.cmsClearing.ResumeLayout(false);
            this.uiPanel3.ResumeLayout(false);
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox4.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvClearingData).EndInit();
            this.uiPanel5.ResumeLayout(false);
            this.uiGroupBox6.ResumeLayout(false);
            this.uiGroupBox5.ResumeLayout(false);
            tabPage11.ResumeLayout(false);
            this.uiSplitContainer1.Panel1.ResumeLayout(false);
            this.uiSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.uiSplitContainer1).EndInit();
            this.uiSplitContainer1.ResumeLayout(false);
            this.tpInsuRecord.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvMedInsuSettleRecord).EndInit();
            this.tpHISRecord.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvSettlRecord).EndInit();
            this.cmsOtherLocSettleClear.ResumeLayout(false);
            this.uiPanel8.ResumeLayout(false);
            this.uiContextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
