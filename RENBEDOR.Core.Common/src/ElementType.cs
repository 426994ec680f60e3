/*
 * Tells an XML element apart from an XML attribute; the values are 0 and 1.
 */
using System;

namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// xml节点类型
    /// </summary>
    public enum ElementType
    {
        Element,
        Attribute
    }
}
