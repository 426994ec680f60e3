/*
 * Pairs a BuyKind value with the inherited EnumObj index, name and text.
 */
using RENBEDOR.Core.Common;
using System;

namespace RENBEDOR.Core.Entity
{
    public class BuyKindObj : EnumObj
    {
        public BuyKind Type { get; set; }
    }
}
