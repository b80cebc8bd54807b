/*
 * Maps a weekday number or a DayOfWeek value to a day label looked up through
 * ResourceProviderFactory.TranslateDialogLabel, and returns an empty string for anything outside
 * the seven days.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Domain.Business.Helpers
{
    public class DiaHelper
    {
        /// <summary>
        /// Numbers run from 1 for "Lunes" to 7 for "Domingo". DayOfWeek differs, because Sunday is
        /// 0 there: (int)DayOfWeek.Sunday gives an empty string here, while 7 gives the Sunday
        /// label. Values below 1 or above 7 also give an empty string.
        /// </summary>
        public string GetDia(int index)
        {
            if (index == 1)
                return ResourceProviderFactory.TranslateDialogLabel("Lunes");
            if (index == 2)
                return ResourceProviderFactory.TranslateDialogLabel("Martes");
            if (index == 3)
                return ResourceProviderFactory.TranslateDialogLabel("Miercoles");
            if (index == 4)
                return ResourceProviderFactory.TranslateDialogLabel("Jueves");
            if (index == 5)
                return ResourceProviderFactory.TranslateDialogLabel("Viernes");
            if (index == 6)
                return ResourceProviderFactory.TranslateDialogLabel("Sabado");
            if (index == 7)
                return ResourceProviderFactory.TranslateDialogLabel("Domingo");

            return string.Empty;
        }


        /// <summary>
        /// Compares enum members directly, so the numbers behind DayOfWeek play no part. A cast
        /// value that matches no defined member falls through to the empty string.
        /// </summary>
        public string GetDia(DayOfWeek index)
        {
            if (index == DayOfWeek.Monday)
                return ResourceProviderFactory.TranslateDialogLabel("Lunes");
            if (index == DayOfWeek.Tuesday)
                return ResourceProviderFactory.TranslateDialogLabel("Martes");
            if (index == DayOfWeek.Wednesday)
                return ResourceProviderFactory.TranslateDialogLabel("Miercoles");
            if (index == DayOfWeek.Thursday)
                return ResourceProviderFactory.TranslateDialogLabel("Jueves");
            if (index == DayOfWeek.Friday)
                return ResourceProviderFactory.TranslateDialogLabel("Viernes");
            if (index == DayOfWeek.Saturday)
                return ResourceProviderFactory.TranslateDialogLabel("Sabado");
            if (index == DayOfWeek.Sunday)
                return ResourceProviderFactory.TranslateDialogLabel("Domingo");

            return string.Empty;

        }
    }
}
