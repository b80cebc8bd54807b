/*
 * Builds the data for arrears receipt listings from DatosAtraso records. GetTrabajadoresConAtraso
 * keeps only the workers who have records for the period's month, and GetDatosReciboAtrasos
 * gathers those workers' arrears for that month. It then sorts them, projects them to NominaDto,
 * can merge them through NominasService and repeats them once per copy. A null revision matches
 * records of any revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
  public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
  {

    public IList<TrabajadorListadoDto> GetTrabajadoresConAtraso(
      IList<CentroListadoDto> centros, DateTime periodo, int? revision, bool mostrarTrabajadoresEnBaja)
    {
      var ret = new List<TrabajadorListadoDto>();

      var fecha = periodo;
      IList<TrabajadorListadoDto> trabajadores = null;

      if (mostrarTrabajadoresEnBaja)
      {
        // When workers on leave are included, the lower bound moves back a century to the start of
        // that year, and the range runs from there to the period.
        fecha = periodo.AddYears(-100).StartOfYear();
        trabajadores = GetTrabajadores(centros, fecha, periodo, false, false);
      }
      else
      {
        trabajadores = GetTrabajadores(centros, periodo, false);
      }

      foreach (var trabajador in trabajadores)
      {
        // The repository is queried once per worker, and a match needs only the same year and
        // month as periodo, not the same day.
        var existe = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == trabajador.Id
          && x.PeriodoDevengo.Year == periodo.Year
          && x.PeriodoDevengo.Month == periodo.Month && (!revision.HasValue || (revision.HasValue && x.Revision == revision.Value))).Count() > 0;

        if (existe)
        {
          ret.Add(trabajador);
        }
      }

      return ret;
    }

    public IList<NominaDto> GetDatosReciboAtrasos(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImpresionReciboAtrasoEnum tipoImpresion, int? revision, int numeroCopias)
    {
      var nominas = new List<Atraso>();

      // For a period of 15 March, this gives bounds from 1 March to the end of March, as returned
      // by EndOfMonth.
      var fechaInicio = periodo.StartOfMonth();
      var fechaFin = fechaInicio.EndOfMonth();

      foreach (var trabajador in trabajadores)
      {
        // Only arrears with at least one concept are kept, so records with empty arrears produce
        // no receipt.
        IList<Atraso> nomina = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador != null
            && x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && (!revision.HasValue || (revision.HasValue && x.Revision == revision.Value)))
            .SelectMany(x => x.Atrasos).Where(x => x.Conceptos.Count > 0).ToList();

        if (nomina != null && nomina.Count > 0)
          nominas.AddRange(nomina);
      }

      nominas = nominas.OrderBy(x => x.Empresa.Codigo, new CustomSort()).ThenBy(x => x.CodigoCentro, new CustomSort()).ThenBy(x => x.Trabajador.CodigoTrabajador, new CustomSort()).ToList();

      var ret = nominas.ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter).ToList();

      if (tipoImpresion == TipoImpresionReciboAtrasoEnum.UnicoRecibo)
      {
        // The flag is set on every receipt before RefundirNominas is called.
        ret.ForEach(x => x.RefundirNominas = true);

        ret = NominasService.RefundirNominas(ret, false, "", false);
      }

      // The whole list is appended once per copy, so 2 receipts and 3 copies give 6 entries. A
      // count of 1 or less leaves the list as it is.
      if (numeroCopias > 1)
      {
        var rets = ret.ToList();
        ret.Clear();

        for (int i = 1; i <= numeroCopias; i++)
        {
          ret.AddRange(rets);
        }
      }

      // OrderBy is stable, so copies of the same receipt end up next to each other, ordered by
      // FechaInicio within each worker.
      ret = ret.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(x => x.CodigoCentroTrabajo, new CustomSort()).ThenBy(x => x.CodigoTrabajador, new CustomSort()).ThenBy(x => x.FechaInicio).ToList();
      return ret;
    }

    public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConBonus(DateTime periodo, int? revision)
    {
      var fechaInicio = periodo.StartOfMonth();
      var fechaFin = fechaInicio.EndOfMonth();

      return GetEmpresasCentrosConBonus(fechaInicio, fechaFin, revision);
    }
  }
}
