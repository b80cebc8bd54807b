/*
 * Lists one worker's fichas whose contract period overlaps a date range, as list DTOs with display
 * strings. Both methods run the same query: read the worker set from the repository, keep the
 * worker whose Id matches, then take that worker's fichas, treating a missing alta or baja date as
 * open-ended. The first method projects only the needed fields before loading; the second loads
 * whole fichas and drops those flagged as excluded from arrears calculation. An unknown worker id
 * gives an empty list in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Domain.Entities.Trabajadores.Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Builds one display row for each ficha of the worker that is active at any point between
        /// fechaInicio and fechaFin, with both bounds inclusive.
        /// </summary>
        public IList<FichaListDto> GetFichasDeTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin)
        {
            IList<FichaListDto> fichasListDto = new List<FichaListDto>();

            var trabajador = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>();
            var trabajadorSingle = trabajador.Where(t => t.Id == trabajadorId);
            // Overlap test, with a range of days 10 to 20: a ficha from day 5 to day 12 is kept (5
            // <= 20 and 12 >= 10). One ending on day 9 is dropped. One with no baja date is kept
            // if it started by day 20.
            var trabajadorInFecha = trabajadorSingle.SelectMany(
                t => t.Fichas.Where(ficha => (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                             (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja >= fechaInicio))
                             .Select(f => new
                             {
                                 f.Id,
                                 f.Numero,
                                 f.DatosContrato.FechaAlta,
                                 f.DatosContrato.FechaBaja,
                                 f.DatosContrato.Contrato,
                                 f.DatosContrato.ContratoTiempoParcial,
                                 f.DatosContrato.Tarifa,
                                 f.DatosIdentificacion.CategoriaConvenio,
                                 f.DatosContrato.DatosContratoAfiliacion.RegimenSS
                             }));

            // The composed query only runs here, and the loop below works on the loaded results.
            var list = trabajadorInFecha.ToList();
            foreach (var iFicha in list)
                fichasListDto.Add(new FichaListDto()
                {
                    Id = iFicha.Id,
                    FechaAlta = iFicha.FechaAlta == null ? string.Empty : iFicha.FechaAlta.Value.ToString("dd/MM/yyyy"),
                    FechaBaja = iFicha.FechaBaja == null ? string.Empty : iFicha.FechaBaja.Value.ToString("dd/MM/yyyy"),
                    Contrato = iFicha.Contrato == null ? string.Empty : iFicha.Contrato.ToString(),
                    Categoria = iFicha.CategoriaConvenio == null ? string.Empty : iFicha.CategoriaConvenio.ToString(),
                    Numero = iFicha.Numero,
                    TiempoParcial =  iFicha.ContratoTiempoParcial,
                    Tarifa = TarifaToStringInListHelper.GetTarifa(iFicha.RegimenSS, iFicha.Tarifa)
                });
            

            return fichasListDto;
        }

        /// <summary>
        /// Uses the same date filter as GetFichasDeTrabajador, but returns only fichas whose
        /// ExcluidaCalculoAtrasos flag is false.
        /// </summary>
        public IList<FichaListDto> GetFichasTrabajadorAtrasos(int trabajadorId, DateTime fechaInicio, DateTime fechaFin)
        {
            IList<FichaListDto> fichasListDto = new List<FichaListDto>();

            var trabajador = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Trabajador>();
            var trabajadorSingle = trabajador.Where(t => t.Id == trabajadorId);
            // Whole ficha entities are loaded here, so the exclusion flag and the nested contract
            // data are read in memory below.
            var trabajadorInFecha = trabajadorSingle.SelectMany(
                t => t.Fichas.Where(ficha => (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                             (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja >= fechaInicio))).ToList();

            foreach (var ficha in trabajadorInFecha)
                if (!ficha.ExcluidaCalculoAtrasos)
                    fichasListDto.Add(new FichaListDto()
                    {
                        Id = ficha.Id,
                        FechaAlta = ficha.DatosContrato.FechaAlta == null ? string.Empty : ficha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy"),
                        FechaBaja = ficha.DatosContrato.FechaBaja == null ? string.Empty : ficha.DatosContrato.FechaBaja.Value.ToString("dd/MM/yyyy"),
                        Contrato = ficha.DatosContrato.Contrato == null ? string.Empty : ficha.DatosContrato.Contrato.ToString(),
                        Categoria = ficha.DatosIdentificacion.CategoriaConvenio == null ? string.Empty : ficha.DatosIdentificacion.CategoriaConvenio.ToString(),
                        Numero = ficha.Numero,
                        TiempoParcial =  ficha.DatosContrato.ContratoTiempoParcial,
                        Tarifa = TarifaToStringInListHelper.GetTarifa(ficha.DatosContrato.DatosContratoAfiliacion.RegimenSS, ficha.DatosContrato.Tarifa)
                    });
          
            // Rows keep the order in which the query returned the fichas, and the list is empty
            // when no ficha overlaps the range.
            return fichasListDto;
        }
    }
}
