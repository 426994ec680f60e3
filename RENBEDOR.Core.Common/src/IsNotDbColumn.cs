/*
 * A marker attribute with no data, so code reading it can only test whether it is present.
 */
using System;

namespace RENBEDOR.Core.Common
{
    public class IsNotDbColumn : Attribute
    {
        public IsNotDbColumn()
        {
        }

    }
}
