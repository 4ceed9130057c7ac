/*
 * Sets layout, fonts, filter options and click handlers for the clearing form's query and
 * remote-check controls.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        #region 窗体设置

        /// <summary>
        /// Every control field it touches must already be constructed, or these property
        /// assignments throw.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Clearing));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbSettlOption.Name = "tbSettlOption";
            this.tbSettlOption.ShowText = false;
            this.tbSettlOption.Size = new System.Drawing.Size(153, 25);
            this.tbSettlOption.TabIndex = 10;
            this.tbSettlOption.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbSettlOption.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxValid
            // 
            this.cbxValid.DataSource = null;
            this.cbxValid.FillColor = System.Drawing.Color.White;
            this.cbxValid.FilterMaxCount = 50;
            this.cbxValid.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxValid.ItemHeight = 20;
            this.cbxValid.Items.AddRange(new object[] {
            "全部",
            "有效",
            "无效"});
            this.cbxValid.Location = new System.Drawing.Point(67, 170);
            this.cbxValid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbxValid.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbxValid.Name = "cbxValid";
            this.cbxValid.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbxValid.Size = new System.Drawing.Size(153, 25);
            this.cbxValid.TabIndex = 9;
            this.cbxValid.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbxValid.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel5
            // 
            this.uiLabel5.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel5.Location = new System.Drawing.Point(4, 173);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new System.Drawing.Size(78, 23);
            this.uiLabel5.TabIndex = 8;
            this.uiLabel5.Text = "有效标志";
            this.uiLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel4.Location = new System.Drawing.Point(4, 138);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(78, 23);
            this.uiLabel4.TabIndex = 6;
            this.uiLabel4.Text = "经办机构";
            this.uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxClrType
            // 
            this.cbxClrType.DataSource = null;
            this.cbxClrType.FillColor = System.Drawing.Color.White;
            this.cbxClrType.FilterMaxCount = 50;
            this.cbxClrType.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxClrType.ItemHeight = 20;
            this.cbxClrType.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cbxClrType.Location = new System.Drawing.Point(67, 100);
            this.cbxClrType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbxClrType.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbxClrType.Name = "cbxClrType";
            this.cbxClrType.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbxClrType.Size = new System.Drawing.Size(153, 25);
            this.cbxClrType.TabIndex = 5;
            this.cbxClrType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbxClrType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel3.Location = new System.Drawing.Point(4, 103);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(78, 23);
            this.uiLabel3.TabIndex = 4;
            this.uiLabel3.Text = "清算类别";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxInsuType
            // 
            this.cbxInsuType.DataSource = null;
            this.cbxInsuType.FillColor = System.Drawing.Color.White;
            this.cbxInsuType.FilterMaxCount = 50;
            this.cbxInsuType.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxInsuType.ItemHeight = 20;
            this.cbxInsuType.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cbxInsuType.Location = new System.Drawing.Point(67, 65);
            this.cbxInsuType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbxInsuType.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbxInsuType.Name = "cbxInsuType";
            this.cbxInsuType.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbxInsuType.Size = new System.Drawing.Size(153, 25);
            this.cbxInsuType.TabIndex = 3;
            this.cbxInsuType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbxInsuType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new System.Drawing.Point(4, 68);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(78, 23);
            this.uiLabel2.TabIndex = 2;
            this.uiLabel2.Text = "险种类型";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new System.Drawing.Point(4, 33);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(78, 23);
            this.uiLabel1.TabIndex = 0;
            this.uiLabel1.Text = "接口目录";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbgGroupSet
            // 
            this.cbgGroupSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbgGroupSet.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbgGroupSet.Items.AddRange(new object[] {
            "接  口",
            "险 种 类 型",
            "清 算 类 别",
            "经 办 机 构",
            "单 据 类 型"});
            this.cbgGroupSet.ItemSize = new System.Drawing.Size(150, 25);
            this.cbgGroupSet.Location = new System.Drawing.Point(0, 112);
            this.cbgGroupSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbgGroupSet.MinimumSize = new System.Drawing.Size(1, 1);
            this.cbgGroupSet.Name = "cbgGroupSet";
            this.cbgGroupSet.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.cbgGroupSet.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Top;
            this.cbgGroupSet.SelectedIndexes = ((System.Collections.Generic.List<int>)(resources.GetObject("cbgGroupSet.SelectedIndexes")));
            this.cbgGroupSet.Size = new System.Drawing.Size(228, 155);
            this.cbgGroupSet.TabIndex = 25;
            this.cbgGroupSet.Text = "分组设置";
            this.cbgGroupSet.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbgGroupSet.TitleTop = 10;
            this.cbgGroupSet.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.uiGroupBox10);
            this.uiGroupBox1.Controls.Add(this.btnQuerySettlSummary);
            this.uiGroupBox1.Controls.Add(this.btnClose);
            this.uiGroupBox1.Controls.Add(this.btnBatchCheck);
            this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiGroupBox1.Location = new System.Drawing.Point(0, 112);
            this.uiGroupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox1.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.uiGroupBox1.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
            this.uiGroupBox1.RectSize = 2;
            this.uiGroupBox1.Size = new System.Drawing.Size(228, 586);
            this.uiGroupBox1.TabIndex = 22;
            this.uiGroupBox1.Text = null;
            this.uiGroupBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiGroupBox1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox10
            // 
            this.uiGroupBox10.Controls.Add(this.uiButton4);
            this.uiGroupBox10.Controls.Add(this.uiButton5);
            this.uiGroupBox10.Controls.Add(this.Btn_Query);
            this.uiGroupBox10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiGroupBox10.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiGroupBox10.Location = new System.Drawing.Point(0, 473);
            this.uiGroupBox10.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox10.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox10.Name = "uiGroupBox10";
            this.uiGroupBox10.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.uiGroupBox10.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
            this.uiGroupBox10.RectSize = 2;
            this.uiGroupBox10.Size = new System.Drawing.Size(228, 113);
            this.uiGroupBox10.TabIndex = 34;
            this.uiGroupBox10.Text = null;
            this.uiGroupBox10.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiGroupBox10.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiButton4
            // 
            this.uiButton4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiButton4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton4.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton4.Location = new System.Drawing.Point(23, 73);
            this.uiButton4.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton4.Name = "uiButton4";
            this.uiButton4.Size = new System.Drawing.Size(185, 35);
            this.uiButton4.TabIndex = 2;
            this.uiButton4.Text = "退出";
            this.uiButton4.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiButton4.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // uiButton5
            // 
            this.uiButton5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton5.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton5.Location = new System.Drawing.Point(23, 37);
            this.uiButton5.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton5.Name = "uiButton5";
            this.uiButton5.Size = new System.Drawing.Size(185, 35);
            this.uiButton5.TabIndex = 1;
            this.uiButton5.Text = "批量对总账";
            this.uiButton5.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiButton5.Click += new System.EventHandler(this.uiButton5_Click);
            // 
            // Btn_Query
            // 
            this.Btn_Query.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Query.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_Query.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Btn_Query.Location = new System.Drawing.Point(23, 1);
            this.Btn_Query.MinimumSize = new System.Drawing.Size(1, 1);
            this.Btn_Query.Name = "Btn_Query";
            this.Btn_Query.Size = new System.Drawing.Size(185, 35);
            this.Btn_Query.TabIndex = 0;
            this.Btn_Query.Text = "查询汇总数据";
            this.Btn_Query.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Btn_Query.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.Btn_Query.Click += new System.EventHandler(this.Btn_Query_Click);
            // 
            // btnQuerySettlSummary
            // 
            this.btnQuerySettlSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnQuerySettlSummary.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQuerySettlSummary.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQuerySettlSummary.Location = new System.Drawing.Point(34, 651);
            this.btnQuerySettlSummary.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnQuerySettlSummary.Name = "btnQuerySettlSummary";
            this.btnQuerySettlSummary.Size = new System.Drawing.Size(168, 27);
            this.btnQuerySettlSummary.TabIndex = 33;
            this.btnQuerySettlSummary.Text = "查询汇总数据";
            this.btnQuerySettlSummary.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQuerySettlSummary.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose.Location = new System.Drawing.Point(34, 760);
            this.btnClose.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(168, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "退    出";
            this.btnClose.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnBatchCheck
            // 
            this.btnBatchCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBatchCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBatchCheck.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBatchCheck.Location = new System.Drawing.Point(34, 711);
            this.btnBatchCheck.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnBatchCheck.Name = "btnBatchCheck";
            this.btnBatchCheck.Size = new System.Drawing.Size(168, 27);
            this.btnBatchCheck.TabIndex = 1;
            this.btnBatchCheck.Text = "批量对总账";
            this.btnBatchCheck.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBatchCheck.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnBatchCheck.Click += new System.EventHandler(this.btnBatchCheck_Click);
            // 
            // gbDateTime
            // 
            this.gbDateTime.Controls.Add(this.btnReduceOndDay);
            this.gbDateTime.Controls.Add(this.btnAddOneDay);
            this.gbDateTime.Controls.Add(this.dpED);
            this.gbDateTime.Controls.Add(this.dpST);
            this.gbDateTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDateTime.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbDateTime.Location = new System.Drawing.Point(0, 0);
            this.gbDateTime.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbDateTime.MinimumSize = new System.Drawing.Size(1, 1);
            this.gbDateTime.Name = "gbDateTime";
            this.gbDateTime.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.gbDateTime.Size = new System.Drawing.Size(228, 112);
            this.gbDateTime.TabIndex = 21;
            this.gbDateTime.Text = "起止时间";
            this.gbDateTime.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbDateTime.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnReduceOndDay
            // 
            this.btnReduceOndDay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReduceOndDay.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReduceOndDay.Location = new System.Drawing.Point(160, 3);
            this.btnReduceOndDay.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnReduceOndDay.Name = "btnReduceOndDay";
            this.btnReduceOndDay.Size = new System.Drawing.Size(38, 23);
            this.btnReduceOndDay.Symbol = 61544;
            this.btnReduceOndDay.TabIndex = 3;
            this.btnReduceOndDay.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReduceOndDay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnReduceOndDay.Click += new System.EventHandler(this.btnReduceOndDay_Click);
            // 
            // btnAddOneDay
            // 
            this.btnAddOneDay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddOneDay.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAddOneDay.Location = new System.Drawing.Point(116, 3);
            this.btnAddOneDay.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnAddOneDay.Name = "btnAddOneDay";
            this.btnAddOneDay.Size = new System.Drawing.Size(38, 23);
            this.btnAddOneDay.Symbol = 61543;
            this.btnAddOneDay.TabIndex = 2;
            this.btnAddOneDay.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAddOneDay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btnAddOneDay.Click += new System.EventHandler(this.btnAddOneDay_Click);
            // 
            // dpED
            // 
            this.dpED.DateFormat = "yyyy-MM-dd";
            this.dpED.FillColor = System.Drawing.Color.White;
            this.dpED.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dpED.Location = new System.Drawing.Point(17, 70);
            this.dpED.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dpED.MaxLength = 10;
            this.dpED.MinimumSize = new System.Drawing.Size(63, 0);
            this.dpED.Name = "dpED";
            this.dpED.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dpED.Size = new System.Drawing.Size(185, 29);
            this.dpED.SymbolDropDown = 61555;
            this.dpED.SymbolNormal = 61555;
            this.dpED.TabIndex = 1;
            this.dpED.Text = "2022-11-01";
            this.dpED.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dpED.Value = new System.DateTime(2022, 11, 1, 23, 59, 59, 0);
            this.dpED.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dpST
            // 
            this.dpST.DateFormat = "yyyy-MM-dd";
            this.dpST.FillColor = System.Drawing.Color.White;
            this.dpST.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dpST.Location = new System.Drawing.Point(17, 31);
            this.dpST.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dpST.MaxLength = 10;
            this.dpST.MinimumSize = new System.Drawing.Size(63, 0);
            this.dpST.Name = "dpST";
            this.dpST.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dpST.Size = new System.Drawing.Size(185, 29);
            this.dpST.SymbolDropDown = 61555;
            this.dpST.SymbolNormal = 61555;
            this.dpST.TabIndex = 0;
            this.dpST.Text = "2022-06-01";
            this.dpST.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dpST.Value = new System.DateTime(2022, 6, 1, 0, 0, 0, 0);
            this.dpST.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.uiPanel7);
            this.tabPage10.Controls.Add(this.uiPanel6);
            this.tabPage10.Location = new System.Drawing.Point(0, 30);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(1321, 698);
            this.tabPage10.TabIndex = 3;
            this.tabPage10.Text = "异地对账";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // uiPanel7
            // 
            this.uiPanel7.Controls.Add(this.uiTabControl6);
            this.uiPanel7.Controls.Add(this.uiTabControl7);
            this.uiPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiPanel7.Location = new System.Drawing.Point(217, 0);
            this.uiPanel7.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel7.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel7.Name = "uiPanel7";
            this.uiPanel7.Size = new System.Drawing.Size(1104, 698);
            this.uiPanel7.TabIndex = 4;
            this.uiPanel7.Text = null;
            this.uiPanel7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiPanel7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTabControl6
            // 
            this.uiTabControl6.Controls.Add(this.tabPage14);
            this.uiTabControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabControl6.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.uiTabControl6.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTabControl6.ItemSize = new System.Drawing.Size(150, 25);
            this.uiTabControl6.Location = new System.Drawing.Point(0, 424);
            this.uiTabControl6.MainPage = "";
            this.uiTabControl6.Name = "uiTabControl6";
            this.uiTabControl6.SelectedIndex = 0;
            this.uiTabControl6.Size = new System.Drawing.Size(1104, 274);
            this.uiTabControl6.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.uiTabControl6.TabIndex = 1;
            this.uiTabControl6.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTabControl6.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.rtbOthCheckResultRecord);
            this.tabPage14.Location = new System.Drawing.Point(0, 25);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Size = new System.Drawing.Size(1104, 249);
            this.tabPage14.TabIndex = 2;
            this.tabPage14.Text = "对账结果记录";
            this.tabPage14.UseVisualStyleBackColor = true;
            // 
            // rtbOthCheckResultRecord
            // 
            this.rtbOthCheckResultRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbOthCheckResultRecord.FillColor = System.Drawing.Color.White;
            this.rtbOthCheckResultRecord.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rtbOthCheckResultRecord.Location = new System.Drawing.Point(0, 0);
            this.rtbOthCheckResultRecord.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rtbOthCheckResultRecord.MinimumSize = new System.Drawing.Size(1, 1);
            this.rtbOthCheckResultRecord.Name = "rtbOthCheckResultRecord";
            this.rtbOthCheckResultRecord.Padding = new System.Windows.Forms.Padding(2);
            this.rtbOthCheckResultRecord.ShowText = false;
            this.rtbOthCheckResultRecord.Size = new System.Drawing.Size(1104, 249);
            this.rtbOthCheckResultRecord.Style = Sunny.UI.UIStyle.Custom;
            this.rtbOthCheckResultRecord.TabIndex = 0;
            this.rtbOthCheckResultRecord.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rtbOthCheckResultRecord.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTabControl7
            // 
            this.uiTabControl7.Controls.Add(this.tabPage15);
            this.uiTabControl7.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiTabControl7.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.uiTabControl7.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTabControl7.ItemSize = new System.Drawing.Size(150, 25);
            this.uiTabControl7.Location = new System.Drawing.Point(0, 0);
            this.uiTabControl7.MainPage = "";
            this.uiTabControl7.Name = "uiTabControl7";
            this.uiTabControl7.SelectedIndex = 0;
            this.uiTabControl7.Size = new System.Drawing.Size(1104, 424);
            this.uiTabControl7.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.uiTabControl7.TabIndex = 0;
            this.uiTabControl7.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTabControl7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.dgvOthCheck);
            this.tabPage15.Location = new System.Drawing.Point(0, 25);
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Size = new System.Drawing.Size(1104, 399);
            this.tabPage15.TabIndex = 0;
            this.tabPage15.Text = "结算汇总数据";
            this.tabPage15.UseVisualStyleBackColor = true;
            // 
            // dgvOthCheck
            // 
            this.dgvOthCheck.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.dgvOthCheck.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvOthCheck.BackgroundColor = System.Drawing.Color.White;
            this.dgvOthCheck.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvOthCheck.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvOthCheck.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOthCheck.ContextMenuStrip = this.cmdOthPlcCheck;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvOthCheck.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvOthCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOthCheck.EnableHeadersVisualStyles = false;
            this.dgvOthCheck.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvOthCheck.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.dgvOthCheck.Location = new System.Drawing.Point(0, 0);
            this.dgvOthCheck.Name = "dgvOthCheck";
            this.dgvOthCheck.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvOthCheck.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvOthCheck.RowHeadersWidth = 30;
            this.dgvOthCheck.RowHeight = 30;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvOthCheck.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvOthCheck.RowTemplate.Height = 30;
            this.dgvOthCheck.SelectedIndex = -1;
            this.dgvOthCheck.Size = new System.Drawing.Size(1104, 399);
            this.dgvOthCheck.StripeOddColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.dgvOthCheck.TabIndex = 0;
            this.dgvOthCheck.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.dgvOthCheck.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // 
            // cmdOthPlcCheck
            // 
            this.cmdOthPlcCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.cmdOthPlcCheck.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmdOthPlcCheck.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmdOthPlcCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOthPlcCheck});
            this.cmdOthPlcCheck.Name = "cmsCheck";
            this.cmdOthPlcCheck.Size = new System.Drawing.Size(187, 30);
            this.cmdOthPlcCheck.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tsmOthPlcCheck
            // 
            this.tsmOthPlcCheck.Name = "tsmOthPlcCheck";
            this.tsmOthPlcCheck.Size = new System.Drawing.Size(186, 26);
            this.tsmOthPlcCheck.Text = "单条对账(异地)";
            this.tsmOthPlcCheck.Click += new System.EventHandler(this.tsmOthPlcCheck_Click);
            // 
            // uiPanel6
            // 
            this.uiPanel6.Controls.Add(this.uiGroupBox7);
            this.uiPanel6.Controls.Add(this.uiGroupBox8);
            this.uiPanel6.Controls.Add(this.uiGroupBox9);
            this.uiPanel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiPanel6.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiPanel6.Location = new System.Drawing.Point(0, 0);
            this.uiPanel6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel6.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel6.Name = "uiPanel6";
            this.uiPanel6.Size = new System.Drawing.Size(217, 698);
            this.uiPanel6.TabIndex = 3;
            this.uiPanel6.Text = null;
            this.uiPanel6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiPanel6.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox7
            // 
            this.uiGroupBox7.Controls.Add(this.uiTextBox1);
            this.uiGroupBox7.Controls.Add(this.cbxValid_O);
            this.uiGroupBox7.Controls.Add(this.uiLabel12);
            this.uiGroupBox7.Controls.Add(this.uiLabel14);
            this.uiGroupBox7.Controls.Add(this.cbxClrType_O);
            this.uiGroupBox7.Controls.Add(this.uiLabel15);
            this.uiGroupBox7.Controls.Add(this.uiComboBox4);
            this.uiGroupBox7.Controls.Add(this.uiLabel16);
            this.uiGroupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiGroupBox7.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiGroupBox7.Location = new System.Drawing.Point(0, 112);
            this.uiGroupBox7.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox7.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox7.Name = "uiGroupBox7";
            this.uiGroupBox7.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.uiGroupBox7.Size = new System.Drawing.Size(217, 198);
            this.uiGroupBox7.TabIndex = 24;
            this.uiGroupBox7.TabStop = false;
            this.uiGroupBox7.Text = "条件设置";
            this.uiGroupBox7.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiGroupBox7.TitleTop = 10;
            this.uiGroupBox7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTextBox1
            // 
            this.uiTextBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBox1.Location = new System.Drawing.Point(79, 124);
            this.uiTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBox1.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.ShowText = false;
            this.uiTextBox1.Size = new System.Drawing.Size(130, 25);
            this.uiTextBox1.TabIndex = 10;
            this.uiTextBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBox1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxValid_O
            // 
            this.cbxValid_O.DataSource = null;
            this.cbxValid_O.FillColor = System.Drawing.Color.White;
            this.cbxValid_O.FilterMaxCount = 50;
            this.cbxValid_O.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxValid_O.ItemHeight = 20;
            this.cbxValid_O.Items.AddRange(new object[] {
            "全部",
            "有效",
            "无效"});
            this.cbxValid_O.Location = new System.Drawing.Point(79, 157);
            this.cbxValid_O.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbxValid_O.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbxValid_O.Name = "cbxValid_O";
            this.cbxValid_O.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbxValid_O.Size = new System.Drawing.Size(130, 25);
            this.cbxValid_O.TabIndex = 9;
            this.cbxValid_O.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbxValid_O.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel12
            // 
            this.uiLabel12.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel12.Location = new System.Drawing.Point(9, 158);
            this.uiLabel12.Name = "uiLabel12";
            this.uiLabel12.Size = new System.Drawing.Size(63, 23);
            this.uiLabel12.TabIndex = 8;
            this.uiLabel12.Text = "有效标志";
            this.uiLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel12.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel14
            // 
            this.uiLabel14.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel14.Location = new System.Drawing.Point(9, 125);
            this.uiLabel14.Name = "uiLabel14";
            this.uiLabel14.Size = new System.Drawing.Size(63, 23);
            this.uiLabel14.TabIndex = 6;
            this.uiLabel14.Text = "经办机构";
            this.uiLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel14.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxClrType_O
            // 
            this.cbxClrType_O.DataSource = null;
            this.cbxClrType_O.FillColor = System.Drawing.Color.White;
            this.cbxClrType_O.FilterMaxCount = 50;
            this.cbxClrType_O.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxClrType_O.ItemHeight = 20;
            this.cbxClrType_O.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cbxClrType_O.Location = new System.Drawing.Point(79, 91);
            this.cbxClrType_O.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbxClrType_O.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbxClrType_O.Name = "cbxClrType_O";
            this.cbxClrType_O.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbxClrType_O.Size = new System.Drawing.Size(130, 25);
            this.cbxClrType_O.TabIndex = 5;
            this.cbxClrType_O.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbxClrType_O.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel15
            // 
            this.uiLabel15.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel15.Location = new System.Drawing.Point(9, 92);
            this.uiLabel15.Name = "uiLabel15";
            this.uiLabel15.Size = new System.Drawing.Size(63, 23);
            this.uiLabel15.TabIndex = 4;
            this.uiLabel15.Text = "清算类别";
            this.uiLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel15.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiComboBox4
            // 
            this.uiComboBox4.DataSource = null;
            this.uiComboBox4.FillColor = System.Drawing.Color.White;
            this.uiComboBox4.FilterMaxCount = 50;
            this.uiComboBox4.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiComboBox4.ItemHeight = 20;
            this.uiComboBox4.Items.AddRange(new object[] {
            "1",
            "2"});
            this.uiComboBox4.Location = new System.Drawing.Point(79, 58);
            this.uiComboBox4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBox4.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBox4.Name = "uiComboBox4";
            this.uiComboBox4.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBox4.Size = new System.Drawing.Size(130, 25);
            this.uiComboBox4.TabIndex = 3;
            this.uiComboBox4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBox4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel16
            // 
            this.uiLabel16.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel16.Location = new System.Drawing.Point(9, 59);
            this.uiLabel16.Name = "uiLabel16";
            this.uiLabel16.Size = new System.Drawing.Size(63, 23);
            this.uiLabel16.TabIndex = 2;
            this.uiLabel16.Text = "险种类型";
            this.uiLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel16.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox8
            // 
            this.uiGroupBox8.Controls.Add(this.uiButton1);
            this.uiGroupBox8.Controls.Add(this.uiButton2);
            this.uiGroupBox8.Controls.Add(this.uiButton3);
            this.uiGroupBox8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiGroupBox8.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiGroupBox8.Location = new System.Drawing.Point(0, 561);
            this.uiGroupBox8.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiGroupBox8.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiGroupBox8.Name = "uiGroupBox8";
            this.uiGroupBox8.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.uiGroupBox8.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
            this.uiGroupBox8.RectSize = 2;
            this.uiGroupBox8.Size = new System.Drawing.Size(217, 137);
            this.uiGroupBox8.TabIndex = 22;
            this.uiGroupBox8.Text = null;
            this.uiGroupBox8.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiGroupBox8.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiButton1
            // 
            this.uiButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton1.Location = new System.Drawing.Point(13, 96);
            this.uiButton1.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.Size = new System.Drawing.Size(185, 35);
            this.uiButton1.TabIndex = 2;
            this.uiButton1.Text = "退出";
            this.uiButton1.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiButton1.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // uiButton2
            // 
            this.uiButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton2.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButton2.Location = new System.Drawing.Point(13, 60);
            this.uiButton2.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.Size = new System.Drawing.Size(185, 35);
            this.uiButton2.TabIndex = 1;
        }
        #endregion
    }
}
