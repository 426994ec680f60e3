/*
 * Attaches a display description to enum members, as in [Enum("数据表")] on DatabaseObject.Table; the
 * C# Attribute suffix lets it be written as Enum. The constructor sets only the description, so
 * EnumIndex, EnumIndexStr and EnumName stay 0, null and null unless assigned, for example as named
 * arguments.
 */
using System;

namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 枚举属性添加描述
    /// </summary>
    public class EnumAttribute : Attribute
    {
        private string _description = null;
        public EnumAttribute()
        {
        }

        public EnumAttribute(string description)
        {
            _description = description;
        }

        /// <summary>
        /// 枚举项在枚举类型中的序号
        /// </summary>
        public int EnumIndex { get; set; }

        /// <summary>
        /// 枚举项在枚举类型中的序号(字符串)
        /// </summary>
        public string EnumIndexStr { get; set; }

        /// <summary>
        /// 枚举项类型名称
        /// </summary>
        public string EnumName { get; set; }

        /// <summary>
        /// 枚举项描述
        /// </summary>
        public string DescriptionStr
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
    }
}
