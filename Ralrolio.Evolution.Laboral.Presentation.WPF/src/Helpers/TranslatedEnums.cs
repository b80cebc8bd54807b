/*
 * Maps month numbers 1 to 12 to their display labels from the Labels resources, for presenting
 * months as text.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public static class TranslatedEnums
    {
        public static Dictionary<int, string> Months
        {
            get
            {
                // A new dictionary is built on each get, so a caller that edits it changes only
                // its own copy, and the labels are read again on every access.
                return new Dictionary<int, string>
                {
                    { 1, Labels.Enero },
                    { 2, Labels.Febrero },
                    { 3, Labels.Marzo },
                    { 4, Labels.Abril },
                    { 5, Labels.Mayo },
                    { 6, Labels.Junio },
                    { 7, Labels.Julio },
                    { 8, Labels.Agosto },
                    { 9, Labels.Septiembre },
                    { 10, Labels.Octubre },
                    { 11, Labels.Noviembre },
                    { 12, Labels.Diciembre }
                };
            }
        }
    }
}
