/*
 * One detail line of a clearing confirmation: document number, visit registration number,
 * settlement time, settlement serial number, total fee, handling-agency payment and confirmation
 * flag. Like the header class, it does not derive from EntityBase, and its instances travel in the
 * detail list of OutOfAreaClearingConfirmInput. When DataAnnotations validation is run,
 * StringLength caps the text fields and Range rejects negative amounts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.Base.Clearing
{
    /// <summary>
    /// mdtrt_setl_time is a string even though its Column attribute declares DateTime, so the value
    /// stays as whatever text was assigned.
    /// </summary>
    internal class OutOfAreaClearingConfirmDetail
    {
        /// <summary>
        /// 证件号码
        /// </summary>
        [Column(Name = "CertNo", CanBeNull = false, DbType = "VarChar(18)")]
        [StringLength(18)]
        [DisplayName("证件号码")]
        public string certno { get; set; }

        /// <summary>
        /// 就诊登记号
        /// </summary>
        [Column(Name = "MdtrtId", CanBeNull = false, DbType = "VarChar(20)")]
        [StringLength(20)]
        [DisplayName("就诊登记号")]
        public string mdtrt_id { get; set; }
        /// <summary>
        /// 就诊结算时间
        /// </summary>
        [Column(Name = "MdtrtSetlTime", CanBeNull = false, DbType = "DateTime")]
        [DisplayName("就诊结算时间")]
        public string mdtrt_setl_time { get; set; }
        /// <summary>
        /// 结算流水号
        /// </summary>
        [Column(Name = "SetlSn", CanBeNull = false, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("结算流水号")]
        public string setl_sn { get; set; }
        /// <summary>
        /// 总费用
        /// </summary>
        [Column(Name = "MedfeeSumamt", CanBeNull = false, DbType = "Decimal(16,2)")]
        [Range(0,double.MaxValue)]
        [DisplayName("总费用")]
        public decimal medfee_sumamt { get; set; }
        /// <summary>
        /// 经办机构支付总额
        /// </summary>
        [Column(Name = "OptinsPaySumamt", CanBeNull = false, DbType = "Decimal(16,2)")]
        [Range(0,double.MaxValue)]
        [DisplayName("经办机构支付总额")]
        public decimal optins_pay_sumamt { get; set; }
        /// <summary>
        /// 确认标志
        /// </summary>
        [Column(Name = "CnfmFlag", CanBeNull = false, DbType = "VarChar(1)")]
        [StringLength(1)]
        [DisplayName("确认标志")]
        public string cnfm_flag { get; set; }
    }
}
