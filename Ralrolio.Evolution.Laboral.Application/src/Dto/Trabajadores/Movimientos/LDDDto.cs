using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento LDD: localidad del domicilio del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(LDD))]
    public class LDDDto : BaseDto
    {
        public string CabeceraSegmentoLDD
        {
            get { return "LDD"; }
        }

        public string CodigoPostal { get; set; }

        public string Localidad { get; set; }

        public string Provincia { get; set; }

        public string Telefono { get; set; }

        public string MensajeSMS { get; set; }

        public string PrefijoInternacionalPais { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoLDD
                + CodigoPostal.SubstringPadRightSafe(5)
                + Localidad.SubstringPadRightSafe(40)
                + Provincia.Safe().PadLeft(2, '0')
                + Telefono.Safe()
                + MensajeSMS.Safe()
                + PrefijoInternacionalPais.Safe()
                + Reservado.Safe();
        }
    }
}
