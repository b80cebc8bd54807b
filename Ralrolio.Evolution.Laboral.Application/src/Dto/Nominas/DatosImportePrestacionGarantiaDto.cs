/*
 * Holds one amount line: a TipoImportePrestacionesGarantiasEnum kind, a number of days, a
 * percentage and an amount, mapped from DatosImportePrestacionGarantia. All three numbers are
 * stored independently, so Importe is not worked out from NumDias and Porcentaje in this class.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(DatosImportePrestacionGarantia))]
    public class DatosImportePrestacionGarantiaDto : BaseDto
    {
        private TipoImportePrestacionesGarantiasEnum tipo;

        private decimal numDias;

        private decimal porcentaje;

        private decimal importe;

        public TipoImportePrestacionesGarantiasEnum Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public decimal NumDias
        {
            get { return numDias; }
            set { numDias = value; }
        }

        public decimal Porcentaje
        {
            get { return porcentaje; }
            set { porcentaje = value; }
        }

        public decimal Importe
        {
            get { return importe; }
            set { importe = value; }
        }
    }
}
