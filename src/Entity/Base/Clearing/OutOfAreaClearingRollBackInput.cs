/*
 * Request to roll back an out-of-area clearing, naming the settlement year, the month and the
 * original transaction serial number. Its Column names match the property names, so
 * ConvertToDBJson emits keys such as trt_year unchanged. All three properties have StringLength
 * and DisplayName, so SetHeaderText gives each one a grid column.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.Base.Clearing
{
    internal class OutOfAreaClearingRollBackInput: EntityBase
    {
        /// <summary>
        /// 结算年度
        /// </summary>
        [Column(Name = "trt_year", CanBeNull = false, DbType = "VarChar(4)")]
        [StringLength(4)]
        [DisplayName("结算年度")]
        public string trt_year { get; set; }

        /// <summary>
        /// 结算月份
        /// </summary>
        [Column(Name = "trt_month", CanBeNull = false, DbType = "VarChar(2)")]
        [StringLength(2)]
        [DisplayName("结算月份")]
        public string trt_month { get; set; }

        /// <summary>
        /// 原交易流水号
        /// </summary>
        [Column(Name = "otransid", CanBeNull = false, DbType = "VarChar(22)")]
        [StringLength(22)]
        [DisplayName("原交易流水号")]
        public string otransid { get; set; }
    }
}
