/*
 * Holds one parsed file: a process start label, company blocks in file order, and a process end
 * label, with the workers of every block flattened into one list.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Core.Domain;
using AutoMapper;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    public class FicheroINSSEmpresaDto
    {
        public FicheroINSSEmpresaDto()
        {
            // Starts empty so blocks can be added at once; the setter may still store null, which
            // DatosTrabajadores handles.
            DatosINSSEmpresa = new List<DatosINSSEmpresaDto>();
        }

        public EtiquetaInicioProcesoDto EtiquetaInicioProceso { get; set; }

        public IList<DatosINSSEmpresaDto> DatosINSSEmpresa { get; set; }

        public EtiquetaFinProcesoDto EtiquetaFinProceso { get; set; }


        /// <summary>
        /// The workers of every company block, in file order.
        /// </summary>
        public IList<DatosTrabajadorDto> DatosTrabajadores
        {
            // Builds a new list on each read, so adding to it changes no block; null worker lists
            // are skipped and a null DatosINSSEmpresa gives an empty list.
            get { return DatosINSSEmpresa == null ? new List<DatosTrabajadorDto>() : DatosINSSEmpresa.Where(x => x.DatosTrabajadores != null).SelectMany(x => x.DatosTrabajadores).ToList(); }
        }
    }
}
