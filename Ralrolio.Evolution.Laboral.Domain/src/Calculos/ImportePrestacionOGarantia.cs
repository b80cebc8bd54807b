/*
 * Mutable entry for one day's benefit or guarantee amount, with its percentage, quantity, kind,
 * date and a CotizaEnAlta flag.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    internal class ImportePrestacionOGarantia
    {
        public decimal Dia { get; set; }
        public decimal Porcentaje { get; set; }
        public decimal Importe { get; set; }
        public decimal Cantidad { get; set; }
        public TipoImportePrestacionesGarantiasEnum Tipo { get; set; }
        public DateTime Fecha { get; set; }
        public bool CotizaEnAlta { get; set; }
    }
}
