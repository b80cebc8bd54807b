/*
 * Row mapped from PorcentajeIRPF that carries the table's year, starting month and provincial
 * council, and shows itself by year and council.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Fila del listado de tablas de porcentajes del IRPF foral.
    /// </summary>
    [MapFrom(typeof(PorcentajeIRPF))]
    public class PorcentajeIRPFListDto : BaseDto
    {
        public int Anyo { get; set; }

        public int MesInicioAplicacion { get; set; }

        public DiputacionEnum Diputacion { get; set; }

        public override string ToString()
        {
            // MesInicioAplicacion is left out, so tables with the same year and council but
            // different starting months read alike.
            return string.Format("{0} - {1}", Anyo, Diputacion);
        }
    }
}
