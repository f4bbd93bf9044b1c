using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrineTra
{
    /// <summary>
    /// Compares objects by reference, as System.Collections.Generic.ReferenceEqualityComparer does
    /// on .NET 5 and later (net48 lacks it).
    /// </summary>
    internal sealed class ReferenceEqualityComparer : IEqualityComparer<object>
    {
        public static ReferenceEqualityComparer Instance { get; } = new ReferenceEqualityComparer();

        private ReferenceEqualityComparer()
        {
        }

        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
