/*
 * One row returned by the out-of-area clearing detail query. Each property carries a database
 * column name and a display name. SetHeaderText builds columns only for the six string properties
 * with StringLength. SeqNo, MdtrtSetlTime and the two decimal amounts get no column.
 * ConvertToDBJson writes all ten values under their Column names. Text widths come from comparing
 * the length cap with the UTF-8 byte count of the display name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.Base.Clearing
{
    /// <summary>
    /// Width is 6.5 times the larger of the cap and the byte count. CertNo: cap 18 against 12 bytes
    /// gives 117. MdtrtArea: cap 6 against 21 bytes gives 136. SetlSn: cap 30 gives 195, which is
    /// still at most 200, so no column here switches to autosize.
    /// </summary>
    public class QueryOutOfAreaClearingDetailsOutput : EntityBase
    {
        /// <summary>
        /// 顺序号
        /// </summary>
        [Column(Name = "SeqNo", CanBeNull = false, DbType = "Int")]
        [DisplayName("顺序号")]
        public int SeqNo { set; get; }

        /// <summary>
        /// 就医地医保区划
        /// </summary>
        [Column(Name = "MdtrtArea", CanBeNull = false, DbType = "VarChar(6)")]
        [StringLength(6)]
        [DisplayName("就医地医保区划")]
        public string MdtrtArea { set; get; }

        /// <summary>
        /// 医疗机构编号
        /// </summary>
        [Column(Name = "MedinsNo", CanBeNull = false, DbType = "VarChar(22)")]
        [StringLength(22)]
        [DisplayName("医疗机构编号")]
        public string MedinsNo { set; get; }

        /// <summary>
        /// 证件号码
        /// </summary>
        [Column(Name = "CertNo", CanBeNull = false, DbType = "VarChar(18)")]
        [StringLength(18)]
        [DisplayName("证件号码")]
        public string CertNo { set; get; }

        /// <summary>
        /// 就诊登记号
        /// </summary>
        [Column(Name = "MdtrtId", CanBeNull = false, DbType = "VarChar(20)")]
        [StringLength(20)]
        [DisplayName("就诊登记号")]
        public string MdtrtId { set; get; }

        /// <summary>
        /// 就诊结算时间
        /// </summary>
        [Column(Name = "MdtrtSetlTime", CanBeNull = false, DbType = "DateTime")]
        [DisplayName("就诊结算时间")]
        public DateTime MdtrtSetlTime { set; get; }

        /// <summary>
        /// 结算流水号
        /// </summary>
        [Column(Name = "SetlSn", CanBeNull = false, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("结算流水号")]
        public string SetlSn { set; get; }

        /// <summary>
        /// 全额垫付标志
        /// </summary>
        [Column(Name = "FulamtAdvpayFlag", CanBeNull = false, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("全额垫付标志")]
        public string FulamtAdvpayFlag { set; get; }

        /// <summary>
        /// 总费用
        /// </summary>
        [Column(Name = "MedfeeSumamt", CanBeNull = false, DbType = "Decimal(16,2)")]
        [DisplayName("总费用")]
        public decimal MedfeeSumamt { set; get; }

        /// <summary>
        /// 经办机构支付总额
        /// </summary>
        [Column(Name = "OptinsPaySumamt", CanBeNull = false, DbType = "Decimal(16,2)")]
        [DisplayName("经办机构支付总额")]
        public decimal OptinsPaySumamt { set; get; }
    }
}
