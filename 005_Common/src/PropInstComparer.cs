/*
 * Treats two property instances as equal when they share a PropDefId, ignoring their values, so
 * sets and Distinct keep one instance per property definition.
 */
using Autodesk.Connectivity.WebServices;
using System.Collections.Generic;

namespace Common
 {
    public class PropInstComparer : IEqualityComparer<PropInst>
    {
        public bool Equals(PropInst x, PropInst y)
        {
            return x.PropDefId == y.PropDefId;
        }

        public int GetHashCode(PropInst obj)
        {
            return obj.PropDefId.GetHashCode();
        }
    }
}
