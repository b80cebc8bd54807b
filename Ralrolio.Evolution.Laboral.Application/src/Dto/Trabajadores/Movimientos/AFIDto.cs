using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Movimiento de afiliación (fichero AFI): los segmentos de la empresa y los datos de cada
    /// trabajador que comunica. The worker list starts empty, so rows can be added at once.
    /// </summary>
    [MapFrom(typeof(AFI))]
    public class AFIDto : BaseDto
    {
        public AFIDto()
        {
            DatosTrabajadores = new List<DatosTrabajadorAFIDto>();
        }

        public EstadoEnum Estado { get; set; }

        public DateTime FechaMovimiento { get; set; }

        public EMPDto IdentificadorEmpresa { get; set; }

        public RZSDto RazonSocial { get; set; }

        public EXCDto ExplotacionClaves { get; set; }

        public FCEDto FechasControlEmpresa { get; set; }

        public PESDto PeculiaridadesSolicitadas { get; set; }

        public IList<DatosTrabajadorAFIDto> DatosTrabajadores { get; set; }
    }
}
