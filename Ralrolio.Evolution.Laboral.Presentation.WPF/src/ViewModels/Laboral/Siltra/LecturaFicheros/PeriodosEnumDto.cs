/*
 * Pairs an integer code and a display label with a date-time period value.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    public class PeriodosEnumDto
    {
        public int Codigo { get; set; }
        public string Label { get; set; }
        public DateTime Periodo { get; set; }
    }
}
