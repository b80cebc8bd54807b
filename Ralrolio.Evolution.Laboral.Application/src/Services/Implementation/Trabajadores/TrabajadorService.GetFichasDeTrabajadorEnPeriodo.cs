/*
 * Builds the list of a worker's fichas as FichaListDto rows, in two ways. GetFichasDeTrabajador
 * keeps only fichas whose contract period overlaps the calendar month of a given date. It projects
 * the needed fields in the query, then formats dates and text in memory. GetFichasListDto loads
 * the worker with all its fichas and maps them through ProjectedAsCollection. Both give an empty
 * list when the worker is not found.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using Ralrolio.Evolution.Application.Services.Implementation.Maestros;
   using Core.Application;
   using Core.Infraestructure.CrossCutting.Dependency;
   using Domain.Specifications;
   using AutoMapper;
   using AutoMapper.QueryableExtensions;
   using Core.Application.Dto;
   using Domain.Entities.Maestros;
   using Dto.Maestros;
   using Dto.Trabajadores;
   using Domain.Entities.Trabajadores;
   using Interfaces.Trabajadores;
   using Interfaces.Maestros;
   using Domain.Entities.Empresas.Convenios;
   using System.Linq.Expressions;

   public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
   {

      /// <summary>
      /// Metodo para obtener fichas de un trabajador cuyas fechas de alta y baja se solapan con el mes de la fecha pasada por parámetro.
      /// </summary>
      /// <param name="trabajadorId"></param>
      /// <param name="periodo"></param>
      /// <returns></returns>
      public IList<FichaListDto> GetFichasDeTrabajador(int trabajadorId, DateTime periodo)
      {
         IList<FichaListDto> fichaller = new List<FichaListDto>();

         // Drops the day and time, so any periodo within a month gives the same range, starting at
         // midnight of that month's first day.
         DateTime fechaInicio = new DateTime(periodo.Year, periodo.Month, 1);
         // Going to the first of the next month and back one day gives the month's last day, so a
         // periodo in February ends on the 28th or 29th, at midnight.
         DateTime fechaFin = fechaInicio.AddMonths(1).AddDays(-1);


         // Overlap test: the ficha starts on or before the month's end and ends on or after its
         // start. A missing FechaAlta counts as open at the start, and a missing FechaBaja as
         // still active.
         var fichas = RepositoryFactory.GetAll<Trabajador>()
            .Where(t => t.Id == trabajadorId)
            .SelectMany(t => t.Fichas)
            .Where(ficha => (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) &&
            ((!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)))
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
            })
            .ToList();

         // The formatting below runs on the objects already materialized by ToList, not inside the
         // query.
         foreach (var ficha in fichas)
         {
            fichaller.Add(new FichaListDto
            {
               Id = ficha.Id,
               FechaAlta = !ficha.FechaAlta.HasValue ? string.Empty : ficha.FechaAlta.Value.ToString("dd/MM/yyyy"),
               FechaBaja = !ficha.FechaBaja.HasValue ? string.Empty : ficha.FechaBaja.Value.ToString("dd/MM/yyyy"),
               Contrato = ficha.Contrato == null ? string.Empty : ficha.Contrato.ToString(),
               Categoria = ficha.CategoriaConvenio == null ? string.Empty : ficha.CategoriaConvenio.ToString(),
               Numero = ficha.Numero,
               TiempoParcial = ficha.ContratoTiempoParcial,
               Tarifa = Domain.Business.Helpers.TarifaToStringInListHelper.GetTarifa(ficha.RegimenSS, ficha.Tarifa)
            });
         }
         return fichaller;

      }
      /// <summary>
      /// Get the list of Fichas listDto from a concrete trabajador
      /// </summary>
      /// <param name="trabajadorId"></param>
      /// <returns></returns>
      public IList<FichaListDto> GetFichasListDto(int trabajadorId)
      {
         IList<FichaListDto> fichaller = new List<FichaListDto>();
         // A zero or negative id skips the query and returns the empty list.
         if (trabajadorId > 0)
         {
            // FirstOrDefault yields null when no worker has this id, and the list then stays
            // empty.
            var trabajador = RepositoryFactory.GetAll<Trabajador>(x => x.Fichas).Where(x => x.Id == trabajadorId).FirstOrDefault();
            if (trabajador != null)
               fichaller = trabajador.Fichas.ProjectedAsCollection<Ficha, FichaListDto>();
         }
         return fichaller;
      }

   }
}
