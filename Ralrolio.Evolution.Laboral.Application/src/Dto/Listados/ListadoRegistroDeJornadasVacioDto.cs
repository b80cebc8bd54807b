/*
 * Report header for an empty working-hours register, built from one worker's listing data plus
 * that worker's day summaries.
 */
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoRegistroDeJornadasVacioDto : ReportHeaderDto
    {
        /// <summary>
        /// Copies the header fields by hand instead of going through the base constructor;
        /// NifEmpresa comes from CifEmpresa and Contrato from TipoContrato, and NombreHoras is left
        /// unset.
        /// </summary>
        public ListadoRegistroDeJornadasVacioDto(TrabajadorListadoDto trabajador, IList<RegistroResumenHorasJornadaDto> Jornadas)
        {
            NombreEmpresa = trabajador.NombreEmpresa;
            NombreCentro = trabajador.NombreCentro;
            CCC = trabajador.CCC;
            NombreTrabajador = trabajador.NombreTrabajador;
            NifEmpresa = trabajador.CifEmpresa;
            NAF = trabajador.NAF;
            Contrato = trabajador.TipoContrato;
            FirmaEmpresa = trabajador.FirmaEmpresa;
            NifTrabajador = trabajador.NifCif;
            this.Jornadas = Jornadas;
        }

        public string NombreHoras { get; set; }
        public IList<RegistroResumenHorasJornadaDto> Jornadas { get; set; }
    }
}
