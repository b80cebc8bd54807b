using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento TRA: identificación del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(TRA))]
    public class TRADto : BaseDto
    {
        public string CabeceraSegmentoTRA
        {
            get { return "TRA"; }
        }

        public string Naf { get; set; }

        public string TipoIdentificador { get; set; }

        public string Pais { get; set; }

        public string Alfaclave { get; set; }

        public string ReservadoRespuestaAfiliacion { get; set; }

        public string DecodificacionCodigoRoturaControl { get; set; }

        public string Nacionalidad { get; set; }

        public string IndicadoresTtrabajador { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoTRA
                + Naf.Safe().PadLeft(12, '0')
                + TipoIdentificador.SubstringPadRightSafe(1)
                + Pais.SubstringPadRightSafe(3)
                + Alfaclave.SubstringPadRightSafe(14)
                + ReservadoRespuestaAfiliacion.SubstringPadRightSafe(3)
                + DecodificacionCodigoRoturaControl.SubstringPadRightSafe(25)
                + Nacionalidad.SubstringPadRightSafe(3)
                + IndicadoresTtrabajador.SubstringPadRightSafe(1)
                + Reservado.Safe();
        }
    }
}
