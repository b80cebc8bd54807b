using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento DOM: domicilio del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DOM))]
    public class DOMDto : BaseDto
    {
        public string CabeceraSegmentoDOM
        {
            get { return "DOM"; }
        }

        public string TipoDomicilio { get; set; }

        public string TipoVia { get; set; }

        public string NombreVia { get; set; }

        public string Numero { get; set; }

        public string Bis { get; set; }

        public string Bloque { get; set; }

        public string Escalera { get; set; }

        public string Piso { get; set; }

        public string Puerta { get; set; }

        public string Telefono { get; set; }

        public string MensajesSMS { get; set; }

        public string PrefijoInternacionalPais { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDOM
                + TipoDomicilio.SubstringPadRightSafe(1)
                + TipoVia.SubstringPadRightSafe(2)
                + NombreVia.SubstringPadRightSafe(36)
                + Numero.Safe().PadLeft(5, '0')
                + Bis.SubstringPadRightSafe(3)
                + Bloque.SubstringPadRightSafe(2)
                + Escalera.SubstringPadRightSafe(2)
                + Piso.SubstringPadRightSafe(2)
                + Puerta.SubstringPadRightSafe(3)
                + Telefono.Safe()
                + MensajesSMS.Safe()
                + PrefijoInternacionalPais.Safe()
                + Reservado.Safe();
        }
    }
}
