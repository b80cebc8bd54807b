/*
 * Builds the per-worker summary row of a payroll-detail listing from one worker's arrears
 * (atrasos). The worker is looked up by the group key, given a label built from the chosen
 * sequence type, and seeded with a copy of the company's concept list. Then, depending on the
 * amounts/days-hours mode, one or both calculation helpers fill in figures from the arrears over
 * the given date range.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
  using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
  using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
  using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
  using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
  using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
  using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
  using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using Ralrolio.Core.Infraestructure.Data;
  using Ralrolio.Core.Infraestructure.Utils;


  public partial class ListadoService :
    IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
  {
    private ListadoTrabajadoresDetalleNominaDto AddTrabajadorResumenAtrasoDevengado(IList<TrabajadorListadoDto> trabajadores, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado,
      TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia,
      DateTime fechaInicio, DateTime fechaFin, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado, string clave,
      ListadoDetalleNominaDto listado, KeyValuePair<int, List<Atraso>> AtrasosByEmpresaAndTrabajador, bool listadoPorFichas)
    {

      // The group key must match a worker id in trabajadores; otherwise trabajador is null and
      // building the label throws.
      var trabajador = trabajadores.FirstOrDefault(x => x.Id == AtrasosByEmpresaAndTrabajador.Key);
      // Takes the record number from the first arrear's Ficha, falling back to 0 when the list is
      // empty or that arrear has no Ficha.
      var Ficha = AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault() != null && AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null
        ? AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero
        : 0;
      var keyForFileSave = string.Empty;
      if (listadoPorFichas)
      {
        // For example, with code "12", record 3 and name "ANA", the default branch gives
        // "12.3-ANA"; name-only gives "ANA"; NIF-name gives the NIF, a dash, then "ANA".
        keyForFileSave = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
          ? trabajador.NombreCompleto
          : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
          ? trabajador.NifCif + "-" + trabajador.NombreCompleto
          : trabajador.CodigoTrabajador + "." + Ficha + "-" + trabajador.NombreCompleto;
        // CodigoTrabajador_NifTrabajador overrides the label chosen above, adding the NIF between the
        // code.record part and the name.
        keyForFileSave = (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador) ?
          trabajador.CodigoTrabajador + "." + Ficha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                : keyForFileSave;
                
      }
      else
      {
        trabajador = trabajadores.FirstOrDefault(x => x.Id == AtrasosByEmpresaAndTrabajador.Key);
        // Outside per-record listings, the default label puts the group key (the worker id) after
        // the dot instead of the record number.
        keyForFileSave = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
          ? trabajador.NombreCompleto
          : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
          ? trabajador.NifCif + "-" + trabajador.NombreCompleto
          : trabajador.CodigoTrabajador + "." + AtrasosByEmpresaAndTrabajador.Key + "-" + trabajador.NombreCompleto;
        // Unlike the per-record variant, this label has no middle dot part: code "12", a NIF and
        // name "ANA" give "12-", the NIF, "-ANA".
        keyForFileSave = (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador) ?
          trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
          : keyForFileSave;
      }



      var trabajadorDetallePorEmpresa = new ListadoTrabajadoresDetalleNominaDto(keyForFileSave, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id,
        trabajador.CodigoTrabajador, trabajador.NifCif);
      if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
      {
        // Each company concept is copied into a new ConceptoDetalleNomina, so the worker's list
        // holds its own objects rather than the company's.
        foreach (var item in listado.ListaCSEmpresa)
        {
          var itemCS = item;
          var nuevoItemCS = new ConceptoDetalleNomina(itemCS.NombreCS, itemCS.Importe, itemCS.CodigoCS);
          trabajadorDetallePorEmpresa.ListaCSTrabajador.Add(nuevoItemCS);
        }
        CalcularDatosAtrasosResumenNomina(trabajadorDetallePorEmpresa, AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin);
      }
      else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
      {
        foreach (var item in listado.ListaCSEmpresa)
        {
          var itemCS = item;
          var nuevoItemCS = new ConceptoDetalleNomina(itemCS.NombreCS, itemCS.Importe, itemCS.CodigoCS);
          trabajadorDetallePorEmpresa.ListaCSTrabajador.Add(nuevoItemCS);
        }
        // The two flags are forwarded only to the days/hours calculation; the amounts calculation
        // does not take them.
        CalcularDiasHorasAtrasosResumenNomina(trabajadorDetallePorEmpresa, AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin,
          incluirAtrasoCalculado, incluirAtrasoDevengado);
      }
      else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
      {
        foreach (var item in listado.ListaCSEmpresa)
        {
          var itemCS = item;
          var nuevoItemCS = new ConceptoDetalleNomina(itemCS.NombreCS, itemCS.Importe, itemCS.CodigoCS);
          trabajadorDetallePorEmpresa.ListaCSTrabajador.Add(nuevoItemCS);
        }
        CalcularDatosAtrasosResumenNomina(trabajadorDetallePorEmpresa, AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin);
        // clave must already exist in dictionaryListado, or the indexer throws
        // KeyNotFoundException.
        var trabajadoresDetalleBoth = dictionaryListado[clave].Trabajadores;
        // In the combined mode, days/hours are written to the worker entry already stored under
        // clave, matched by id and by the code of the first arrear's worker, not to the new detail
        // built above.
        CalcularDiasHorasAtrasosResumenNomina(trabajadoresDetalleBoth.Where(x => x.IdTrabajador == AtrasosByEmpresaAndTrabajador.Key && x.CodigoTrabajador == AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.CodigoTrabajador).FirstOrDefault(),
          AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin,
          incluirAtrasoCalculado, incluirAtrasoDevengado);
      }
      // The returned detail is not stored in dictionaryListado here, so adding it to the listing
      // is left to the caller.
      return trabajadorDetallePorEmpresa;
    }

  }


}
