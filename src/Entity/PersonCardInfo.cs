/*
 * A plain data shape for the person lookup output, with nested classes for card, insurance and
 * base info. The lowercase field names mirror the output keys, so a JSON deserializer can map them
 * by name.
 */
namespace DordaVik.Entity
{
    /// <summary>
    /// 人员信息获取（1101/1161）的 output
    /// </summary>
    public class PersonCardInfo
    {
        public CardInfo cardInfo;
        public InsuInfo[] insuInfo;
        public BaseInfo baseInfo;
        public string platformOrderNo;

        public class CardInfo
        {
            public string cardno, card_sn, ecToken;
        }

        public class InsuInfo
        {
            public string insuplc_admdvs, insuplc_name, med_type;
        }

        public class BaseInfo
        {
            public string certno, psn_cert_type;
        }
    }
}
