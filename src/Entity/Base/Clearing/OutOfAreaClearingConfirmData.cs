/*
 * Holds the header of an out-of-area clearing confirmation: settlement year, settlement month and
 * total row count. It does not derive from EntityBase. It travels inside
 * OutOfAreaClearingConfirmInput, and its attributes serve only as metadata for code that reads
 * them.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.Base.Clearing
{
    /// <summary>
    /// Range allows zero, so a header with no detail rows passes DataAnnotations validation.
    /// </summary>
    internal class OutOfAreaClearingConfirmData
    {
        /// <summary>
        /// 结算年度
        /// </summary>
        [Column(Name = "TrtYear", CanBeNull = false, DbType = "VarChar(4)")]
        [StringLength(4)]
        [DisplayName("结算年度")]
        public string trt_year { get; set; }

        /// <summary>
        /// 结算月份
        /// </summary>
        [Column(Name = "TrtMonth", CanBeNull = false, DbType = "VarChar(2)")]
        [StringLength(2)]
        [DisplayName("结算月份")]
        public string trt_month { get; set; }
        /// <summary>
        /// 总行数
        /// </summary>
        [Column(Name = "TotalRow", CanBeNull = false, DbType = "Int")]
        [Range(0,int.MaxValue)]
        [DisplayName("总行数")]
        public int totalrow { get; set; }
    }

}
