/*
 * Builds the payroll calculation summaries for one worker's pay records in a given month. Sueldo
 * entities are read through RepositoryFactory, each is resolved to a Nomina, and that Nomina's DTO
 * projection is handed to NominasService.ObtenerResumenNomina, with results kept newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// Implementation for the Service that manages the Listado's in the system
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Gets the payroll calculation data of the worker's pay slips in the given month
        /// </summary>
        /// <returns>The payroll calculation data List</returns>
        public IList<DatosCalculoNominaDto> GetCondicionDeCalculo(TrabajadorListadoDto trabajador, DateTime periodo)
        {
            IList<DatosCalculoNominaDto> listaDatosCalculoNomina = new List<DatosCalculoNominaDto>();
            // Only the year and month of periodo are compared, so 15 March and 1 March select the
            // same records.
            IList<Sueldo> sueldos = RepositoryFactory.GetAll<Sueldo>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio.Year == periodo.Year && x.FechaInicio.Month == periodo.Month).ToList();
            // Descending FechaInicio puts the latest record's summary first in the returned list.
            foreach (var sueldo in sueldos.OrderByDescending(x => x.FechaInicio))
            {
                Nomina nomina = null;
                // Records that are neither a Nomina nor a ReciboPagaExtra leave nomina null and
                // add nothing.
                if (sueldo as Nomina != null)
                {
                    nomina = sueldo as Nomina;
                }
                else if (sueldo as ReciboPagaExtra != null)
                {
                    // An extra-pay receipt contributes its linked Nomina, so a Nomina and its
                    // receipt in one month yield that summary twice.
                    nomina = (sueldo as ReciboPagaExtra).Nomina;
                }
                if (nomina != null)
                {
                    var datosCalculo = NominasService.ObtenerResumenNomina(nomina.ProjectedAs<NominaDto>());
                    listaDatosCalculoNomina.Add(datosCalculo);
                }
            }
            // Empty when the worker has no matching records.
            return listaDatosCalculoNomina;
        }
    }
}
