/*
 * Request that confirms an out-of-area clearing result with one header object and a list of detail
 * rows. ConvertToDBJson returns an empty object here because neither property has a Column
 * attribute. ToJson serialises both.
 */
using System.Collections.Generic;

namespace DordaVik.Entity.Base.Clearing
{
    internal class OutOfAreaClearingConfirmInput : EntityBase
    {
        /// <summary>
        /// 异地清算结果确认数据
        /// </summary>
        public OutOfAreaClearingConfirmData data { get; set; }
        /// <summary>
        /// 异地清算结果确认明细
        /// </summary>
        public List<OutOfAreaClearingConfirmDetail> detail { get; set; }
    }
}
