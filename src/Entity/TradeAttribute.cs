/*
 * Attribute that holds a trade code, a name and a mode. The two-argument constructor sets the mode
 * to ModeEnum.REST. With no AttributeUsage declaration it can go on any target, once per target.
 */
using System;

namespace DordaVik.Entity
{
    // 自定义特性类
    public class TradeAttribute : Attribute
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public ModeEnum Mode { get; set; }

        public TradeAttribute(string code, string name, ModeEnum mode)
        {
            Code = code;
            Name = name;
            Mode = mode;
        }

        public TradeAttribute(string code, string name)
        {
            Code = code;
            Name = name;
            Mode = ModeEnum.REST;
        }
    }
}
