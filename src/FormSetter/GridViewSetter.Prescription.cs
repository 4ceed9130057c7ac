/*
 * Defines the grid columns used by the electronic prescription screens. Every method passes
 * SetColumns alternating header and field-key pairs, so each list must have an even length with
 * the header before the key. The keys keep the casing of their data source: PascalCase for stored
 * records, camelCase for the 7105 and 7106 data and the store list, and snake_case for the 7107
 * detail.
 */
using System.Windows.Forms;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// 电子处方流转界面的表格列（列名 = 绑定字段，界面按列名读取单元格）
    /// </summary>
    public partial class GridViewSetter : GridViewSetterBase
    {
        /// <summary>列宽按内容自适应</summary>
        public void DatagridviewColumnWidthAdaptation(DataGridView dgv)
        {
            // AllCells fits each column to the widest of its header and all of its cells, not only
            // the visible rows.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        //HIS就诊信息
        public void SetHeaderTextOfHISRegister(DataGridView dgv)
        {
            // The prescNo key also opens SetHeaderTextOfHISPrescFee, so both grids show the same
            // field under the same header.
            SetColumns(dgv, "ID", "ID", "就诊号", "admID", "姓名", "patName", "就诊科室", "loc", "医生", "doc",
                "就诊时间", "admDate", "处方号", "prescNo", "处方状态", "prescStatus");
        }

        //HIS处方明细
        public void SetHeaderTextOfHISPrescFee(DataGridView dgv)
        {
            // Twelve pairs; the order here is the left-to-right column order on screen.
            SetColumns(dgv, "处方号", "prescNo", "项目编码", "itemCode", "项目名称", "itemName", "规格", "spec",
                "数量", "qty", "单位", "unit", "单价", "price", "金额", "amount", "用法", "usage", "频次", "frequency", "用量", "dose", "天数", "days");
        }

        //电子处方上传记录（撤销）
        public void SetHeaderTextOfPresUploadInfo(DataGridView dgv)
        {
            // Upload records for the revoke screen end with the undo doctor, reason and time,
            // which the review variant replaces with review columns.
            SetColumns(dgv, "ID", "ID", "医院处方号", "HospRxno", "医保处方编号", "HiRxno", "处方追溯码", "RxTraceCode",
                "就诊ID", "MdtrtID", "姓名", "PatnName", "证件号码", "Certno", "开方医师", "PrscDrName", "处方状态", "RxStasName",
                "已上传", "Upload", "上传时间", "OccurTime", "撤销医师", "UndoDrName", "撤销原因", "UndoRea", "撤销时间", "UndoTime");
        }

        //电子处方上传记录（审核、取药）
        public void SetHeaderTextOfPresUploadProcessInfo(DataGridView dgv)
        {
            // Shares its first eight keys with the revoke layout but adds PsnCertType and the
            // RxChk review fields; a cell read by key works in both grids only for the shared
            // keys.
            SetColumns(dgv, "ID", "ID", "医院处方号", "HospRxno", "医保处方编号", "HiRxno", "处方追溯码", "RxTraceCode",
                "就诊ID", "MdtrtID", "姓名", "PatnName", "证件类型", "PsnCertType", "证件号码", "Certno", "开方医师", "PrscDrName",
                "处方状态", "RxStasName", "审核状态", "RxChkStasName", "审核意见", "RxChkOpnn", "审核时间", "RxChkTime", "上传时间", "OccurTime");
        }

        //7106审核结果
        public void SetHeaderTextOfPresPresAuditResults(DataGridView dgv)
        {
            // The camelCase keys here follow the 7106 result fields, unlike the PascalCase record
            // grids above; header text can change freely, but a key cannot.
            SetColumns(dgv, "医保处方编号", "hiRxno", "审核状态代码", "rxChkStasCodg", "审核状态", "rxChkStasName",
                "审核意见", "rxChkOpnn", "审核时间", "rxChkTime", "处方状态代码", "rxStasCodg", "处方状态", "rxStasName");
        }

        //上传预核验记录
        public void SetHeaderTextOfPresPresCheckInfo(DataGridView dgv)
        {
            // Adds the insurance place, department and main diagnosis recorded at pre-check, and
            // labels OccurTime as check time rather than upload time.
            SetColumns(dgv, "ID", "ID", "医院处方号", "HospRxno", "医保处方编号", "HiRxno", "处方追溯码", "RxTraceCode",
                "就诊ID", "MdtrtID", "姓名", "PatnName", "证件号码", "Certno", "参保地", "InsuPlcNo", "开方科室", "PrscDeptName",
                "开方医师", "PrscDrName", "主诊断", "MaindiagName", "开方时间", "PrscTime", "核验时间", "OccurTime");
        }

        //7105处方信息
        public void SetHeaderTextOfPresDataInfo(DataGridView dgv)
        {
            // The four 7105 grids split one query result into prescription, detail, visit and
            // diagnosis parts, each with its own key set.
            SetColumns(dgv, "机构编号", "fixmedinsCode", "机构名称", "fixmedinsName", "医保处方编号", "hiRxno",
                "长期处方", "longRxFlag", "开方时间", "prscTime", "处方状态代码", "rxStasCodg", "处方状态", "rxStasName",
                "处方类别代码", "rxTypeCode", "处方类别", "rxTypeName", "使用状态代码", "rxUsedStasCodg", "使用状态", "rxUsedStasName",
                "有效天数", "valiDays", "有效截止时间", "valiEndTime");
        }

        //7105处方明细
        public void SetHeaderTextOfPresDetlListInfo(DataGridView dgv)
        {
            SetColumns(dgv, "医保目录编码", "medListCodg", "院内目录编号", "fixmedinsHilistId", "院内目录名称", "fixmedinsHilistName",
                "通用名", "drugGenname", "规格", "drugSpec", "数量", "drugCnt", "单位", "drugDosunt", "单次用量", "sinDosDscr",
                "频次", "usedFrquDscr", "用药途径", "medcWayDscr", "用药天数", "medcDays", "总量", "drugTotlcnt");
        }

        //7105就诊信息
        public void SetHeaderTextOfPresOtpinfoInfo(DataGridView dgv)
        {
            SetColumns(dgv, "医疗类别", "medType", "门诊/住院号", "iptOtpNo", "门诊住院标志", "otpIptFlag", "姓名", "patnName",
                "年龄", "patnAge", "性别", "gend", "开方科室", "prscDeptName", "开方医师", "prscDrName", "就诊时间", "mdtrtTime",
                "病种编码", "diseCodg", "病种名称", "diseName", "主诊断代码", "maindiagCode", "主诊断名称", "maindiagName");
        }

        //7105诊断信息
        public void SetHeaderTextOfPresDiseListInfo(DataGridView dgv)
        {
            SetColumns(dgv, "诊断类别", "diagType", "主诊断标志", "maindiagFlag", "诊断排序号", "diagSrtNo", "诊断代码", "diagCode",
                "诊断名称", "diagName", "诊断科室", "diagDept", "诊断医师", "diagDrName", "诊断时间", "diagTime");
        }

        //定点药店
        public void SetHeaderTextOfStore(DataGridView dgv)
        {
            SetColumns(dgv, "药店编号", "fixmedinsCode", "药店名称", "fixmedinsName", "地址", "addr", "电话", "tel",
                "经度", "lng", "纬度", "lat", "药品总金额", "drugSumAmt", "药品目录编码", "medListCodgList", "生产日期", "manuDate", "有效期止", "expyEnd");
        }

        //7107取药结算明细
        public void SetHeaderTextOfTakeDrug(DataGridView dgv)
        {
            SetColumns(dgv, "药店编号", "fixmedins_code", "药店名称", "fixmedins_name", "结算时间", "setl_time",
                "医保目录编码", "med_list_codg", "通用名", "drug_genname", "规格", "drug_spec", "数量", "cnt", "单价", "pric", "金额", "sumamt");
        }
    }
}
