/*
 * Builds payroll listings: a DevExpress report of salary concepts with an organisation subreport,
 * social-security and worker document lists cast from repository results, and several
 * salary-concept tables assembled from liquidations or arrears. The table builders share one
 * pattern: load the records for the given ids, keep concepts with a positive amount that are not
 * pending and whose code is outside a fixed set, group them by concept name and sum, then fold
 * arrear deductions in under the same names. Some tables merge rows by company and worker, sort by
 * company and worker code, split the sorted rows into runs of equal company code and pass each run
 * to ImprimirSolicitudRespuesta. Other tables keep one row per concept name, and two of them strip
 * a fixed list of names at the end. All working state is local to each method; the injected
 * repositories are the only fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using DevExpress.XtraReports.UI;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Repositories handed in through the constructor and read by the listing methods below;
        /// being readonly, they keep the same instances for the lifetime of the service.
        /// </summary>
        private readonly IMaestroTablaRepository _maestroTablaRepository;
        private readonly IOrganigramaRepository _organigramaRepository;
        private readonly ILiquidacionRepository _liquidacionRepository;
        private readonly ISueldoRepository _sueldoRepository;
        private readonly ITrabajadorRepository _trabajadorRepository;
        private readonly IAtrasoRepository _atrasoRepository;
        private readonly IConceptoSalarialRepository _conceptoRepository;


        /// <summary>
        /// Does no work beyond storing each injected repository as it is given.
        /// </summary>
        public ListadoService(IMaestroTablaRepository maestroTablaRepository, IOrganigramaRepository organigramaRepository,
            ISueldoRepository sueldoRepository, ITrabajadorRepository trabajadorRepository, ILiquidacionRepository liquidacionRepository, IAtrasoRepository atrasoRepository, IConceptoSalarialRepository conceptoRepository)
        {
            _maestroTablaRepository = maestroTablaRepository;
            _organigramaRepository = organigramaRepository;
            _liquidacionRepository = liquidacionRepository;
            _sueldoRepository = sueldoRepository;
            _trabajadorRepository = trabajadorRepository;
            _atrasoRepository = atrasoRepository;
            _conceptoRepository = conceptoRepository;
        }

        /// <summary>
        /// Both loads finish before any report object is built. The concept rows from the master
        /// tables become the main report's data, and the full organisation chart feeds the
        /// subreport.
        /// </summary>
        public async Task<XtraReport> ConceptosReportAsync()
        {
            var maestrotablaValoresAll = new MaestroTablaDto();
            maestrotablaValoresAll = await _maestroTablaRepository.FindAllAsync();

            var organigramaValoresAll = new OrganizacionFullDto();
            organigramaValoresAll = await _organigramaRepository.FindAllDataAsync();

            var report = new ConceptoDataReport();
            // The List constructor copies the concept rows, so the report binds to its own list
            // and not to the collection held by the master-table result.
            report.DataSource = new List<ConceptoDataDto>(maestrotablaValoresAll.ConceptoRetribuciones);

            var subReport = new OrganizacionDataReport();

            // The subreport is attached and filled before CreateDocument, because the pages,
            // subreport rows included, are generated by that call.
            report.orgSubReport.ReportSource = subReport;
            subReport.InicializarOrganizaciones(organigramaValoresAll);
            

            // From here on the returned report carries rendered pages, so callers can show or
            // export it without generating it again.
            report.CreateDocument();
            // AutoFitToPagesWidth = 1 scales the generated document so its widest content fits one
            // page across. It acts on the document CreateDocument has just produced, so it must
            // come after that call.
            report.PrintingSystem.Document.AutoFitToPagesWidth = 1;
            return report;
        }

        /// <summary>
        /// Returns the repository's DSS02 rows for the organisation. The cast requires the runtime
        /// result to be exactly this List type; any other IList implementation throws
        /// InvalidCastException.
        /// </summary>
        public async Task<IList<DocumentoSeguroSocialDerechoDto>> ListadoDSSDerechoAsync(DateTime fechaEjecucion,
            long codigoOrganizacion)
        {
            var documento =
                (List<DocumentoSeguroSocialDerechoDto>)await _sueldoRepository.FindDSS02Async(codigoOrganizacion);
            return documento;
        }

        /// <summary>
        /// Same shape as the DSS02 listing, reading the DSS01 rows for the organisation and casting
        /// them to a List in the same way.
        /// </summary>
        public async Task<IList<DocumentoSeguroSocialDto>> ListadoDSSobligaAsync(DateTime fechaEjecucion,
            long codigoOrganizacion)
        {
            var documento = (List<DocumentoSeguroSocialDto>)await _sueldoRepository.FindDSS01Async(codigoOrganizacion);

            return documento;
        }

        /// <summary>
        /// As with the other DSS listings, any exception from the repository or the cast is passed
        /// on to the caller, so a failure is never returned as an empty list.
        /// </summary>
        public async Task<IList<DocumentoSeguroSocialDerechoDto>> ListadoDSSListaNinosAsync(DateTime fechaEjecucion,
            long codigoOrganizacion)
        {
            
            // The try only wraps the repository call and the cast to the DSS03 row list.
            try
            {
            var documento = (List<DocumentoSeguroSocialDerechoDto>)await _sueldoRepository.FindDSS03Async(codigoOrganizacion);
            return documento;

            }
            catch(Exception)
            {
                // A throw with no operand rethrows the same exception object with its original
                // stack trace.
                throw;
            }
        }

        /// <summary>
        /// Builds one row per company and worker NIF, in which positive salary concepts and arrear
        /// deductions are summed together by concept name. The rows are then ordered by company and
        /// worker and numbered within each company. Each value in lista is passed to the
        /// liquidation lookup as it is.
        /// </summary>
        public async Task<IList<ListadoLiquidacionCuadroConceptosSalarialesDto>> ListadoCuadroConceptosSalarialesNominaAsync(List<int> lista)
        {
            // This call is not awaited; its result is used directly as an enumerable of
            // liquidations.
            var liquidacion = _liquidacionRepository.FindByIdList(lista);
            // The grouping key is Nomina.Id, so each dictionary entry holds every liquidation of
            // one payroll, whatever the comment below calls it.
            var grupo = liquidacion.GroupBy(x => x.Nomina.Id);
            //Creamos una lista para cada trabajador.
            var listaLiquidacionPorTrabajador = grupo.ToDictionary(x => x.Key, x => x.ToList());

            //Creamos una lista de los listados que contendrá la agrupacion por trabajador
            var listadoCuadroConceptosSalariales = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();

            //Recorremos la lista de los trabajadores agrupados para concatenar el listado.
            foreach (var item in listaLiquidacionPorTrabajador)
            {

                // Company code and NIF come from the contract organisation of the first
                // liquidation in the payroll. A group is never empty, so FirstOrDefault always has
                // an element to read.
                var codigoEmpresa = listaLiquidacionPorTrabajador[item.Key].Select(x => x.Nomina.Contrato.Organizacion).Select( o => o.Codigo).FirstOrDefault();
                // This reads Organizacion.Nif straight from the navigation chain, so a liquidation
                // whose contract or organisation is null throws NullReferenceException here.
                var nifEmpresa = listaLiquidacionPorTrabajador[item.Key].Select(x => x.Nomina.Contrato.Organizacion.Nif).FirstOrDefault();

                // All liquidations in this entry share Nomina.Id, so this GroupBy yields exactly
                // one group and the inner loop runs once per payroll. Worker fields come from the
                // first liquidation. ConceptosSalariales keeps concepts with Importe above zero,
                // not pending and a code other than the strings "420" to "429", then groups them
                // by Nombre and sums Importe. For example, lines of 600 and 400 under "Salario
                // Base" become one entry of 1000. A payroll with no qualifying concept gets an
                // empty dictionary, not null.
                var liquidacionDto = listaLiquidacionPorTrabajador[item.Key].GroupBy(x => x.Nomina.Id)
                    .Select(g => new
                    {
                        Trabajador = g.Select(x => x.Nomina.Trabajador.Codigo).FirstOrDefault(),
                        TrabajadorNombre = g.Select(x => x.Nomina.Trabajador.Nombre).FirstOrDefault(),
                        TrabajadorNif = g.Select(x => x.Nomina.Trabajador.Nif).FirstOrDefault(),
                        Apellido1 = g.Select(x => x.Nomina.Trabajador.Apellido1).FirstOrDefault(),
                        Apellido2 = g.Select(x => x.Nomina.Trabajador.Apellido2).FirstOrDefault(),
                        CodigoEmpresa = g.Select(x => x.Nomina.Trabajador.Organizacion.Codigo).FirstOrDefault(),

                        ConceptosSalariales = g.SelectMany(x => x.ConceptosSalariales).Where(a => a.Importe > 0 && a.ImportePendiente == false &&

                                                                                                a.Concepto.Codigo != 420.ToString() && a.Concepto.Codigo != 428.ToString() &&
                                                                                                a.Concepto.Codigo != 421.ToString()
                                                                                                && a.Concepto.Codigo != 422.ToString() && a.Concepto.Codigo != 423.ToString() &&
                                                                                                a.Concepto.Codigo != 424.ToString()
                                                                                                && a.Concepto.Codigo != 425.ToString() && a.Concepto.Codigo != 426.ToString() &&
                                                                                                a.Concepto.Codigo != 427.ToString()
                                                                                                && a.Concepto.Codigo != 429.ToString()).GroupBy(x => new
                        {
                            Nombre = x.Nombre
                        }).ToDictionary(g1 => new { g1.Key.Nombre }, g1 => g1.Sum(x => x.Importe)),
                        Atrasos = g.Take(1).SelectMany(x => x.Nomina.Atrasos.Where(z => z.ConceptosSalariales.Any(
                                        a => a.Deduccion > 0 && a.ImportePendiente == false &&
                                    a.Concepto.Codigo != 420.ToString() && a.Concepto.Codigo != 428.ToString() &&
                                    a.Concepto.Codigo != 421.ToString()
                                    && a.Concepto.Codigo != 422.ToString() && a.Concepto.Codigo != 423.ToString() &&
                                    a.Concepto.Codigo != 424.ToString()
                                    && a.Concepto.Codigo != 425.ToString() && a.Concepto.Codigo != 426.ToString() &&
                                    a.Concepto.Codigo != 427.ToString()
                                    && a.Concepto.Codigo != 429.ToString()))).SelectMany(a => a.ConceptosSalariales).GroupBy(x => new
                                    {
                                        Nombre = x.Nombre
                                    }).ToDictionary(g1 => new { g1.Key.Nombre }, g1 => g1.Sum(x => x.Deduccion))
                    });
                //Recorremos las liquidaciones por Trabajador.
                foreach (var item2 in liquidacionDto)
                {

                    // The quotation group is the first GrupoCotizacion name found across the
                    // payroll's liquidations, or an empty string when none of them has a group. If
                    // that first group's Nombre is itself null, the result is still null.
                    var centrosFormacion = listaLiquidacionPorTrabajador[item.Key].SelectMany(c => c.Nomina.GruposCotizacion)
                        .Select(x => x.GrupoCotizacion.Nombre).Count() > 0 ? listaLiquidacionPorTrabajador[item.Key].SelectMany(c => c.Nomina.GruposCotizacion).Select(x => x.GrupoCotizacion.Nombre).FirstOrDefault() : "";

                    // Atrasos reads only the first liquidation's payroll through Take(1). Every
                    // liquidation in the group has the same Nomina.Id, so reading each would add
                    // that payroll's arrears once per liquidation. An arrear counts when any of
                    // its concepts passes the deduction filter; all of its concepts are then
                    // summed by Nombre on Deduccion. Concat joins both dictionaries and sums per
                    // name: {Salario Base: 50} with {Salario Base: 1000, Plus: 80} gives {Salario
                    // Base: 1050, Plus: 80}.
                    var liquidacionCuadroItemDto = new ListadoLiquidacionCuadroConceptosSalarialesDto
                    {
                        CodigoEmpresa = codigoEmpresa,
                        NifEmpresa = nifEmpresa,
                        CodigoTrabajador = item2.Trabajador,
                        NombreTrabajador = item2.TrabajadorNombre,
                        NifTrabajador = item2.TrabajadorNif,
                        CodigoGrupoCotizacion = centrosFormacion,
                        Apellido = item2.Apellido1,
                        SegundoApellido = item2.Apellido2,
                        ConceptosAtrasos = item2.Atrasos.Concat(item2.ConceptosSalariales).GroupBy(g => g.Key.Nombre).Select(g => new
                        {
                            g.Key,
                            ImporteTotal = g.Sum(x => x.Value)
                        }).ToDictionary(x => x.Key, x => x.ImporteTotal)

                    };
                    //Lo añadimos a la lista;
                    bool existe = false;
                    // Existing rows are searched linearly for the same company code and worker
                    // NIF. This folds a worker's second payroll in the same company into the row
                    // built for the first.
                    foreach (var x in listadoCuadroConceptosSalariales)
                    {
                        // On a match, only ConceptosAtrasos is merged. Name, surnames, NIF and
                        // quotation group stay as set by the first payroll seen for that company
                        // and NIF.
                        if (x.CodigoEmpresa == liquidacionCuadroItemDto.CodigoEmpresa && x.NifTrabajador == liquidacionCuadroItemDto.NifTrabajador)
                        {
                            foreach (var y in liquidacionCuadroItemDto.ConceptosAtrasos)
                            {
                                if (x.ConceptosAtrasos.ContainsKey(y.Key))
                                {
                                    // The same concept name adds up across payrolls: 1050 already
                                    // stored plus 200 from this payroll gives 1250.
                                    x.ConceptosAtrasos[y.Key] = x.ConceptosAtrasos[y.Key] + y.Value;
                                }
                                else
                                {
                                    // Names present only in the new payroll are inserted with
                                    // their own total.
                                    x.ConceptosAtrasos.Add(y.Key, y.Value);
                                }
                            }
                            // A row is added only when no match exists, so the list never holds
                            // two rows with the same company code and NIF, and the break after the
                            // first match loses nothing.
                            existe = true;
                            break;
                        }
                    }

                    // No row for this company and NIF existed yet, so the new row is appended with
                    // its merged dictionary as it is.
                    if (!existe)
                    {
                        listadoCuadroConceptosSalariales.Add(liquidacionCuadroItemDto);
                    }


                }

            

            }
            // Starts empty, so an input that produces no rows returns an empty list rather than
            // null.
            List<ListadoLiquidacionCuadroConceptosSalarialesDto> resultados = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
            // Only non-null rows are ever added, so this test is true exactly when at least one
            // row was built.
            if (listadoCuadroConceptosSalariales.FirstOrDefault() != null)
            {
                // Sorting by company code and then worker code puts each company's rows next to
                // each other. The run split below depends on that, because a new run starts only
                // when the company code differs from the previous row's.
                var ordenAux = listadoCuadroConceptosSalariales.OrderBy(x => x.CodigoEmpresa).ThenBy(z => z.CodigoTrabajador).ToList();
                List<ListadoLiquidacionCuadroConceptosSalarialesDto> auxxx = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
                List<ListadoLiquidacionCuadroConceptosSalarialesDto> values = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
                //Llenamos nuevamente la lista, pero ordenada
                foreach (var item in ordenAux)
                {
                    // The first row always opens the first run; after that, a row joins the
                    // current run while its company code equals the last row's.
                    if (auxxx.Count() == 0)
                    {
                        auxxx.Add(item);
                    }
                    else if (auxxx.LastOrDefault().CodigoEmpresa == item.CodigoEmpresa)
                    {
                        auxxx.Add(item);
                    }
                    else
                    {
                        // The company code changed, so the finished run is numbered and appended,
                        // and a new run starts with this row. Sorted codes A, A, B give
                        // NumeroEmpresa 1, 2, 1.
                        var resultado = ImprimirSolicitudRespuesta(auxxx);
                        values.AddRange(resultado);
                        auxxx = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
                        auxxx.Add(item);
                    }
                }
                // The last run never meets a change of company inside the loop, so it is numbered
                // and appended here. Without this call the final company's rows would be missing.
                var resultado2 = ImprimirSolicitudRespuesta(auxxx);
                values.AddRange(resultado2);

                // Values holds the same row objects as ordenAux, now numbered, in sorted order.
                resultados = values;
            }
            
            // The method awaits nothing, so the returned task is already complete when the caller
            // receives it.
            return resultados;
        }

        /// <summary>
        /// Builds a flat table with one row per liquidation and concept name and no merging across
        /// liquidations, so two liquidations of one worker give two rows with the same NombreCS.
        /// Arrear deductions of the liquidation's payroll are then added into the first matching
        /// row or appended as new rows. At the end, rows whose NombreCS is on a fixed list are
        /// removed.
        /// </summary>
        public async Task<IList<ListadoCSCuadroDto>> ListadoCSCuadroAsync(List<int> lista) 
        {
            // The liquidations are processed in the order the repository returns them, and that
            // order carries through to the returned rows.
            var liquidacion = _liquidacionRepository.FindByIdList(lista);
            var listadoCSCuadro = new List<ListadoCSCuadroDto>();

            var finalTmp = listadoCSCuadro;

            //Recorremos la lista de los trabajadores agrupados para concatenar el listado.
            foreach (var item in liquidacion)
            {
            
                // Worker and company data are read per liquidation and copied onto every row built
                // from it, including the arrear rows further down.
                var empresa = item.Nomina.Contrato.Organizacion.Codigo;
                var trabajador = item.Nomina.Trabajador.Codigo;
                var nifTrabajador = item.Nomina.Trabajador.Nif;
                var nombreTrabajador = item.Nomina.Trabajador.NombreCompuesto;
                // Centro is the payroll's first quotation group name, or null when the payroll has
                // none.
                var centro = item.Nomina.GruposCotizacion.Select(x => x.GrupoCotizacion.Nombre).FirstOrDefault();

                // The Any check and the Where below use the same filter, so grouping runs only for
                // liquidations with at least one qualifying positive concept. A liquidation with
                // none still goes on to the arrear step.
                if (item.ConceptosSalariales.Any(a => a.Importe > 0 && a.ImportePendiente == false &&
                                                                                                   a.Concepto.Codigo != 420.ToString() && a.Concepto.Codigo != 428.ToString() &&
                                                                                                   a.Concepto.Codigo != 421.ToString()
                                                                                                   && a.Concepto.Codigo != 422.ToString() && a.Concepto.Codigo != 423.ToString() &&
                                                                                                   a.Concepto.Codigo != 424.ToString()
                                                                                                   && a.Concepto.Codigo != 425.ToString() && a.Concepto.Codigo != 426.ToString() &&
                                                                                                   a.Concepto.Codigo != 427.ToString()
                                                                                                   && a.Concepto.Codigo != 429.ToString()))

                {

                    // ToList runs the grouping once, so the loop below reads each concept's lines
                    // a single time per name.
                    var grupoBySeguridadSocial = item.ConceptosSalariales.Where(x => x.Importe > 0 && x.ImportePendiente == false &&
                                                                                                   x.Concepto.Codigo != 420.ToString() &&
                                                                                                   x.Concepto.Codigo != 428.ToString() &&
                                                                                                   x.Concepto.Codigo != 421.ToString()
                                                                                                   && x.Concepto.Codigo != 422.ToString() && x.Concepto.Codigo != 423.ToString() &&
                                                                                                   x.Concepto.Codigo != 424.ToString()
                                                                                                   && x.Concepto.Codigo != 425.ToString() && x.Concepto.Codigo != 426.ToString() &&
                                                                                                   x.Concepto.Codigo != 427.ToString()
                                                                                                   && x.Concepto.Codigo != 429.ToString()).GroupBy(x => new
                                                                                                   {
                                                                                                       Nombre = x.Nombre
                                                                                                   }).ToList();
                
                    // Each concept name becomes one row with Cantidad and Importe summed over its
                    // lines. Lines of (2, 100) and (3, 150) under one name give Cantidad 5 and
                    // Importe 250.
                    foreach (var item2 in grupoBySeguridadSocial)
                    {
                        var auxCantidad = item2.Sum(x => x.Cantidad);
                        var auxImporte = item2.Sum(x => x.Importe);

                        var nombre = item2.Key.Nombre;

                        // The row copies the worker and company values taken above, so every
                        // concept row of one liquidation carries the same identity fields.
                        var listadoCS = new ListadoCSCuadroDto
                        {
                            CodigoTrabajador = trabajador,
                            NifTrabajador = nifTrabajador,
                            Nombre = nombreTrabajador,
                            CodigoEmpresa = empresa,
                            CodigoGrupoCotizacion = centro,
                            NombreCS = nombre,
                            Cantidad = auxCantidad,
                            Importe = auxImporte
                        };

                        // Rows are appended in group order, and the arrear step searches this same
                        // list for matches.
                        listadoCSCuadro.Add(listadoCS);
                    }
                    // finalTmp is the same list object as listadoCSCuadro from the start, not a
                    // copy, so every row added to listadoCSCuadro, arrears included, is also in
                    // the result.
                    finalTmp = listadoCSCuadro;

                }

                // An arrear of the payroll is included when any of its concepts has Deduccion
                // above zero, is not pending and has a code outside "420" to "429". All of its
                // concepts are then grouped by Nombre, whatever their own code or amount.
                foreach (var concepto in item.Nomina.Atrasos.Where(z => z.ConceptosSalariales.Any(x => x.Deduccion > 0 &&
                                                         x.ImportePendiente == false &&
                                                         x.Concepto.Codigo != 420.ToString() &&
                                                         x.Concepto.Codigo != 428.ToString() &&
                                                         x.Concepto.Codigo != 421.ToString()
                                                         && x.Concepto.Codigo != 422.ToString() && x.Concepto.Codigo != 423.ToString() &&
                                                         x.Concepto.Codigo != 424.ToString()
                                                         && x.Concepto.Codigo != 425.ToString() && x.Concepto.Codigo != 426.ToString() &&
                                                         x.Concepto.Codigo != 427.ToString()
                                                         && x.Concepto.Codigo != 429.ToString())).SelectMany(a => a.ConceptosSalariales).GroupBy(x => new
                                                         {
                                                             Nombre = x.Nombre
                                                         }))
                {
                     
                        // The match is by concept name, worker code and company code across every
                        // row built so far, so an arrear adds only into its own worker's row.
                        var i = listadoCSCuadro.FirstOrDefault(x => x.NombreCS == concepto.Key.Nombre && Equals(x.CodigoTrabajador, trabajador) && Equals(x.CodigoEmpresa, empresa));
                        
                            if (i != null) {
                                // Cantidad and Importe both grow by the same deduction total. A
                                // row at Cantidad 30 and Importe 1000 with arrear deductions of 20
                                // and 5 becomes 55 and 1025.
                                i.Cantidad = i.Cantidad + concepto.Sum(x => x.Deduccion);
                                i.Importe = i.Importe + concepto.Sum(x => x.Deduccion);
                            }
                            else
                            {
                                
                                    // When no row of that name exists yet for this worker and
                                    // company, a new row carries the deduction total in both
                                    // Cantidad and Importe. A later liquidation of the same worker
                                    // will find this row and add to it.
                                    var listadoCS = new ListadoCSCuadroDto
                                    {
                                        CodigoTrabajador = trabajador,
                                        NifTrabajador=nifTrabajador,
                                        Nombre = nombreTrabajador,
                                        CodigoEmpresa = empresa,
                                        CodigoGrupoCotizacion = centro,
                                        NombreCS = concepto.Key.Nombre,
                                        Cantidad = concepto.Sum(x => x.Deduccion),
                                        Importe = concepto.Sum(x => x.Deduccion)
                                    };

                                    listadoCSCuadro.Add(listadoCS);
                                   
                            }
                 }

            }

            // Removals run after every row, arrear rows included, has been built, so a listed name
            // is dropped whatever its source. The string comparison is exact and case-sensitive,
            // so "Coste diario" would stay.
            finalTmp.RemoveAll(x => x.NombreCS == "BASE HORAS EXTRA");
           

            finalTmp.RemoveAll(x => x.NombreCS == "BASE HORAS EXTRA EXTR");
            finalTmp.RemoveAll(x => x.NombreCS == "PORCENTAJE I.R.P.F");
            finalTmp.RemoveAll(x => x.NombreCS == "Seg. Social Empresa Atrasos");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste FLC Construcción");
            finalTmp.RemoveAll(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social");
            finalTmp.RemoveAll(x => x.NombreCS == "Bonif. Garantía Juvenil");
            finalTmp.RemoveAll(x => x.NombreCS == "Reduccion SEA");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación Presencial");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación a Distancia");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación Tutoría");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación Continua");
            finalTmp.RemoveAll(x => x.NombreCS == "Recargo");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Hora Devengada");

            // Rows come back in the order they were built, liquidation by liquidation, with no
            // sorting or numbering.
            return finalTmp;
        }
        /// <summary>
        /// Same flat layout as the liquidation table, but driven by arrear records and taking
        /// deductions from each arrear's own concepts. Positive concepts use the pending and code
        /// filter. Deductions need only Deduccion above zero, so pending lines and codes 420 to 429
        /// are included on that side.
        /// </summary>
        public async Task<IList<ListadoCSCuadroDto>> ListadoCSCuadroAtrasoAsync(List<int> lista)
        {
            // Each returned arrear is walked on its own; nothing groups arrears of the same
            // payroll or worker before rows are built.
            var atraso = _atrasoRepository.FindByAtrasoAsync(lista);
            var listadoCSCuadro = new List<ListadoCSCuadroDto>();
            var finalTmp = listadoCSCuadro;
            //Recorremos la lista de los trabajadores agrupados para concatenar el listado.
            foreach (var item in atraso)
            {
                // The company code is converted to its text form here, so CodigoEmpresa holds a
                // string in these rows.
                var empresa = item.Nomina.Contrato.Organizacion.Codigo.ToString();
                var trabajador = item.Nomina.Trabajador.Codigo;
                var nifTrabajador = item.Nomina.Trabajador.Nif;
                var nombreTrabajador = item.Nomina.Trabajador.NombreCompuesto;
                var centro = item.Nomina.GruposCotizacion.Select(x => x.GrupoCotizacion.Nombre).FirstOrDefault();

                // Same qualifying test as the liquidation table: the positive-concept rows are
                // built only when at least one concept passes.
                if (item.ConceptosSalariales.Any(a => a.Importe > 0 && a.ImportePendiente == false &&
                                                                                                   a.Concepto.Codigo != 420.ToString() && a.Concepto.Codigo != 428.ToString() &&
                                                                                                   a.Concepto.Codigo != 421.ToString()
                                                                                                   && a.Concepto.Codigo != 422.ToString() && a.Concepto.Codigo != 423.ToString() &&
                                                                                                   a.Concepto.Codigo != 424.ToString()
                                                                                                   && a.Concepto.Codigo != 425.ToString() && a.Concepto.Codigo != 426.ToString() &&
                                                                                                   a.Concepto.Codigo != 427.ToString()
                                                                                                   && a.Concepto.Codigo != 429.ToString()))

                {

                    // Grouping by Nombre merges every qualifying line of this arrear that shares a
                    // name into a single row.
                    var grupoBySeguridadSocial = item.ConceptosSalariales.Where(x => x.Importe > 0 && x.ImportePendiente == false &&
                                                                                                   x.Concepto.Codigo != 420.ToString() &&
                                                                                                   x.Concepto.Codigo != 428.ToString() &&
                                                                                                   x.Concepto.Codigo != 421.ToString()
                                                                                                   && x.Concepto.Codigo != 422.ToString() && x.Concepto.Codigo != 423.ToString() &&
                                                                                                   x.Concepto.Codigo != 424.ToString()
                                                                                                   && x.Concepto.Codigo != 425.ToString() && x.Concepto.Codigo != 426.ToString() &&
                                                                                                   x.Concepto.Codigo != 427.ToString()
                                                                                                   && x.Concepto.Codigo != 429.ToString()).GroupBy(x => new
                                                                                                   {
                                                                                                       Nombre = x.Nombre
                                                                                                   }).ToList();

                    // Cantidad and Importe are summed per name exactly as in the liquidation
                    // table.
                    foreach (var item2 in grupoBySeguridadSocial)
                    {
                        var auxCantidad = item2.Sum(x => x.Cantidad);
                        var auxImporte = item2.Sum(x => x.Importe);

                        var nombre = item2.Key.Nombre;

                        var listadoCS = new ListadoCSCuadroDto
                        {
                            CodigoTrabajador = trabajador,
                            NifTrabajador = nifTrabajador,
                            Nombre = nombreTrabajador,
                            CodigoEmpresa = empresa,
                            CodigoGrupoCotizacion = centro,
                            NombreCS = nombre,
                            Cantidad = auxCantidad,
                            Importe = auxImporte
                        };

                        listadoCSCuadro.Add(listadoCS);
                    }
                    // Same aliasing as in the liquidation listing. The result already shares the
                    // list with listadoCSCuadro from the start.
                    finalTmp = listadoCSCuadro;

                }

                // Deductions are grouped by name on this arrear only. A worker with several
                // arrears adds into the row found first, because every arrear of that worker is
                // matched against the same list.
                foreach (var concepto in item.ConceptosSalariales.Where(a => a.Deduccion > 0).GroupBy(x => new
                {
                    Nombre = x.Nombre
                }))
                {

                    // The match uses concept name, quotation group and worker code, so each
                    // worker keeps its own row.
                    var i = listadoCSCuadro.FirstOrDefault(x => x.NombreCS == concepto.Key.Nombre && x.CodigoGrupoCotizacion == centro && Equals(x.CodigoTrabajador, trabajador));
                        
                    // A deduction total of 40 added to a row at Cantidad 10 and Importe 500 gives
                    // 50 and 540; both fields take the deduction amount.
                    if (i != null)
                    {
                        i.Cantidad = i.Cantidad + concepto.Sum(x => x.Deduccion);
                        i.Importe = i.Importe + concepto.Sum(x => x.Deduccion);
                    }
                    else
                    {
                        // With no matching row, the new row starts with the deduction total in
                        // both Cantidad and Importe.
                        var listadoCS = new ListadoCSCuadroDto
                        { 
                            CodigoTrabajador = trabajador,
                            NifTrabajador=nifTrabajador,
                            Nombre = nombreTrabajador,
                            CodigoEmpresa = empresa,
                            CodigoGrupoCotizacion = centro,
                            NombreCS = concepto.Key.Nombre,
                            Cantidad = concepto.Sum(x => x.Deduccion),
                            Importe = concepto.Sum(x => x.Deduccion)
                        };

                        listadoCSCuadro.Add(listadoCS);
                          

                    }
                }

            }

            // Same name list and exact, case-sensitive match as in the liquidation table, applied
            // once every arrear has been processed.
            finalTmp.RemoveAll(x => x.NombreCS == "BASE HORAS EXTRA");
            
            finalTmp.RemoveAll(x => x.NombreCS == "BASE HORAS EXTRA EXTR");
            finalTmp.RemoveAll(x => x.NombreCS == "PORCENTAJE I.R.P.F");
            finalTmp.RemoveAll(x => x.NombreCS == "Seg. Social Empresa Atrasos");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste FLC Construcción");
            finalTmp.RemoveAll(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social");
            finalTmp.RemoveAll(x => x.NombreCS == "Bonif. Garantía Juvenil");
            finalTmp.RemoveAll(x => x.NombreCS == "Reduccion SEA");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación Presencial");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación a Distancia");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación Tutoría");
            finalTmp.RemoveAll(x => x.NombreCS == "Formación Continua");
            finalTmp.RemoveAll(x => x.NombreCS == "Recargo");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Diario");
            finalTmp.RemoveAll(x => x.NombreCS == "Coste Hora Devengada");
            // The returned rows keep insertion order, arrear by arrear, unsorted and unnumbered.
            return finalTmp;
        }

        /// <summary>
        /// Builds one row per payroll from its arrear records, holding deduction totals by concept
        /// name. Unlike the liquidation version, rows are appended without merging by company and
        /// NIF, so a worker with two payrolls in the selection appears twice, each numbered within
        /// its company.
        /// </summary>
        public async Task<IList<ListadoLiquidacionCuadroConceptosSalarialesDto>> ListadoCuadroConceptosSalarialesAtrasoNominaAsync(List<int> lista)
        {
            // Each value in lista goes to the arrear lookup as it is.
            var atraso = _atrasoRepository.FindByAtrasoAsync(lista);
            // Grouped by payroll id, so each entry holds every arrear record of one payroll.
            var grupo = atraso.GroupBy(x => x.Nomina.Id);
            //Creamos una lista para cada trabajador.
            var listaAtrasoPorTrabajador = grupo.ToDictionary(x => x.Key, x => x.ToList());

            //Creamos una lista de los listados que contendrá la agrupacion por trabajador
            var listadoCuadroConceptosSalariales = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();


            //Recorremos la lista de los trabajadores agrupados para concatenar el listado.
            foreach (var item in listaAtrasoPorTrabajador)
            {

                // Company code and NIF come from the first arrear's contract organisation; the
                // group always has at least one element.
                var codigoEmpresa = listaAtrasoPorTrabajador[item.Key].Select(x => x.Nomina.Contrato.Organizacion).Select(o => o.Codigo).FirstOrDefault();
                var nifEmpresa = listaAtrasoPorTrabajador[item.Key].Select(x => x.Nomina.Contrato.Organizacion.Nif).FirstOrDefault();

                // All records here share the payroll id, so one group results. Atrasos keeps
                // concepts with Deduccion above zero, not pending and a code outside "420" to
                // "429", taken from every arrear record of the payroll, and sums Deduccion by
                // Nombre. Two arrears each deducting 30 under one name give 60.
                var liquidacionDto = listaAtrasoPorTrabajador[item.Key].GroupBy(x => x.Nomina.Id)
                    .Select(g => new
                    {
                        Trabajador = g.Select(x => x.Nomina.Trabajador.Codigo).FirstOrDefault(),
                        TrabajadorNombre = g.Select(x => x.Nomina.Trabajador.Nombre).FirstOrDefault(),
                        TrabajadorNif = g.Select(x => x.Nomina.Trabajador.Nif).FirstOrDefault(),
                        Apellido1 = g.Select(x => x.Nomina.Trabajador.Apellido1).FirstOrDefault(),
                        Apellido2 = g.Select(x => x.Nomina.Trabajador.Apellido2).FirstOrDefault(),
                        CodigoEmpresa = g.Select(x => x.Nomina.Trabajador.Organizacion.Codigo).FirstOrDefault(),

                        Atrasos = g.SelectMany(x => x.ConceptosSalariales.Where(a => a.Deduccion > 0 && a.ImportePendiente == false &&
                                                         a.Concepto.Codigo != 420.ToString() &&
                                                         a.Concepto.Codigo != 428.ToString() &&
                                                         a.Concepto.Codigo != 421.ToString()
                                                         && a.Concepto.Codigo != 422.ToString() && a.Concepto.Codigo != 423.ToString() &&
                                                         a.Concepto.Codigo != 424.ToString()
                                                         && a.Concepto.Codigo != 425.ToString() && a.Concepto.Codigo != 426.ToString() &&
                                                         a.Concepto.Codigo != 427.ToString()
                                                         && a.Concepto.Codigo != 429.ToString())).GroupBy(x => new
                                                         {
                                                             Nombre = x.Nombre
                                                         }).ToDictionary(g1 => new { g1.Key.Nombre }, g1 => g1.Sum(x => x.Deduccion))
                    });
                //Recorremos las liquidaciones por Trabajador.
                foreach (var item2 in liquidacionDto)
                {
                    // Quotation group as in the liquidation table: the first group name across the
                    // payroll's records, or an empty string when there is none.
                    var centrosFormacion = listaAtrasoPorTrabajador[item.Key].SelectMany(c => c.Nomina.GruposCotizacion)
                        .Select(x => x.GrupoCotizacion.Nombre).Count() > 0 ? listaAtrasoPorTrabajador[item.Key].SelectMany(c => c.Nomina.GruposCotizacion).Select(x => x.GrupoCotizacion.Nombre).FirstOrDefault() : "";

                    // A Union of the dictionary with itself leaves each name and total pair once,
                    // so ConceptosAtrasos holds the same per-name totals as Atrasos, now keyed by
                    // the plain name string.
                    var liquidacionCuadroItemDto = new ListadoLiquidacionCuadroConceptosSalarialesDto
                    {
                        CodigoEmpresa = codigoEmpresa,
                        CodigoGrupoCotizacion = centrosFormacion,
                        NifEmpresa = nifEmpresa,
                        CodigoTrabajador = item2.Trabajador,
                        NombreTrabajador = item2.TrabajadorNombre,
                        NifTrabajador = item2.TrabajadorNif,
                        Apellido = item2.Apellido1,
                        SegundoApellido = item2.Apellido2,
                        ConceptosAtrasos = item2.Atrasos.Union(item2.Atrasos).GroupBy(g => g.Key.Nombre).Select(g => new
                        {
                            g.Key,
                            ImporteTotal = g.Sum(x => x.Value)
                        }).ToDictionary(x => x.Key, x => x.ImporteTotal)

                    };
                    //Lo añadimos a la lista;
                    listadoCuadroConceptosSalariales.Add(liquidacionCuadroItemDto);

                }
            }
            // Empty when no payroll yields a row, never null.
            List<ListadoLiquidacionCuadroConceptosSalarialesDto> resultados = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
            if(listadoCuadroConceptosSalariales.FirstOrDefault() != null)
            {
                // Same ordering as the liquidation table, so each company's rows are adjacent
                // before the runs are cut.
                var ordenAux = listadoCuadroConceptosSalariales.OrderBy(x => x.CodigoEmpresa).ThenBy(z => z.CodigoTrabajador).ToList();
                List< ListadoLiquidacionCuadroConceptosSalarialesDto> auxxx = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
                List<ListadoLiquidacionCuadroConceptosSalarialesDto> values = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
                //Llenamos nuevamente la lista, pero ordenada
                foreach (var item in ordenAux)
                {
                    if (auxxx.Count() == 0)
                    {
                        auxxx.Add(item);
                    }
                    else if (auxxx.LastOrDefault().CodigoEmpresa == item.CodigoEmpresa)
                    {
                        auxxx.Add(item);
                    }
                    else
                    {
                        // A change of company closes the current run, numbers it from 1 and starts
                        // a new run with this row.
                        var resultado = ImprimirSolicitudRespuesta(auxxx);
                        values.AddRange(resultado);
                        auxxx = new List<ListadoLiquidacionCuadroConceptosSalarialesDto>();
                        auxxx.Add(item);
                    }
                }
                // The final run is numbered and appended here, because the loop only flushes a run
                // on a change of company.
                var resultado2 = ImprimirSolicitudRespuesta(auxxx);
                values.AddRange(resultado2);

                resultados = values;
            }
            
            return resultados;
        }

        /// <summary>
        /// Numbers the rows in list order from 1 into NumeroEmpresa, changing the passed objects in
        /// place, and returns the same list instance. Callers pass one company's run at a time, so
        /// numbering restarts at 1 for each company.
        /// </summary>
        public List<ListadoLiquidacionCuadroConceptosSalarialesDto> ImprimirSolicitudRespuesta(List<ListadoLiquidacionCuadroConceptosSalarialesDto> contratos)
        {

            // The counter starts at 1, so the first row of every run is numbered 1.
            var cont = 1;
            // An empty list skips the loop and comes back unchanged.
            if (contratos.Count() > 0)
            {
                foreach (var item in contratos)
                {
                    // Rows are numbered in the order they appear in the run, which in the callers
                    // is worker-code order.
                    item.NumeroEmpresa = cont;
                    cont++;
                }
            }


            // The same list object passed in is returned, so the caller's run and the result are
            // the same rows.
            return contratos;
        }
        /// <summary>
        /// Runs synchronously and returns a List. The cast needs the repository's runtime result to
        /// be that exact List type, otherwise InvalidCastException is thrown.
        /// </summary>
        public List<DocumentoTrabajadoresEmpresa31Dto> ListadoDocumentoTrabajadorEmpresa31Async(DateTime fechaEjecucion,
            long codigoOrganizacion)
        {
            var documento =
                (List<DocumentoTrabajadoresEmpresa31Dto>)_trabajadorRepository.FindEmpresa31Async(codigoOrganizacion);
            return documento;
        }

        /// <summary>
        /// Same synchronous cast pattern as the list above, reading the repository's second worker
        /// document for the organisation.
        /// </summary>
        public List<DocumentoTrabajadoresEmpresa33Dto> ListadoDocumentoTrabajadorEmpresa33Async(DateTime fechaEjecucion,
            long codigoOrganizacion)
        {
            var documento =
                (List<DocumentoTrabajadoresEmpresa33Dto>)_trabajadorRepository.FindEmpresa33Async(codigoOrganizacion);
            return documento;
        }

        /// <summary>
        /// This variant keeps positive concepts and arrear deductions in separate dictionaries,
        /// ConceptosSinAtrasos and ConceptosAtrasos. It also leaves out codes "2800", "2801" and
        /// "6718" on the positive side. It walks the values of lista one by one, matching each
        /// against Nomina.Id, and merges rows by company code and worker NIF as the first
        /// liquidation table does.
        /// </summary>
        public async Task<IList<ListadoCuadroConceptosSalarialesNominaDto>> ListadoCuadroConceptosSalarialesNominaAsync2(
                                List<int> lista)
        {
            // The liquidations are loaded once; the loop below filters this same collection for
            // each id.
            var liquidacion = _liquidacionRepository.FindByIdList(lista);

            // The liquidations are keyed by worker id. This dictionary is used only to find a
            // worker's quotation group across all loaded liquidations, not just the current
            // payroll.
            var grupo = liquidacion.GroupBy(x => x.Nomina.Trabajador.Id);
            // ToDictionary cannot fail on duplicate keys here, because GroupBy has already made
            // each worker id unique.
            var listaLiquidacionPorTrabajador = grupo.ToDictionary(x => x.Key, x => x.ToList());

            var listadoCuadroConceptosSalariales = new List<ListadoCuadroConceptosSalarialesNominaDto>();

            // Each value of lista is matched against Nomina.Id. An id with no matching liquidation
            // gives an empty query, so no row is built for it. A repeated id is processed twice
            // and, through the merge below, doubles that payroll's amounts in its worker's row.
            foreach (var item in lista)
            {                                
                // The query is re-run on every Select below, each time filtering the loaded
                // liquidations for this payroll id.
                var query = liquidacion.Where(x => x.Nomina.Id == item);

                // When no liquidation matches, or the first one has no organisation, the company
                // code falls back to the string "0".
                var codigoEmpresa = query.Select(x => x.Nomina.Contrato.Organizacion)
                                        .FirstOrDefault() != null ? query.Select(x => x.Nomina.Contrato.Organizacion.Codigo.ToString())
                                                                         .FirstOrDefault() : 0.ToString();
                // The NIF follows the same rule, falling back to "0" under the same conditions as
                // the company code.
                var nifEmpresa = query.Select(x => x.Nomina.Contrato.Organizacion)
                                      .FirstOrDefault() != null ? query.Select(x => x.Nomina.Contrato.Organizacion.Nif)
                                                                       .FirstOrDefault() : 0.ToString();

                // A single group results, as the query holds one payroll. Positive concepts must
                // have Importe above zero, not be pending and have a code outside 420 to 429,
                // 2800, 2801 and 6718, so a "2800" line of 300 is dropped. Arrears are read from
                // the first liquidation's payroll only. An arrear qualifies when any of its
                // concepts passes the 420 to 429 deduction filter, and then all of its concepts
                // are summed by name on Deduccion.
                var liquidacionDto = query
                    .GroupBy(x => x.Nomina.Id)
                    .Select(g => new
                    {
                        TrabajadorId = g.Select(x => x.Nomina.Trabajador.Id).FirstOrDefault(),
                        Trabajador = g.Select(x => x.Nomina.Trabajador.Codigo).FirstOrDefault(),
                        TrabajadorNombre = g.Select(x => x.Nomina.Trabajador.Nombre).FirstOrDefault(),
                        TrabajadorNif = g.Select(x => x.Nomina.Trabajador.Nif).FirstOrDefault(),
                        Apellido1 = g.Select(x => x.Nomina.Trabajador.Apellido1).FirstOrDefault(),
                        Apellido2 = g.Select(x => x.Nomina.Trabajador.Apellido2).FirstOrDefault(),
                        CodigoEmpresa = g.Select(x => x.Nomina.Trabajador.Organizacion.Codigo).FirstOrDefault(),

                        ConceptosSalariales = g.SelectMany(x => x.ConceptosSalariales
                                            .Where(a => a.Importe > 0 && !a.ImportePendiente &&
                                            !a.Concepto.Codigo.Equals("420") && !a.Concepto.Codigo.Equals("428") &&
                                            !a.Concepto.Codigo.Equals("421")
                                            && !a.Concepto.Codigo.Equals("422") && !a.Concepto.Codigo.Equals("423") &&
                                            !a.Concepto.Codigo.Equals("424")
                                            && !a.Concepto.Codigo.Equals("425") && !a.Concepto.Codigo.Equals("426") &&
                                            !a.Concepto.Codigo.Equals("427") && !a.Concepto.Codigo.Equals("429") &&
                                            !a.Concepto.Codigo.Equals("2800") && !a.Concepto.Codigo.Equals("2801") && !a.Concepto.Codigo.Equals("6718")))
                                            .GroupBy(x => new { x.Nombre })
                                            .ToDictionary(g1 => new { g1.Key.Nombre }, g1 => g1.Sum(x => x.Importe)),
                        Atrasos = g.Take(1).SelectMany(x => x.Nomina.Atrasos
                                    .Where(z => z.ConceptosSalariales.Any(a => a.Deduccion > 0 && !a.ImportePendiente &&
                                      !a.Concepto.Codigo.Equals("420") && !a.Concepto.Codigo.Equals("428") &&
                                      !a.Concepto.Codigo.Equals("421")
                                      && !a.Concepto.Codigo.Equals("422") && !a.Concepto.Codigo.Equals("423") &&
                                      !a.Concepto.Codigo.Equals("424")
                                      && !a.Concepto.Codigo.Equals("425") && !a.Concepto.Codigo.Equals("426") &&
                                      !a.Concepto.Codigo.Equals("427") && !a.Concepto.Codigo.Equals("429"))))
                                      .SelectMany(a => a.ConceptosSalariales).GroupBy(x => new { x.Nombre })
                                      .ToDictionary(g1 => new { g1.Key.Nombre }, g1 => g1.Sum(x => x.Deduccion))
                    });

                // The loop runs once for a payroll with liquidations and not at all for an id that
                // matched nothing.
                foreach (var item2 in liquidacionDto)
                {
                    // This is the first group name among all of this worker's loaded liquidations,
                    // or null when there is none, since there is no empty-string fallback here.
                    // The lookup always finds its key, because item2 comes from the same
                    // liquidations the dictionary was built from.
                    var centrosFormacion = listaLiquidacionPorTrabajador[item2.TrabajadorId].SelectMany(x => x.Nomina.GruposCotizacion).Select(x => x.GrupoCotizacion.Nombre).FirstOrDefault();

                    // Each dictionary's Union with itself keeps every name and total pair once.
                    // Both properties therefore hold the per-name sums keyed by plain strings,
                    // with arrears and positive amounts never mixed.
                    var liquidacionCuadroItemDto = new ListadoCuadroConceptosSalarialesNominaDto
                    {
                        CodigoEmpresa = codigoEmpresa,
                        NifEmpresa = nifEmpresa,
                        CodigoTrabajador = item2.Trabajador,
                        NombreTrabajador = item2.TrabajadorNombre,
                        NifTrabajador = item2.TrabajadorNif,
                        CodigoGrupoCotizacion = centrosFormacion,
                        Apellido = item2.Apellido1,
                        SegundoApellido = item2.Apellido2,
                        ConceptosAtrasos = item2.Atrasos.Union(item2.Atrasos).GroupBy(g => g.Key.Nombre).Select(g => new
                        {
                            g.Key,
                            ImporteTotal = g.Sum(x => x.Value)
                        })
                            .ToDictionary(x => x.Key, x => x.ImporteTotal),
                        ConceptosSinAtrasos = item2.ConceptosSalariales.Union(item2.ConceptosSalariales).GroupBy(g => g.Key.Nombre).Select(g => new
                        {
                            g.Key,
                            ImporteTotal = g.Sum(x => x.Value)
                        })
                            .ToDictionary(x => x.Key, x => x.ImporteTotal),

                    };
                    //Lo añadimos a la lista;
                    var existe = false;
                    // Rows are matched on company code and worker NIF, so a worker's second
                    // payroll in the same company folds into the row built for the first.
                    foreach (var x in listadoCuadroConceptosSalariales)
                    {
                        // On a match both dictionaries are merged name by name. Matching names add
                        // up, for example 200 stored plus 50 gives 250, and new names are
                        // inserted.
                        if (x.CodigoEmpresa == liquidacionCuadroItemDto.CodigoEmpresa && x.NifTrabajador == liquidacionCuadroItemDto.NifTrabajador)
                        {
                            foreach (var y in liquidacionCuadroItemDto.ConceptosAtrasos)
                            {
                                if (x.ConceptosAtrasos.ContainsKey(y.Key))
                                {
                                    x.ConceptosAtrasos[y.Key] = x.ConceptosAtrasos[y.Key] + y.Value;
                                }
                                else
                                {
                                    x.ConceptosAtrasos.Add(y.Key, y.Value);
                                }
                            }

                            // Positive amounts merge separately from arrears, so the same concept
                            // name can carry one total in each dictionary.
                            foreach (var y in liquidacionCuadroItemDto.ConceptosSinAtrasos)
                            {
                                if (x.ConceptosSinAtrasos.ContainsKey(y.Key))
                                {
                                    x.ConceptosSinAtrasos[y.Key] = x.ConceptosSinAtrasos[y.Key] + y.Value;
                                }
                                else
                                {
                                    x.ConceptosSinAtrasos.Add(y.Key, y.Value);
                                }
                            }

                            // The list holds at most one row per company and NIF, so stopping at
                            // the first match is enough.
                            existe = true;
                            break;

                        }
                    }

                    // No row for this company and NIF existed yet, so this payroll's row is
                    // appended as it stands.
                    if (!existe)
                    {
                        listadoCuadroConceptosSalariales.Add(liquidacionCuadroItemDto);
                    }
                }
            }

            // Empty when nothing was built, never null.
            var resultados = new List<ListadoCuadroConceptosSalarialesNominaDto>();

            // ElementAtOrDefault(0) is non-null only when the list has a first row, since only
            // non-null rows are added.
            if (listadoCuadroConceptosSalariales.ElementAtOrDefault(0) != null)
            {

                // CodigoEmpresa is a string here, so default string ordering applies and "10"
                // sorts before "9". Equal codes still end up adjacent, which is all the run split
                // needs.
                var ordenAux = listadoCuadroConceptosSalariales.OrderBy(x => x.CodigoEmpresa).ThenBy(z => z.CodigoTrabajador).ToList();
                var auxxx = new List<ListadoCuadroConceptosSalarialesNominaDto>();
                var values = new List<ListadoCuadroConceptosSalarialesNominaDto>();
                //Llenamos nuevamente la lista, pero ordenada
                foreach (var item in ordenAux)
                {
                    if (auxxx.Count == 0)
                    {
                        auxxx.Add(item);
                    }
                    else if (auxxx.LastOrDefault().CodigoEmpresa == item.CodigoEmpresa)
                    {
                        auxxx.Add(item);
                    }
                    else
                    {
                        // A change of company closes the run, which goes to
                        // ImprimirSolicitudRespuesta; the returned rows are appended and a new run
                        // starts.
                        var resultado = ImprimirSolicitudRespuesta(auxxx);
                        values.AddRange(resultado);
                        auxxx = new List<ListadoCuadroConceptosSalarialesNominaDto>();
                        auxxx.Add(item);
                    }
                }

                // The last run is handed over here, since no change of company closes it inside
                // the loop.
                var resultado2 = ImprimirSolicitudRespuesta(auxxx);
                values.AddRange(resultado2);

                resultados = values;

            }

            return resultados;
        }

        /// <summary>
        /// Flat arrear table that also carries surnames and two group fields. CodigoGrupo comes
        /// from a worker-level list of quotation groups and NombreGrupoCotizacion from the payroll.
        /// Deductions match rows by concept name, CodigoGrupo and worker code.
        /// </summary>
        public async Task<IList<ListadoCSAtrasoCuadroDto>> ListadoCSCuadroAtrasoAsync2(List<int> lista)
        {
            // Each value in lista goes to the second arrear lookup as it is; the returned arrears
            // are walked one by one.
            var atraso = _atrasoRepository.FindByAtrasoAsync2(lista);
            var listadoCSCuadro = new List<ListadoCSAtrasoCuadroDto>();
            var finalTmp = listadoCSCuadro;

            // Loaded once before the loop. Each row looks up its worker's first entry by
            // Trabajador.Id, and CodigoGrupo gets an empty string when there is no entry or that
            // entry's group or name is null.
            var gruposCotizacion = _trabajadorRepository.GetGruposCotizacionTrabajador();
            

            //Recorremos la lista de los trabajadores agrupados para concatenar el listado.
            foreach (var item in atraso)
            {
                // The company code is stored as text, and the surnames are read here so every row
                // of this arrear carries them.
                var empresa = item.Nomina.Contrato.Organizacion.Codigo.ToString();
                var trabajador = item.Nomina.Trabajador.Codigo;
                var nifTrabajador = item.Nomina.Trabajador.Nif;
                var nombreTrabajador = item.Nomina.Trabajador.NombreCompuesto;
                // The payroll's first quotation group name, or null when it has none; it goes to
                // NombreGrupoCotizacion, not to CodigoGrupo.
                var centro = item.Nomina.GruposCotizacion.Select(x => x.GrupoCotizacion.Nombre).FirstOrDefault();
                var apellido = item.Nomina.Trabajador.Apellido1;
                var segundoApellido = item.Nomina.Trabajador.Apellido2;

                // Same positive-concept qualifying test as the other arrear table: rows are built
                // only when at least one concept passes.
                if (item.ConceptosSalariales.Any(a => a.Importe > 0 && a.ImportePendiente == false &&
                                                                                                   a.Concepto.Codigo != 420.ToString() && a.Concepto.Codigo != 428.ToString() &&
                                                                                                   a.Concepto.Codigo != 421.ToString()
                                                                                                   && a.Concepto.Codigo != 422.ToString() && a.Concepto.Codigo != 423.ToString() &&
                                                                                                   a.Concepto.Codigo != 424.ToString()
                                                                                                   && a.Concepto.Codigo != 425.ToString() && a.Concepto.Codigo != 426.ToString() &&
                                                                                                   a.Concepto.Codigo != 427.ToString()
                                                                                                   && a.Concepto.Codigo != 429.ToString()))

                {

                    var grupoBySeguridadSocial = item.ConceptosSalariales.Where(x => x.Importe > 0 && x.ImportePendiente == false &&
                                                                                                   x.Concepto.Codigo != 420.ToString() &&
                                                                                                   x.Concepto.Codigo != 428.ToString() &&
                                                                                                   x.Concepto.Codigo != 421.ToString()
                                                                                                   && x.Concepto.Codigo != 422.ToString() && x.Concepto.Codigo != 423.ToString() &&
                                                                                                   x.Concepto.Codigo != 424.ToString()
                                                                                                   && x.Concepto.Codigo != 425.ToString() && x.Concepto.Codigo != 426.ToString() &&
                                                                                                   x.Concepto.Codigo != 427.ToString()
                                                                                                   && x.Concepto.Codigo != 429.ToString()).GroupBy(x => new
                                                                                                   {
                                                                                                       Nombre = x.Nombre
                                                                                                   }).ToList();

                    // Cantidad and Importe are summed per concept name, as in the other flat
                    // tables.
                    foreach (var item2 in grupoBySeguridadSocial)
                    {
                        var auxCantidad = item2.Sum(x => x.Cantidad);
                        var auxImporte = item2.Sum(x => x.Importe);

                        var nombre = item2.Key.Nombre;

                        // The worker-level lookup is repeated for every concept row, each time
                        // scanning the whole group list.
                        var listadoCS = new ListadoCSAtrasoCuadroDto
                        {
                            CodigoTrabajador = trabajador,
                            NifTrabajador = nifTrabajador,
                            Nombre = nombreTrabajador,
                            CodigoEmpresa = empresa,
                            CodigoGrupo = gruposCotizacion
                                       .Where(x => x.Trabajador.Id.Equals(item.Nomina.Trabajador.Id))
                                       .FirstOrDefault()?.GrupoCotizacion?.Nombre ?? "",
                            NombreGrupoCotizacion = centro,
                            NombreCS = nombre,
                            Cantidad = auxCantidad,
                            Importe = auxImporte,
                            Apellido = apellido,
                            SegundoApellido = segundoApellido
                        };

                        listadoCSCuadro.Add(listadoCS);
                    }
                    // finalTmp is the same list object as listadoCSCuadro from the start, so
                    // deduction rows are in the result even when no arrear has qualifying
                    // positive amounts. No names are removed in this variant.
                    finalTmp = listadoCSCuadro;

                }

                // Only Deduccion above zero is required; no pending or code filter applies to
                // deductions.
                foreach (var concepto in item.ConceptosSalariales.Where(a => a.Deduccion > 0).GroupBy(x => new
                {
                    Nombre = x.Nombre
                }))
                {
                        // Registo repeats the CodigoGrupo lookup, so a deduction lands on the
                        // positive row already built for the same worker and concept name, if
                        // there is one.
                        var registo = gruposCotizacion
                                       .Where(x => x.Trabajador.Id.Equals(item.Nomina.Trabajador.Id))
                                       .FirstOrDefault()?.GrupoCotizacion?.Nombre ?? "";

                    // FirstOrDefault takes the first row that matches, so across several arrears
                    // of one worker the deductions add into a single row per name and group.
                    var i = listadoCSCuadro.FirstOrDefault(x =>
                            x.NombreCS == concepto.Key.Nombre && x.CodigoGrupo == registo && x.CodigoTrabajador.Equals(trabajador));

                    // Matching rows gain the deduction total in both fields: Cantidad 2 and
                    // Importe 100 plus a deduction of 15 give 17 and 115.
                    if (i != null)
                    {
                        i.Cantidad = i.Cantidad + concepto.Sum(x => x.Deduccion);
                        i.Importe = i.Importe + concepto.Sum(x => x.Deduccion);
                    }
                    else
                    {
                        // The same worker-level lookup supplies CodigoGrupo for the new row, so
                        // later deductions of this worker match it through registo.
                        var grupo = gruposCotizacion
                                       .Where(x => x.Trabajador.Id.Equals(item.Nomina.Trabajador.Id))
                                       .FirstOrDefault()?.GrupoCotizacion?.Nombre ?? "";
                        
                        // The new row starts with the deduction total in both Cantidad and
                        // Importe, and carries the same identity and surname fields as the
                        // positive rows.
                        var listadoCS = new ListadoCSAtrasoCuadroDto
                        {
                            CodigoTrabajador = trabajador,
                            NifTrabajador = nifTrabajador,
                            Nombre = nombreTrabajador,
                            CodigoEmpresa = empresa,
                            CodigoGrupo = grupo,
                            NombreGrupoCotizacion = centro,
                            NombreCS = concepto.Key.Nombre,
                            Cantidad = concepto.Sum(x => x.Deduccion),
                            Importe = concepto.Sum(x => x.Deduccion),
                            Apellido = apellido,
                            SegundoApellido = segundoApellido
                        };

                        listadoCSCuadro.Add(listadoCS);

                    }

                }

            }
            // Rows are returned in the order they were built, arrear by arrear, unsorted and
            // unnumbered.
            return finalTmp;
        }

        

    }
}
