/*
 * Query parameters for paging through out-of-area clearing detail rows: year, month and the row to
 * start from. ConvertToDBJson renames the keys to TrtYear, TrtMonth and StartRow. startrow has no
 * StringLength, so SetHeaderText shows only the year and month columns.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.Base.Clearing
{
    public class QueryOutOfAreaClearingDetailsInput : EntityBase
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
        /// 开始行数
        /// </summary>
        [Column(Name = "StartRow", CanBeNull = false, DbType = "Int")]
        [DisplayName("开始行数")]
        public int startrow { get; set; }
    }
}
