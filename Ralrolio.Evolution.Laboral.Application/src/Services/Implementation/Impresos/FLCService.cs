/*
 * Builds and stores FLC settlements for companies with construction-foundation flags on their work
 * centres. GetEmpresas lists the candidate companies, and GetAllCCC turns a company's flagged
 * centres into one entry per non-empty contribution account code. CreateFLC walks the distinct
 * account codes and, for monthly-paying ones, each month of the period. For each account and
 * period it calls IncluirFLCCreado, which counts workers, sums contribution bases from payrolls,
 * arrears, bonuses and complementary settlements, computes fees and persists the result through
 * SaveFLCCreado. Every repository call goes through the injected RepositoryFactory, and entities
 * are projected to DTOs with TypeAdapter.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using AutoMapper;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Impresos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Impresos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using CotizacionRegimenGeneral = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.CotizacionRegimenGeneral;
using ProjectionsExtensionMethods = Ralrolio.Core.Application.Dto.ProjectionsExtensionMethods;
#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Impresos
{
    /// <summary>
    /// Servicio de aplicacion para la gestion de FLCs
    /// </summary>
    public class FLCService : IFLCService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Parameterless so the container can build the instance; RepositoryFactory and TypeAdapter
        /// are set afterwards by property injection, so neither is available inside this
        /// constructor.
        /// </summary>
        public FLCService()
        {
        }

        /// <summary>
        /// Repository Factory inyectado
        /// </summary>
        [Unity.Dependency]
        public IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>
        /// Type Adapter inyectado
        /// </summary>
        [Unity.Dependency]
        public ITypeAdapter TypeAdapter { get; set; }

        /// <summary>
        /// Returns one row per EmpresaLaboral that passes the filter, with a null formaPago meaning
        /// no payment-method restriction. Annual-only or Asturias-only centres match only when
        /// formaPago is null, because the narrowing clauses test just the monthly and semestral
        /// flags.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresas(FormaPagoFLCEnum? formaPago)
        {
            // Filled in memory after the query runs, so the row list keeps the order in which the
            // repository returned the companies.
            var query = new List<EmpresaLaboralListadoDto>();
            // Selects companies whose main centre or any other centre has an FLC flag set. The
            // optional payment method narrows the match to a centre whose own monthly or
            // semestral flag is set.
            var data = RepositoryFactory.GetAll<EmpresaLaboral>().Where(el => (el.MainCentro.FLCPagoMensual ||
                                                                              el.MainCentro.FLCPagoSemestral ||
                                                                              el.MainCentro.FLCPagoAnual ||
                                                                              el.MainCentro.FLC1FundacionLaboralConstruccionAsturias) &&
                                                                              (!formaPago.HasValue ||
                                                                               (formaPago.Value == FormaPagoFLCEnum.PagoFLCMensual && el.MainCentro.FLCPagoMensual) ||
                                                                               (formaPago.Value == FormaPagoFLCEnum.PagoFLCSemestral && el.MainCentro.FLCPagoSemestral)) ||
                                                                               el.Centros.Any(x => (x.FLCPagoMensual || x.FLCPagoSemestral || x.FLCPagoAnual ||
                                                                                  x.FLC1FundacionLaboralConstruccionAsturias) &&
                                                                                   (!formaPago.HasValue ||
                                                                                    (formaPago.Value == FormaPagoFLCEnum.PagoFLCMensual && x.FLCPagoMensual) ||
                                                                                    (formaPago.Value == FormaPagoFLCEnum.PagoFLCSemestral && x.FLCPagoSemestral))))
                .Select(el => new { empresa = el.Empresa, empresaLaboralId = el.Id }).ToList();

            // The query keeps only the company entity and the EmpresaLaboral Id.
            // GetRazonSocialPersonaJuridica is therefore called here on materialised objects
            // rather than inside the query.
            foreach (var x in data)
            {
                // Id is the EmpresaLaboral Id, while IdEmpresaOriginal is the underlying company
                // Id. CreateFLC needs both: one to look up account codes, the other to filter
                // workers.
                query.Add(new EmpresaLaboralListadoDto()
                {
                    Id = x.empresaLaboralId,
                    IdEmpresaOriginal = x.empresa.Id,
                    CodigoEmpresa = x.empresa.Codigo,
                    NombreEmpresa = x.empresa.GetRazonSocialPersonaJuridica(),
                    NifCif = x.empresa.NifCif
                });
            }
            // An empty list is returned when no company matches.
            return query;
        }

        /// <summary>
        /// A stored FLC belongs to an exercise when that year falls inside its settlement period.
        /// </summary>
        public IList<FLCCreadoDto> GetFLCCreadosOfEmpresa(int idEmpresa, int ejercicio)
        {
            // Overlap test by year only. For example, a settlement from November 2022 to April
            // 2023 is returned for both ejercicio 2022 and ejercicio 2023.
            var lst = RepositoryFactory.GetAll<FLCCreado>()
                .Where(f => f.IdEmpresa == idEmpresa &&
                             f.PeriodoLiquidacionDesde.Year <= ejercicio &&
                             f.PeriodoLiquidacionHasta.Year >= ejercicio).ToList();
            // Projection happens after ToList, so the mapping runs on loaded entities.
            var result = lst.ProjectedAsCollection<FLCCreado, FLCCreadoDto>(TypeAdapter);
            return result;
        }

        /// <summary>
        /// Builds an unsaved draft FLC as a default for a new record. Nothing is written to the
        /// repository here.
        /// </summary>
        public FLCCreadoDto CreateFLC(int idEmpresa)
        {
            // GetAllCCC puts the main centre's accounts first, so the draft gets the main centre's
            // general account whenever that account exists.
            var cccs = GetAllCCC(idEmpresa);
            // The draft defaults to monthly payment over the current calendar month. For example,
            // in February 2024 it runs from 1 February 00:00:00 to 29 February 23:59:59. CCC is an
            // empty string when the company has no flagged account.
            var result = new FLCCreadoDto
            {
                IdEmpresa = idEmpresa,
                CCC = cccs != null && cccs.Count != 0 ? cccs.FirstOrDefault().CCC : string.Empty,
                FormaPago = FormaPagoFLCEnum.PagoFLCMensual,
                PeriodoLiquidacionDesde = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                PeriodoLiquidacionHasta = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year,DateTime.Now.Month), 23, 59, 59)
            };

            return result;
        }

        /// <summary>
        /// Creates and saves the FLCs for one company over a period, returning every record saved.
        /// Monthly-paying accounts get one FLC per month, and any other account gets a single FLC
        /// spanning the whole period. IdEmpresaOriginal is used for the account lookup, and Id for
        /// the worker filters.
        /// </summary>
        public IList<FLCCreadoDto> CreateFLC(EmpresaLaboralListadoDto empresaLaboral, DateTime periodoLiquidacionDesde, DateTime periodoLiquidacionHasta, decimal tipoFueraDePlazo, bool incluirNominas,
            bool incluirAtrasos, bool incluirBonus, bool incluirComplementarias)
        {
            var flcCreados = new List<FLCCreadoDto>();
            // Widens the start to the first day of its month, so 15 January becomes 1 January
            // 00:00.
            var desde = new DateTime(periodoLiquidacionDesde.Year, periodoLiquidacionDesde.Month, 1);
            // Widens the end to the last second of its month, so 10 March becomes 31 March
            // 23:59:59. This matches the normalisation that SaveFLCCreado applies again on
            // storage.
            var hasta = new DateTime(periodoLiquidacionHasta.Year, periodoLiquidacionHasta.Month, DateTime.DaysInMonth(periodoLiquidacionHasta.Year, periodoLiquidacionHasta.Month), 23, 59, 59);
            // Holds one entry per centre and account type. The same account code can appear for
            // several centres, which is why the loop below takes distinct codes.
            var cccs = GetAllCCC(empresaLaboral.IdEmpresaOriginal);


            // The contribution rates are read once, for the month of the period start, and reused
            // for every account and every month generated.
            var basesRegimenGeneral =
                CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(RepositoryFactory, desde, "0111");

            //buscamos generar un fichero por cada ccc diferente
            foreach (var ccc in cccs.Select(c => c.CCC).Distinct())
            {
                // When several centres share an account code, the payment flags come from the
                // first matching entry in GetAllCCC's order (main centre first). A monthly flag on
                // a later centre with the same code is ignored.
                var centroFLCPagoMensual = cccs.Where(c => c.CCC == ccc).FirstOrDefault().FLCPagoMensual;
                var centroFLCPagoSemestral = cccs.Where(c => c.CCC == ccc).FirstOrDefault().FLCPagoSemestral;

                // A monthly flag wins even if the semestral flag is also set on the same entry.
                if (centroFLCPagoMensual)
                {
                    //si es de pago mensual, generar un FLC por cada mes de su pago
                    var currentDesde = desde;
                    var currentHasta = new DateTime(currentDesde.Year, currentDesde.Month, DateTime.DaysInMonth(currentDesde.Year, currentDesde.Month), 23, 59, 59);
                    // Generates every month before the month of hasta. The final month is handled
                    // after the loop, so when desde and hasta fall in the same month the loop body
                    // never runs. With January–March, the loop emits January and February, and
                    // March is emitted below.
                    while (currentDesde.Year != hasta.Year || currentDesde.Month != hasta.Month)
                    {
                        currentDesde = new DateTime(currentDesde.Year, currentDesde.Month, 1);
                        currentHasta = new DateTime(currentDesde.Year, currentDesde.Month, DateTime.DaysInMonth(currentDesde.Year, currentDesde.Month), 23, 59, 59);

                        IncluirFLCCreado(tipoFueraDePlazo, incluirNominas, incluirAtrasos, incluirBonus, incluirComplementarias, flcCreados, currentDesde, currentHasta, empresaLaboral.Id, centroFLCPagoMensual, centroFLCPagoSemestral, empresaLaboral.IdEmpresaOriginal, cccs, basesRegimenGeneral, ccc, empresaLaboral.NombreEmpresa);

                        // AddMonths keeps the first day because currentDesde was reset to day 1
                        // above, so the month-and-year comparison advances one month per pass.
                        currentDesde = currentDesde.AddMonths(1);
                    }
                    // At this point currentDesde sits in hasta's month. Its bounds are rebuilt to
                    // cover that whole month.
                    currentDesde = new DateTime(currentDesde.Year, currentDesde.Month, 1);
                    currentHasta = new DateTime(currentDesde.Year, currentDesde.Month, DateTime.DaysInMonth(currentDesde.Year, currentDesde.Month), 23, 59, 59);

                    // Emits the last month. IncluirFLCCreado may add nothing, for example when
                    // that month has no workers.
                    IncluirFLCCreado(tipoFueraDePlazo, incluirNominas, incluirAtrasos, incluirBonus, incluirComplementarias, flcCreados, currentDesde, currentHasta, empresaLaboral.Id, centroFLCPagoMensual, centroFLCPagoSemestral, empresaLaboral.IdEmpresaOriginal, cccs, basesRegimenGeneral, ccc, empresaLaboral.NombreEmpresa);
                }
                else
                {
                    //se genera directamente la informacion del FLC
                    IncluirFLCCreado(tipoFueraDePlazo, incluirNominas, incluirAtrasos, incluirBonus, incluirComplementarias, flcCreados, desde, hasta, empresaLaboral.Id, centroFLCPagoMensual, centroFLCPagoSemestral, empresaLaboral.IdEmpresaOriginal, cccs, basesRegimenGeneral, ccc, empresaLaboral.NombreEmpresa);
                }
            }
            return flcCreados;
        }

        /// <summary>
        /// Computes and saves at most one FLC for an account and period, appending it to
        /// flcCreados. Nothing is added when all four include flags are false or when no worker of
        /// the account is found. empresaLaboralId filters workers, and empresaId is the company Id
        /// stored on the FLC.
        /// </summary>
        private void IncluirFLCCreado(decimal tipoFueraDePlazo, bool incluirNominas, bool incluirAtrasos, bool incluirBonus, bool incluirComplementarias, List<FLCCreadoDto> flcCreados, DateTime desde, DateTime hasta, int empresaLaboralId, bool centroFLCPagoMensual,
            bool centroFLCPagoSemestral, int empresaId, IList<InfoCCCDeCentrosDto> cccs, CotizacionRegimenGeneral basesRegimenGeneral, string ccc, string nombreEmpresa)
        {
            // Assigned only inside the branch below, which is the only path that uses it.
            int numeroTrabajadores;
            //necesitamos los datos de las tablas de nominas, atrasos, complementarias, para poder montar los listados de cada lin ea, en caso de no poder se 
            //saltaría a la siguiente iteracion del bucle

            if (incluirNominas || incluirAtrasos || incluirBonus || incluirComplementarias)
            {
                // Restricts the search to centres that carry this account code and have at least
                // one FLC flag.
                var idsCentros = cccs.Where(c => c.CCC.Equals(ccc) && (c.FLCPagoAnual || c.FLCPagoMensual || c.FLCPagoSemestral || c.FLC1FundacionLaboralConstruccionAsturias)).Select(c => c.IdCentro).ToList();

                // A section counts if it overlaps the period at all. A section from 20 January to
                // 5 February matches both the January and the February runs.
                var tramos = RepositoryFactory.GetAll<Tramo>()
                    .Where(n => n.Trabajador.Empresa.Id == empresaLaboralId &&
                                n.FechaInicio <= hasta && n.FechaFin >= desde && //nos interesan los tramos que estan entre el periodo de cotizacion
                                idsCentros.Contains(n.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Id)).ToList(); //el id del centro de trabajo

                // A worker is counted once even with several sections, and only when the section's
                // salary reports this account code. Centre membership alone is not enough, because
                // a centre can hold more than one account.
                numeroTrabajadores = tramos.Where(x=>x.Sueldo.CccFicheroBases()==ccc).Select(n => n.Trabajador.Id).Distinct().Count();
                // No FLC is created or saved for an account with no workers in the period, even if
                // bases would have been found.
                if (numeroTrabajadores == 0)
                    return;

                // Accumulates all bases for the account. It stays zero for every source that is
                // not included.
                var basesInicial = 0m;
                //base de nominas
                if (incluirNominas)
                {
                    // Payrolls overlapping the period are loaded first, and the account filter is
                    // applied in memory on the next line.
                    var nominas = RepositoryFactory.GetAll<Nomina>().Where(n => n.Trabajador.Empresa.Id == empresaLaboralId &&
                                    n.FechaInicio <= hasta && n.FechaFin >= desde &&
                                    idsCentros.Contains(n.Ficha.DatosIdentificacion.CentroTrabajo.Id)).ToList();
                    var nominasFiltradas = nominas.Where(x=>x.CccFicheroBases()==ccc).ToList();
                    // The payroll base is each payroll's minimum-base amount plus the BCP of all
                    // its sections. Safe applies to the section sum only. For example, two
                    // payrolls with 1000 and 1200 plus section BCPs totalling 300 give 2500.
                    basesInicial = nominasFiltradas.Sum(x => x.ImporteCotizadoBaseMinimaCP) + nominasFiltradas.SelectMany(x => x.Tramos).Sum(x => x.BCP).Safe();
                }
                if (incluirAtrasos)
                {
                    // Arrears are selected by accrual date inside the period, not by overlap, and
                    // then flattened into their individual arrear lines.
                    var atrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(n => n.Trabajador.Empresa.Id == empresaLaboralId &&
                                   n.PeriodoDevengo <= hasta && n.PeriodoDevengo >= desde &&
                                   idsCentros.Contains(n.Ficha.DatosIdentificacion.CentroTrabajo.Id)).SelectMany(n => n.Atrasos).ToList(); //el id del centro de trabajo
                    var atrasosFiltrados = atrasos.Where(x=>x.CccFicheroBases()==ccc).ToList();
                    foreach (var x in atrasosFiltrados)
                    {
                        // Each line adds its base while employed, through Safe, plus its
                        // temporary-incapacity base.
                        basesInicial += x.BCPEnAlta.Safe() + x.DatosCalculoNomina.BCPIncapacidadTemporal;
                    }
                }
                if (incluirBonus)
                {
                    // Bonuses use the same accrual-date rule, and their arrear lines are summed
                    // exactly like the arrears above.
                    var atrasos = RepositoryFactory.GetAll<Bonus>().Where(n => n.Trabajador.Empresa.Id == empresaLaboralId &&
                                       n.PeriodoDevengo <= hasta && n.PeriodoDevengo >= desde && //Busca que cumpla la condicion del periodo
                                       idsCentros.Contains(n.Ficha.DatosIdentificacion.CentroTrabajo.Id)).SelectMany(n => n.Atrasos).ToList(); //el id del centro de trabajo
                    var atrasosFiltrados = atrasos.Where(x => x.CccFicheroBases() == ccc).ToList();
                    foreach (var x in atrasosFiltrados)
                    {
                        // Each bonus line adds its employed base plus its temporary-incapacity
                        // base to the running total.
                        basesInicial += x.BCPEnAlta.Safe() + x.DatosCalculoNomina.BCPIncapacidadTemporal;
                    }
                }
                if (incluirComplementarias)
                {
                    // Complementary settlements use the same accrual-date and centre rules, and
                    // are flattened into their settlement lines.
                    var complementarias = RepositoryFactory.GetAll<DatosLiquidacion>().Where(n => n.Trabajador.Empresa.Id == empresaLaboralId &&
                                                                   n.PeriodoDevengo <= hasta && n.PeriodoDevengo >= desde &&
                                                                   idsCentros.Contains(n.Ficha.DatosIdentificacion.CentroTrabajo.Id)).SelectMany(n => n.Liquidaciones).ToList();//el id del centro de trabajo
                    var complementariasFiltradas = complementarias.Where(x => x.CccFicheroBases() == ccc).ToList();
                    foreach (var x in complementariasFiltradas)
                    {
                        // Each settlement line contributes in the same way as an arrear line.
                        basesInicial += x.BCPEnAlta.Safe() + x.DatosCalculoNomina.BCPIncapacidadTemporal;
                    }
                }
                // A monthly flag gives monthly payment. Every other combination, including
                // annual-only or Asturias-only accounts, is recorded as semestral.
                FormaPagoFLCEnum formaPago;
                if (centroFLCPagoMensual)
                    formaPago = FormaPagoFLCEnum.PagoFLCMensual;
                else if (centroFLCPagoSemestral)
                    formaPago = FormaPagoFLCEnum.PagoFLCSemestral;
                else
                    formaPago = FormaPagoFLCEnum.PagoFLCSemestral;

                // The FLC rate comes from the rates loaded once for the period start month in
                // CreateFLC.
                var porcentaje = basesRegimenGeneral.PorcentajeCotizacionEmpresaModeloFLC;

                var flcCreado = new FLCCreadoDto
                {
                    IdEmpresa = empresaId,
                    EmpresaNombre = nombreEmpresa,
                    CCC = ccc,
                    FormaPago = formaPago,
                    PeriodoLiquidacionDesde = desde,
                    PeriodoLiquidacionHasta = hasta,
                    NumeroTrabajadores = numeroTrabajadores,
                    BaseATyEP = basesInicial,
                    TipoATyEP = porcentaje,
                    TipoFueraDePlazo = tipoFueraDePlazo
                };
                // Fees are computed on the DTO from the base, the rate and the late-payment rate
                // before saving.
                flcCreado.CalculaCuotas();
                // The saved and reloaded DTO replaces the local one, so the caller receives the
                // stored Id and company data.
                flcCreado = SaveFLCCreado(flcCreado);
                flcCreados.Add(flcCreado);
            }
        }

        /// <summary>
        /// Lists the contribution account codes of the first EmpresaLaboral found for the company.
        /// The main centre's entries come first, then each other centre's. A centre contributes
        /// only if it has social security configuration and at least one FLC flag. It then adds up
        /// to four entries, one per account type with a non-empty code.
        /// </summary>
        public IList<InfoCCCDeCentrosDto> GetAllCCC(int idEmpresa)
        {
            #region principalCenter
            // Projects just the fields needed for the main centre and its centres into one query
            // result.
            var main = RepositoryFactory.GetAll<EmpresaLaboral>().Where(el => el.Empresa.Id == idEmpresa)
                .Select(el => new
                {
                    MainCentroId = el.MainCentro.Id,
                    Codigo = el.MainCentro.Codigo,
                    Nombre = el.MainCentro.Nombre,
                    ConfiguracionSeguridadSocial = el.MainCentro.ConfiguracionSeguridadSocial,
                    FLCPagoMensual = el.MainCentro.FLCPagoMensual,
                    FLCPagoSemestral = el.MainCentro.FLCPagoSemestral,
                    FLCPagoAnual = el.MainCentro.FLCPagoAnual,
                    FLC1FundacionLaboralConstruccionAsturias = el.MainCentro.FLC1FundacionLaboralConstruccionAsturias,
                    Centros = el.Centros.Select(ce => new
                    {
                        Id = ce.Id,
                        Codigo = ce.Codigo,
                        Nombre = ce.Nombre,
                        ConfiguracionSeguridadSocial = ce.ConfiguracionSeguridadSocial,
                        FLCPagoMensual = ce.FLCPagoMensual,
                        FLCPagoSemestral = ce.FLCPagoSemestral,
                        FLCPagoAnual = ce.FLCPagoAnual,
                        FLC1FundacionLaboralConstruccionAsturias = ce.FLC1FundacionLaboralConstruccionAsturias
                    })
                }).FirstOrDefault();

            // The result may be empty when no centre qualifies. Callers rely on the
            // main-centre-first order for first-entry lookups.
            var flcs = new List<InfoCCCDeCentrosDto>();
            // The main centre is skipped entirely when it has no configuration or no FLC flag, but
            // the secondary centres are still examined.
            if (main.ConfiguracionSeguridadSocial != null && (main.FLCPagoAnual || main.FLCPagoMensual || main.FLCPagoSemestral || main.FLC1FundacionLaboralConstruccionAsturias))
            {
                // The general account is requested with different arguments from the other three
                // types. Each entry copies the centre's four flags so that CreateFLC can read them
                // per account.
                if (!(string.IsNullOrEmpty(main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false))))
                {
                    flcs.Add(new InfoCCCDeCentrosDto
                    {
                        CCC = main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false),
                        Centro = main.Codigo + " " + main.Nombre,
                        IdCentro = main.MainCentroId,
                        Tipo = "CCC Principal",
                        FLCPagoMensual = main.FLCPagoMensual,
                        FLCPagoSemestral = main.FLCPagoSemestral,
                        FLCPagoAnual = main.FLCPagoAnual,
                        FLC1FundacionLaboralConstruccionAsturias = main.FLC1FundacionLaboralConstruccionAsturias
                    });
                }
                // Directive, training and subsidised-school accounts are added only when their
                // code is non-empty. These entries share the centre's Id and flags.
                if (!(string.IsNullOrEmpty(main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Directivos, true, false))))
                {
                    flcs.Add(new InfoCCCDeCentrosDto
                    {
                        CCC = main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Directivos, true, false),
                        Centro = main.Codigo + " " + main.Nombre,
                        IdCentro = main.MainCentroId,
                        Tipo = "CCC Directivos",
                        FLCPagoMensual = main.FLCPagoMensual,
                        FLCPagoSemestral = main.FLCPagoSemestral,
                        FLCPagoAnual = main.FLCPagoAnual,
                        FLC1FundacionLaboralConstruccionAsturias = main.FLC1FundacionLaboralConstruccionAsturias
                    });
                }
                if (!(string.IsNullOrEmpty(main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion, true, false))))
                {
                    flcs.Add(new InfoCCCDeCentrosDto
                    {
                        CCC = main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion, true, false),
                        Centro = main.Codigo + " " + main.Nombre,
                        IdCentro = main.MainCentroId,
                        Tipo = "CCC Formación",
                        FLCPagoMensual = main.FLCPagoMensual,
                        FLCPagoSemestral = main.FLCPagoSemestral,
                        FLCPagoAnual = main.FLCPagoAnual,
                        FLC1FundacionLaboralConstruccionAsturias = main.FLC1FundacionLaboralConstruccionAsturias
                    });
                }
                if (!(string.IsNullOrEmpty(main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.ColegiosConcertados, true, false))))
                {
                    flcs.Add(new InfoCCCDeCentrosDto
                    {
                        CCC = main.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.ColegiosConcertados, true, false),
                        Centro = main.Codigo + " " + main.Nombre,
                        IdCentro = main.MainCentroId,
                        Tipo = "CCC Colegios Concertados",
                        FLCPagoMensual = main.FLCPagoMensual,
                        FLCPagoSemestral = main.FLCPagoSemestral,
                        FLCPagoAnual = main.FLCPagoAnual,
                        FLC1FundacionLaboralConstruccionAsturias = main.FLC1FundacionLaboralConstruccionAsturias
                    });
                }
            }
            #endregion

            #region Centros

            // The same rules apply to each secondary centre. Its general account is also labelled
            // "CCC Principal".
            foreach (var centro in main.Centros)
            {
                // Centres without configuration or without any FLC flag add no entry.
                if (centro.ConfiguracionSeguridadSocial != null && (centro.FLCPagoAnual || centro.FLCPagoMensual || centro.FLCPagoSemestral || centro.FLC1FundacionLaboralConstruccionAsturias))
                {
                    if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false)))
                    {
                        flcs.Add(new InfoCCCDeCentrosDto
                        {
                            CCC = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false),
                            Centro = centro.Codigo + " " + centro.Nombre,
                            IdCentro = centro.Id,
                            Tipo = "CCC Principal",
                            FLCPagoMensual = centro.FLCPagoMensual,
                            FLCPagoSemestral = centro.FLCPagoSemestral,
                            FLCPagoAnual = centro.FLCPagoAnual,
                            FLC1FundacionLaboralConstruccionAsturias = centro.FLC1FundacionLaboralConstruccionAsturias
                        });
                    }
                    if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Directivos, true, false)))
                    {
                        flcs.Add(new InfoCCCDeCentrosDto
                        {
                            CCC = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Directivos, true, false),
                            Centro = centro.Codigo + " " + centro.Nombre,
                            IdCentro = centro.Id,
                            Tipo = "CCC Directivos",
                            FLCPagoMensual = centro.FLCPagoMensual,
                            FLCPagoSemestral = centro.FLCPagoSemestral,
                            FLCPagoAnual = centro.FLCPagoAnual,
                            FLC1FundacionLaboralConstruccionAsturias = centro.FLC1FundacionLaboralConstruccionAsturias
                        });
                    }
                    if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion, true, false)))
                    {
                        flcs.Add(new InfoCCCDeCentrosDto
                        {
                            CCC = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion, true, false),
                            Centro = centro.Codigo + " " + centro.Nombre,
                            IdCentro = centro.Id,
                            Tipo = "CCC Formación",
                            FLCPagoMensual = centro.FLCPagoMensual,
                            FLCPagoSemestral = centro.FLCPagoSemestral,
                            FLCPagoAnual = centro.FLCPagoAnual,
                            FLC1FundacionLaboralConstruccionAsturias = centro.FLC1FundacionLaboralConstruccionAsturias
                        });
                    }
                    if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.ColegiosConcertados, true, false)))
                    {
                        flcs.Add(new InfoCCCDeCentrosDto
                        {
                            CCC = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.ColegiosConcertados, true, false),
                            Centro = centro.Codigo + " " + centro.Nombre,
                            IdCentro = centro.Id,
                            Tipo = "CCC Colegios Concertados",
                            FLCPagoMensual = centro.FLCPagoMensual,
                            FLCPagoSemestral = centro.FLCPagoSemestral,
                            FLCPagoAnual = centro.FLCPagoAnual,
                            FLC1FundacionLaboralConstruccionAsturias = centro.FLC1FundacionLaboralConstruccionAsturias
                        });
                    }
                }
            }
            #endregion

            // Duplicate account codes across centres are kept here; CreateFLC removes them with
            // Distinct.
            return flcs;
        }

        /// <summary>
        /// Inserts or updates an FLC and returns the stored record as a DTO. Telefono and Email are
        /// set only on the returned DTO, not on the entity. They stay empty whenever the stored
        /// CNAE code was already filled.
        /// </summary>
        public FLCCreadoDto SaveFLCCreado(FLCCreadoDto dto)
        {
            // IsNew chooses between a fresh entity and the stored one with the same Id.
            var flcCreado = dto.IsNew
                ? new FLCCreado()
                : this.RepositoryFactory.GetById<FLCCreado>(dto.Id);

            // Copies the DTO values first, so the adjustments below override whatever the DTO
            // carried.
            flcCreado = flcCreado.CopyPropertyValuesFromDto(dto);

            // The stored period always covers whole months. A DTO with 12 March to 3 May is saved
            // as 1 March 00:00 to 31 May 23:59:59.
            flcCreado.PeriodoLiquidacionDesde = new DateTime(dto.PeriodoLiquidacionDesde.Year, dto.PeriodoLiquidacionDesde.Month, 1);
            flcCreado.PeriodoLiquidacionHasta = new DateTime(dto.PeriodoLiquidacionHasta.Year, dto.PeriodoLiquidacionHasta.Month, DateTime.DaysInMonth(dto.PeriodoLiquidacionHasta.Year, dto.PeriodoLiquidacionHasta.Month), 23, 59, 59);

            var telefono = string.Empty;
            var email = string.Empty;
            // An empty CNAE code is taken as the sign that company data has not been filled yet.
            // It triggers loading of the tax identifier, name, address, main centre and contact
            // data.
            if (string.IsNullOrEmpty(flcCreado.CodigoCNAE))
            {
                var emprLab = RepositoryFactory.GetAll<EmpresaLaboral>().Where(el => el.Empresa.Id == dto.IdEmpresa)
                    .FirstOrDefault();
                if (emprLab != null)
                {
                    flcCreado.EmpresaNif = emprLab.Empresa.NifCif;
                    flcCreado.EmpresaNombre = emprLab.Empresa.GetRazonSocialPersonaJuridica();
                    flcCreado.CodigoPostal = emprLab.Empresa.DomicilioFiscal.CodigoPostal;
                    flcCreado.Domicilio = emprLab.Empresa.DomicilioFiscal.ToString();
                    flcCreado.IdEmpresaLaboral = emprLab.Id;
                    flcCreado.IdCentro = emprLab.MainCentro.Id;
                    flcCreado.Localidad = emprLab.Empresa.DomicilioFiscal.Poblacion == null
                        ? string.Empty
                        : emprLab.Empresa.DomicilioFiscal.Poblacion.Nombre;
                    // The CNAE code is taken from the main centre's first CNAE entry and stays
                    // empty when that centre has none.
                    if (emprLab.MainCentro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault() != null)
                        flcCreado.CodigoCNAE = emprLab.MainCentro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault().Codigo;
                    // The mobile number is the fallback when the fiscal address has no landline.
                    telefono = !string.IsNullOrEmpty(emprLab.Empresa.DomicilioFiscal.Telefono)
                        ? emprLab.Empresa.DomicilioFiscal.Telefono
                        : emprLab.Empresa.DomicilioFiscal.Movil;
                    email = emprLab.Empresa.DomicilioFiscal.Email;
                }
            }
            // Persisting comes before the Id lookup below, which reads the stored rows.
            this.RepositoryFactory.SaveOrUpdate<FLCCreado>(flcCreado);
            // A new record's Id is taken as the highest FLC Id stored for the same company.
            var flcId = dto.IsNew ? this.RepositoryFactory.GetAll<FLCCreado>().Where(f=>f.IdEmpresa==dto.IdEmpresa).Max(f => f.Id) : dto.Id;
            // Reloads the entity so the returned DTO reflects what was stored.
            flcCreado = this.RepositoryFactory.GetById<FLCCreado>(flcId);
            var result = flcCreado.ProjectedAs<FLCCreadoDto>(TypeAdapter);
            // Contact data found in the lookup above is added to the projection.
            result.Telefono = telefono;
            result.Email = email;
            return result;
        }
    }
}
