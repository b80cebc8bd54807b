/*
 * Builds data for two reports and sorts worker lists for printing. GetGestionDespachos steps month
 * by month through a period. For each company not closed before the start, it gathers payroll,
 * settlement, hire, leave and active-worker counts from NominasService and TrabajadorService,
 * keeping only rows that have some activity. GetDeudas loads the debts of a set of workers, can
 * narrow them to one month and to those still owing, keeps the chosen debt kinds and maps them to
 * DTOs through TypeAdapter. OrderByTipoSecuencia sorts worker rows, always by company code first,
 * then by the keys the chosen sequence names.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.AplicacionesRalrolio;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Caliburn.Micro;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados {
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped {


        /// <summary>
        /// Returns one row per company and month in which at least one count is nonzero; a company
        /// whose counts are all zero for a month gets no row. The result is wrapped in an
        /// ObservableCollection.
        /// </summary>
        public IList<GestionDespachoDto> GetGestionDespachos(DateTime periodoInicial, DateTime periodoFinal) {
            IList<GestionDespachoDto> listGestionDespachoDto = new List<GestionDespachoDto>();

            // The loop runs while periodo is strictly before periodoFinal, stepping one month at a
            // time. For example, periodoInicial 15 Jan and periodoFinal 1 Mar give Jan and Feb,
            // because 15 Mar is already past 1 Mar. Equal dates give an empty list.
            for (DateTime periodo = periodoInicial; periodoFinal > periodo; periodo = periodo.AddMonths(1)) {
                var anyo = periodo.Year;
                var mes = periodo.Month;

                // The company query is rerun for every month and filters on periodoInicial, not on
                // the current month. A company closed after the start therefore appears in every
                // month of the range, and only its counts decide whether a row is kept.
                var listEmpresas = RepositoryFactory.GetAll<EmpresaLaboral>()
                    .Where(x => (!x.FechaBaja.HasValue || (x.FechaBaja.HasValue && x.FechaBaja >= periodoInicial)))
                    .Select(x => x.Empresa).ToList();

                foreach (var empresa in listEmpresas) {
                    // Counts are requested for the first day of the month at start of day,
                    // whatever day periodoInicial had.
                    DateTime periodoFecha = new DateTime(anyo, mes, 1).StartOfDay();

                    GestionDespachoDto gestionDespachoDto = new GestionDespachoDto();
                    gestionDespachoDto.CodigoEmpresa = empresa.Codigo;
                    gestionDespachoDto.NifCif = empresa.NifCif;
                    gestionDespachoDto.RazonSocial = empresa.GetRazonSocialPersonaJuridica();
                    gestionDespachoDto.Anyo = anyo;
                    gestionDespachoDto.Mes = mes;

                    gestionDespachoDto.NumeroNominasCalculadas = NominasService.GetNumeroNominas(empresa, periodoFecha);
                    gestionDespachoDto.NumeroFiniquitosCalculados = NominasService.GetNumeroFiniquitos(empresa, periodoFecha);
                    gestionDespachoDto.NumeroAltas = TrabajadorService.GetNumeroAltas(empresa, periodoFecha);
                    gestionDespachoDto.NumeroBajas = TrabajadorService.GetNumeroBajas(empresa, periodoFecha);
                    gestionDespachoDto.NumeroTrabajadoresEnAlta = TrabajadorService.GetNumeroTrabajadoresEnAlta(empresa, periodoFecha);

                    // A row is kept when at least one of the five counts is positive.
                    if (gestionDespachoDto.NumeroNominasCalculadas > 0
                        || gestionDespachoDto.NumeroFiniquitosCalculados > 0
                        || gestionDespachoDto.NumeroAltas > 0
                        || gestionDespachoDto.NumeroBajas > 0
                        || gestionDespachoDto.NumeroTrabajadoresEnAlta > 0) {
                        listGestionDespachoDto.Add(gestionDespachoDto);
                    }
                }
            }

            IList<GestionDespachoDto> lista = new ObservableCollection<GestionDespachoDto>(listGestionDespachoDto);
            return lista;
        }

        /// <summary>
        /// Only the Historico breakdown skips the date filter; every other value, DividirAnticipos
        /// included, keeps debts by the month of periodo. Throws ReportEmptyException when nothing
        /// is left after all filters.
        /// </summary>
        public IList<DeudaBaseDto> GetDeudas(IList<TrabajadorListadoDto> trabajadores, TipoDesgloseDeudaEnum tipoDesgloseDeudaEnum, DateTime periodo, TipoSecuencia1Enum tipoSecuencia1Enum, bool imprimirNif, bool soloConImportePendiente, bool IncluirEmbargos, bool IncluirPrestamos, bool IncluirAnticipos) {
            var lista = new List<DeudaBase>();
            var listTemp = new List<DeudaBase>();

            // These are the bounds of the month of periodo, and the filter below treats both ends
            // as inclusive.
            DateTime periodoInicial = periodo.StartOfMonth();
            DateTime periodoFinal = periodo.EndOfMonth();

            // Debts are matched to workers by Id only, and debts with no Trabajador are excluded
            // in both branches.
            var idsTrabajadores = trabajadores.Select(x => x.Id).ToList();

            // Historico keeps every debt of the selected workers, whatever its dates.
            if (tipoDesgloseDeudaEnum == TipoDesgloseDeudaEnum.Historico) {
                listTemp.AddRange(RepositoryFactory.GetAll<DeudaBase>()
                    .Where(x => x.Trabajador != null && idsTrabajadores.Contains(x.Trabajador.Id))
                    .ToList());
            } else {
                listTemp = RepositoryFactory.GetAll<DeudaBase>()
                    .Where(x => x.Trabajador != null && idsTrabajadores.Contains(x.Trabajador.Id))
                    .ToList();

                listTemp = listTemp.Where(delegate (DeudaBase deuda) {
                    if (deuda is Anticipo) {
                        // Advances are kept only when they fall inside the month. With imprimirNif
                        // set, both FechaInicio and FechaFin must lie within the month, so an
                        // advance spanning two months is dropped. Without it, only the start (grant)
                        // date is tested.
                        return ((imprimirNif && deuda.FechaInicio >= periodoInicial && deuda.FechaInicio <= periodoFinal && deuda.FechaFin >= periodoInicial && deuda.FechaFin <= periodoFinal) ||
                                    (!imprimirNif && deuda.FechaInicio >= periodoInicial && deuda.FechaInicio <= periodoFinal));
                    } else if (deuda is Embargo) {
                        // Garnishments follow the same two rules as advances.
                        return ((imprimirNif && deuda.FechaInicio >= periodoInicial && deuda.FechaInicio <= periodoFinal && deuda.FechaFin >= periodoInicial && deuda.FechaFin <= periodoFinal) ||
                                    (!imprimirNif && deuda.FechaInicio >= periodoInicial && deuda.FechaInicio <= periodoFinal));
                    } else if (deuda is Prestamo) {
                        // Loans ignore imprimirNif and are kept only when the start (grant) date falls
                        // inside the month. Any other DeudaBase subtype falls through and is
                        // dropped.
                        return (deuda.FechaInicio >= periodoInicial && deuda.FechaInicio <= periodoFinal);
                    }
                    return false;
                }).ToList();
            }

            // This check runs after the date filter, so a debt must pass both. A debt with
            // ImportePendiente of zero or less is dropped.
            if (soloConImportePendiente)
                listTemp = listTemp.Where(x => x.ImportePendiente > 0).ToList();

            // The result is grouped by kind in a fixed order: advances, then garnishments, then
            // loans. With all three flags false the list stays empty and the exception below is
            // raised.
            if (IncluirAnticipos)
                lista.AddRange(listTemp.OfType<Anticipo>());
            if (IncluirEmbargos)
                lista.AddRange(listTemp.OfType<Embargo>());
            if (IncluirPrestamos)
                lista.AddRange(listTemp.OfType<Prestamo>());

            if (lista == null || lista.Count == 0)
                throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));

            // Each entity is mapped to its DTO with TypeAdapter before any amount is changed.
            List<DeudaBaseDto> listaDto = lista.ProjectedAsCollection<DeudaBase, DeudaBaseDto>(TypeAdapter).ToList();
            // DividirAnticipos halves ImporteTotal on every DTO in the list, whatever its kind;
            // for example, 300 becomes 150.
            if (tipoDesgloseDeudaEnum == TipoDesgloseDeudaEnum.DividirAnticipos)
                listaDto.ForEach(x => x.ImporteTotal = x.ImporteTotal / 2);

            return listaDto;
        }

        #region Secuencias

        /// <summary>
        /// Returns a new sorted list and leaves the input list untouched. Company code is always
        /// the first key and is compared with CustomSort; the remaining keys depend on the chosen
        /// sequence.
        /// </summary>
        public List<TrabajadorListadoDto> OrderByTipoSecuencia(List<TrabajadorListadoDto> list, TipoSecuencia1Enum tipoSecuencia) {
            List<TrabajadorListadoDto> ListToPrint = new List<TrabajadorListadoDto>();

            if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NIF) {
                // In NIF order, rows within a company are sorted by NifCif with the default
                // comparer.
                ListToPrint = list.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.NifCif).ToList();
            } else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador) {
                // Worker code is compared with CustomSort, like the company code.
                ListToPrint = list.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoTrabajador, new CustomSort()).ToList();
            } else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador) {
                // NifCif only breaks ties between rows with the same company and worker code.
                ListToPrint = list.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoTrabajador, new CustomSort()).ThenBy(z => z.NifCif).ToList();
            } else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_Apellidos) {
                // In surname order, rows are sorted by first surname, then second surname, then
                // name.
                ListToPrint = list.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(a => a.Apellido).ThenBy(b => b.SegundoApellido).ThenBy(y => y.NombreTrabajador).ToList();
            } else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador) {
                // NombreTrabajador sorts by employee name after the company.
                ListToPrint = list.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.NombreTrabajador).ToList();
            } else {
                // Any other sequence value sorts by company code alone. Rows within a company keep
                // their input order, since OrderBy is stable.
                ListToPrint = list.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ToList();
            }
            return ListToPrint;
        }
        #endregion
    }
}
