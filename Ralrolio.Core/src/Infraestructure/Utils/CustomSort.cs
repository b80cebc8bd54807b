using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Orders codes as people read them: two numeric codes by their number ("2" before "10"),
    /// numeric codes before the others, the others as text; null counts as empty.
    /// </summary>
    public class CustomSort : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            x = (x ?? string.Empty).Trim();
            y = (y ?? string.Empty).Trim();
            decimal nx, ny;
            bool xNumeric = decimal.TryParse(x, NumberStyles.Integer, CultureInfo.InvariantCulture, out nx);
            bool yNumeric = decimal.TryParse(y, NumberStyles.Integer, CultureInfo.InvariantCulture, out ny);
            if (xNumeric && yNumeric)
            {
                int byNumber = nx.CompareTo(ny);
                return byNumber != 0 ? byNumber : string.CompareOrdinal(x, y);
            }
            if (xNumeric != yNumeric) return xNumeric ? -1 : 1;
            return string.Compare(x, y, StringComparison.CurrentCulture);
        }
    }
}
