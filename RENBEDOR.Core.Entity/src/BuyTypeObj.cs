/*
 * Pairs a BuyType value with the inherited EnumObj index, name and text.
 */
using RENBEDOR.Core.Common;
using System;

namespace RENBEDOR.Core.Entity
{
    public class BuyTypeObj : EnumObj
    {
        public BuyType Type { get; set; }
    }
}
