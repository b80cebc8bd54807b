/*
 * Builds listing data for payroll reports: a worker's positions, payslip report rows, extra-pay
 * receipts, settlement receipts, arrears and liquidations, each narrowed by a department criterion
 * and sometimes by the window between FechaListado() and FechaFinListado(). The receipt,
 * settlement, arrears and liquidation methods share one shape: fetch rows for the worker, keep the
 * first row per NominaId, filter by department id, group by SueldoId, and add one entry per salary
 * that carries only ids. All of them except ObtenerInformeLiquidacion then append the fetched
 * rows. Results are written onto the passed TrabajadorListadoDto, and several methods also return
 * them. The company methods trim workers and their positions to the centres chosen in the DTO.
 */
#region

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns the same trabajador instance after filling Puestos and InformeTrabajadores. The
        /// flags pick the path: esrecibopaga loads report rows early, sinpuesto stops once
        /// positions are set, and botonempresa swaps the per-row concept lists for one aggregated
        /// entry per salary.
        /// </summary>
        public TrabajadorListadoDto ObtenerInformeTrabajador(TrabajadorListadoDto trabajador, bool puestoEnElPeriodo, bool esrecibopaga, bool sinpuesto, bool botonempresa, BusquedaCriterioDto busquedaDepartamento, bool fechapuestoprincipal, decimal IRPFtipo )
        {
            // A worker with no position in the period gets nothing loaded and comes back
            // unchanged.
            if (!puestoEnElPeriodo)
                return trabajador;
            

            // The department is looked up whatever the id, but its Name is only read by the filter
            // further down, which runs only for positive ids.
            var departamento = ObtenerDepartamento(busquedaDepartamento.Id);

            var listaPuesto = ObtenerPuestos(trabajador.Id);

            // Positions are transformed against the listing start date, and fechapuestoprincipal
            // is passed through to TransformarPuestos.
            trabajador.Puestos = TransformarPuestos(trabajador.Id, listaPuesto, busquedaDepartamento, FechaListado(),
                fechapuestoprincipal);

            // A department id of zero or more with no positions leaves Puestos as null rather than
            // empty, so callers must handle null.
            if (busquedaDepartamento.Id >= 0 && listaPuesto.Puestos.Count == 0)
                trabajador.Puestos = null;
            if (esrecibopaga)
            {
                // Setting the rows here keeps them on the DTO when sinpuesto returns right after.
                // If execution goes on, a later assignment replaces them.
                trabajador.InformeTrabajadores = ObtenerDatosInformeTrabaActualizados(trabajador.Id, esrecibopaga);
            }

            if (sinpuesto)
                return trabajador;

            // The rows fetched here feed both branches below.
            var informes = ObtenerDatosInformeTrabaActualizados(trabajador.Id, esrecibopaga);

            // A null result keeps whatever InformeTrabajadores already holds, including rows set
            // for receipt listings.
            if (informes == null)
                return trabajador;

            // Departamentos is a string here, so this is a substring match on the department name:
            // a name contained inside a longer one also matches. Rows with a null or empty string
            // are dropped before Contains is called.
            if (busquedaDepartamento.Id > 0)
                informes=informes.Where(x => 
                !string.IsNullOrEmpty(x.CentroDeTrabajo.Departamentos) &&
                x.CentroDeTrabajo.Departamentos.Contains(departamento.Name)).ToList();

            var conceptos = new List<ConceptoSalarialNomina>();

            // Per-row branch: every report row keeps its own payslip and gets that payslip's
            // earning concepts.
            if (!botonempresa)
            {
                // The Select changes each row in place and returns it, so the new list holds the
                // same row objects.
                trabajador.InformeTrabajadores = informes.Select(x =>
                {
                    // Deduccion <= 0 keeps the non-deduction concepts. Codigo is ordered as a
                    // string, so "10" sorts before "9".
                    conceptos = x.Nomina.ASNs.Where(y => y.Deduccion <= 0).Select(y => y.Concepto)
                        .OrderBy(z => z.Codigo)
                        .Select(z => new ConceptoSalarialNomina(z))
                        .ToList();
                    // The concepts are appended to the row's existing list, not put in its place.
                    x.ConceptosSalarialNos.AddRange(conceptos);
                    return x;
                }).ToList();
            }
            else
            {
                // Agrupar los InformeTrabajadores por NominaId
                var nominaAgrupado = informes
                    .GroupBy(x => x.NominaId)
                    .Select(g => g.ToList())
                    .ToList();

                // Yields one Nomina per distinct NominaId, taken from the first row of each group,
                // in order of first appearance.
                var nominas = new List<Nomina>();
                foreach (var group in nominaAgrupado)
                {
                    nominas.Add(group.First().Nomina);
                }

                // A payslip passes when its period overlaps the listing window: it starts no later
                // than FechaFinListado() and ends no earlier than FechaListado().
                var listaNominas =
                    nominas.FindAll(x => x.Periodo.PeriodoInicio <= FechaFinListado() && x.Periodo.PeriodoFin >= FechaListado());

                // Agrupar por Sueldo.Id las Nominas del departamento buscado
                var nominasSueldoGroups = listaNominas
                    .Where(nomina =>
                        nomina.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                            .Contains(busquedaDepartamento.Id))
                    .GroupBy(nomina => nomina.Sueldo.Id)
                    .ToList();

                // The groups read here were filtered by exact department id, unlike the name match
                // above, and this filter applies even for a zero or negative id. For each salary
                // it keeps the first payslip, the group size and its pay-period ids.
                var listaPuestosNominas =
                    nominasSueldoGroups.Select(group =>
                    {
                        var nomina = group.First();
                        return new
                        {
                            Nomina = nomina,
                            CountNominas = group.Count(),
                            NominasIds = group.Select(y => y.PeriodoPagoId).ToList()
                        };
                    }).ToList();

                // Collects one aggregated report row per salary.
                var nuevalistaInforme = new List<InformeTrabajador>();

                foreach (var nominaLista in listaPuestosNominas)
                {
                    // A match always exists, because every grouped payslip came from a row of
                    // informes. The row found may belong to a different payslip of the same
                    // salary, so Nomina and the concepts come from this row while NominaId and
                    // PeriodoPagoId come from the grouped payslip.
                    var nomina = informes
                        .FirstOrDefault(x => x.Nomina.Sueldo.Id == nominaLista.Nomina.Sueldo.Id);

                    List<ConceptoSalarialNomina> listaConcepto = new List<ConceptoSalarialNomina>();
                    // These concepts are deductions (Deduccion > 0) in numeric code order, the
                    // opposite selection from the per-row branch.
                    listaConcepto = CalcularConceptoNomina(nomina.Nomina);
                    var naminaSeleccionada = new InformeTrabajador
                    {
                        Nomina = nomina.Nomina,
                        NominaId = nominaLista.Nomina.Id,
                        PeriodoPagoId = nominaLista.Nomina.PeriodoPagoId,
                        ConceptosSalarialNos = listaConcepto
                    };

                    nuevalistaInforme.Add(naminaSeleccionada);
                }

                // Replaces the rows with the per-salary list. An empty result after the window or
                // department filter leaves an empty list, not null.
                trabajador.InformeTrabajadores = nuevalistaInforme;
            }
            return trabajador;
        }

        /// <summary>
        /// Department-only variant: positions are transformed without the principal-position flag,
        /// and report rows are kept only when a department is given.
        /// </summary>
        public TrabajadorListadoDto ObtenerInformeTrabajador(TrabajadorListadoDto trabajador, bool puestoEnElPeriodo,
            BusquedaCriterioDto busquedaDepartamento)
        {
            if (!puestoEnElPeriodo)
                return trabajador;


            // The department is looked up before the negative-id check, but its Name is only read
            // for ids of zero or more.
            var departamento = ObtenerDepartamento(busquedaDepartamento.Id);
            var listaPuesto = ObtenerPuestos(trabajador.Id);


            trabajador.Puestos = TransformarPuestos(trabajador.Id, listaPuesto, busquedaDepartamento, FechaListado());

            // Same rule as the main overload: a non-negative id with no positions leaves Puestos
            // null.
            if (busquedaDepartamento.Id >= 0 && listaPuesto.Puestos.Count == 0)
                trabajador.Puestos = null;

            // A negative department id stops once positions are set, so InformeTrabajadores stays
            // untouched.
            if (busquedaDepartamento.Id < 0) return trabajador;

            // The data method gets the department id, and the Name substring match below filters
            // the result again.
            var informes = ObtenerDatosInformeTrabajadorDepartamento(trabajador.Id,
                busquedaDepartamento.Id);

            if (informes == null)
                return trabajador;

            // Substring match on the department name, as in the main overload, but without the
            // null-or-empty guard.
            trabajador.InformeTrabajadores =
                informes.Where(x => x.CentroDeTrabajo.Departamentos.Contains(departamento.Name)).ToList();

            return trabajador; 
        }


        /// <summary>
        /// IRPF variant: fills only InformeTrabajadoresIRPF, using the worker id and IRPFtipo.
        /// Positions are not touched.
        /// </summary>
        public TrabajadorListadoDto ObtenerInformeTrabajador(TrabajadorListadoDto trabajador,
            bool puestoEnElPeriodo, decimal IRPFtipo)
        {
            if (!puestoEnElPeriodo)
                return trabajador;


            trabajador.InformeTrabajadoresIRPF= 
                ObtenerDatosInformeTrabajador
                (trabajador.Id, IRPFtipo);

            return trabajador;
        }


        /// <summary>
        /// Returns the deduction concepts of one payslip in numeric code order: codes "9" and "10"
        /// come out as 9 then 10. int.Parse throws a FormatException if a Codigo is not an integer.
        /// </summary>
        private List<ConceptoSalarialNomina> CalcularConceptoNomina(Nomina nomina)
        {
            var list = nomina.ASNs.Where(x => x.Deduccion > 0).Select(x => x.Concepto)
                .OrderBy(x => int.Parse(x.Codigo)).Select(y => new ConceptoSalarialNomina(y)).ToList();

            return list;
        }

        /// <summary>
        /// Fills and returns the extra-pay receipt listing and also stores it on
        /// trabajador.ReciboPagaExtraList.
        /// </summary>
        public ReciboPagaExtraListadoDto ObtenerInformeReciboPagaExtra
            (TrabajadorListadoDto trabajador,
            BusquedaCriterioDto busquedaDepartamento)
        {
            var nuevaLista = new ReciboPagaExtraListadoDto();
            var departamento = ObtenerDepartamento(busquedaDepartamento.Id);
            var informes = ObtenerDatosInformeTrabajadorReciboPagaExtra(trabajador.Id);

            // Groups the receipts by payslip so that each NominaId is counted once.
            var gruposPagaExtra = informes
                .GroupBy(recibopaga => recibopaga.NominaId).Select(x => x.ToList()).ToList();

            var listaExtras = new List<ReciboPagaExtra>();
            // Keeps the first receipt of each payslip, in order of first appearance.
            foreach (var group in gruposPagaExtra)
            {
                listaExtras.Add(group.FirstOrDefault());
            }

            // A receipt passes when its FechaPago falls between FechaListado() and FechaFinListado().
            var listaPuestosExtra =
                listaExtras.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                        .Contains(busquedaDepartamento.Id) && x.FechaPago >= FechaListado()
                                       && x.FechaPago <= FechaFinListado()).GroupBy(x => x.SueldoId).Select(group =>
                    {
                        // One group per salary. Only its first receipt is used below.
                        var nomina = group.First();

                        return new { nomina = nomina, ListaNomina = group.Select(x => x.PeriodoPagoId).ToList() };
                    })
                    .ToList();

            foreach (var nominaLista in listaPuestosExtra)
            {
                // The first receipt in informes for that salary, which may fall outside the
                // window. The new entry copies only NominaId and PeriodoPagoId from it.
                var nomina = informes.FirstOrDefault(x => x.SueldoId == nominaLista.nomina.SueldoId);
                var naminaSeleccionada = new ReciboPagaExtra()
                {
                    NominaId = nomina.Id,
                    PeriodoPagoId = nomina.PeriodoPagoId,
                };
                // These id-only entries are added before the full receipts.
                nuevaLista.InformeTrabajadores.Add(naminaSeleccionada);
            }

            // Only positive ids narrow the full list. With zero or a negative id every fetched
            // receipt is appended, whatever its FechaPago.
            if (busquedaDepartamento.Id > 0)
                informes = informes.Where(x =>
                    x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                        .Contains(busquedaDepartamento.Id) && x.FechaPago >= FechaListado()
                    && x.FechaPago <= FechaFinListado()).ToList();

            nuevaLista.InformeTrabajadores.AddRange(informes);
            // The id-only entries have no FechaPago set, so where they land after the sort depends
            // on its default value. OrderBy is stable, so equal dates keep their earlier order.
            var ordenados = nuevaLista.InformeTrabajadores.OrderBy(x => x.FechaPago).ToList();
            // Clear and AddRange keep the same list instance inside the DTO rather than assigning
            // a new one.
            nuevaLista.InformeTrabajadores.Clear();
            nuevaLista.InformeTrabajadores.AddRange(ordenados);
            trabajador.ReciboPagaExtraList = nuevaLista;


            return nuevaLista;
        }

        /// <summary>
        /// Settlement receipts follow the same steps as the extra-pay listing, but with no date
        /// window and with no sort at the end.
        /// </summary>
        public ReciboFiniquitoListadoDto ObtenerInformeReciboFiniquito(TrabajadorListadoDto trabajador,
            BusquedaCriterioDto busquedaDepartamento)
        {

            var nuevaLista = new ReciboFiniquitoListadoDto();
            var departamento = ObtenerDepartamento(busquedaDepartamento.Id);
            var informes = ObtenerDatosInformeReciboFiniquito(trabajador.Id);

            // Groups by payslip so each NominaId contributes a single candidate.
            var gruposPagaFiniquito = informes
                .GroupBy(recibopaga => recibopaga.NominaId).Select(x => x.ToList()).ToList();

            var listaFiniquitos = new List<ReciboFiniquito>();
            foreach (var group in gruposPagaFiniquito)
            {
                listaFiniquitos.Add(group.FirstOrDefault());
            }

            // Exact department-id match, applied whatever the id. Each salary group yields its
            // first settlement.
            var listaPuestosFiniquitos =
                listaFiniquitos.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos
                    .Select(y => y.Id).Contains(busquedaDepartamento.Id)).GroupBy(x => x.SueldoId).Select(group =>
                    {
                        var nomina = group.First();

                        return new { nomina = nomina, ListaFiniquitos = group.Select(x => x.PeriodoPagoId).ToList() };
                    })
                    .ToList();

            foreach (var nominaLista in listaPuestosFiniquitos)
            {
                // The id-only entry takes NominaId from the first settlement in informes for that
                // salary.
                var nomina = informes.FirstOrDefault(x => x.SueldoId == nominaLista.nomina.SueldoId);
                var naminaSeleccionada = new ReciboFiniquito()
                {
                    NominaId = nomina.Id,
                };
                nuevaLista.InformeTrabajadores.Add(naminaSeleccionada);
            }

            // For ids of zero or less the full unfiltered settlement list is appended.
            if (busquedaDepartamento.Id > 0)
                informes = informes.Where(x =>
                    x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                        .Contains(busquedaDepartamento.Id)).ToList();

            nuevaLista.InformeTrabajadores.AddRange(informes);
            // The listing is stored on the worker and also returned.
            trabajador.ReciboFiniquitoList = nuevaLista;


            return nuevaLista;
        }

        /// <summary>
        /// Arrears listing; rows are kept only when FechaPago falls between FechaListado() and
        /// FechaFinListado().
        /// </summary>
        public AtrasoListadoDto ObtenerInformeAtraso(TrabajadorListadoDto trabajador,
            BusquedaCriterioDto filtroGenericoById)
        {
            // The result accumulates id-only entries first and then the full arrears rows.
            var nuevaLista = new AtrasoListadoDto();

            // Arrears rows for the worker are grouped by payslip, as in the receipt listings.
            var informes = ObtenerDatosInformeTrabajadorAtrasos(trabajador.Id);
            var gruposStockPedido = informes
                .GroupBy(atraso => atraso.NominaId)
                .Select(x => x.ToList())
                .ToList();

            var listaAtraso= new List<Atraso>();

            foreach (var group in gruposStockPedido)
            {
                // First arrears row per payslip.
                listaAtraso.Add(group.First());
            }

            // Both the department-id match and the date window must hold before grouping by
            // salary.
            var listaPuestosAtraso =
                listaAtraso.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                        .Contains(filtroGenericoById.Id) && x.FechaPago >= FechaListado()
                                       && x.FechaPago <= FechaFinListado())
                    .GroupBy(x => x.SueldoId).Select(group =>
                    {
                        var nomina = group.First();

                        return new { nomina = nomina, ListaNomina = group.Select(x => x.PeriodoPagoId).ToList() };
                    })
                    .ToList();

            foreach (var nominaLista in listaPuestosAtraso)
            {
                // Takes the first arrears row for the salary from the unfiltered list, so its
                // NominaId may differ from the group's first row.
                var nomina = informes.FirstOrDefault(x => x.SueldoId == nominaLista.nomina.SueldoId);
                var naminaSeleccionada = new Atraso()
                {
                    NominaId = nomina.Id,
                };
                nuevaLista.InformeTrabajadores.Add(naminaSeleccionada);
            }

            // As in the receipt listing, zero or negative ids skip both the department and the
            // date filter.
            if (filtroGenericoById.Id > 0)
                informes = informes.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos
                    .Select(y => y.Id).Contains(filtroGenericoById.Id) && x.FechaPago >= FechaListado()
                                               && x.FechaPago <= FechaFinListado()).ToList();


            nuevaLista.InformeTrabajadores.AddRange(informes);
            // Overwrites any arrears listing already on the worker.
            trabajador.AtrasoNominaList = nuevaLista;

            return nuevaLista;
        }

        /// <summary>
        /// Same as ObtenerInformeAtraso, but no date window is applied at either filtering step.
        /// </summary>
        public AtrasoListadoDto ObtenerInformeAtraso1(TrabajadorListadoDto trabajador,
        BusquedaCriterioDto filtroGenericoById)
        {
            var nuevaLista = new AtrasoListadoDto();
            var informes = ObtenerDatosInformeTrabajadorAtrasos(trabajador.Id);

            var gruposStockPedido = informes
                .GroupBy(atraso => atraso.NominaId)
                .Select(x => x.ToList())
                .ToList();
            var listaAtraso = new List<Atraso>();
            foreach (var group in gruposStockPedido)
            {
                listaAtraso.Add(group.First());
            }

            // Only the exact department-id match decides which salaries get an id-only entry.
            var listaPuestosAtraso =
                listaAtraso.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                        .Contains(filtroGenericoById.Id))
                    .GroupBy(x => x.SueldoId).Select(group =>
                    {
                        var nomina = group.First();

                        return new { nomina = nomina, ListaNomina = group.Select(x => x.PeriodoPagoId).ToList() };
                    })
                    .ToList();

            foreach (var nominaLista in listaPuestosAtraso)
            {
                var nomina = informes.FirstOrDefault(x => x.SueldoId == nominaLista.nomina.SueldoId);
                var naminaSeleccionada = new Atraso()
                {
                    NominaId = nomina.Id,
                };
                nuevaLista.InformeTrabajadores.Add(naminaSeleccionada);
            }

            // Positive ids restrict the appended rows to the department, and any FechaPago is
            // accepted.
            if (filtroGenericoById.Id > 0)
                informes = informes.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos
                    .Select(y => y.Id).Contains(filtroGenericoById.Id)).ToList();


            nuevaLista.InformeTrabajadores.AddRange(informes);
            trabajador.AtrasoNominaList = nuevaLista;

            return nuevaLista;
        }

        /// <summary>
        /// Restricts the company listing to its selected centres: loads those centres for
        /// CentroListado, drops workers without a position in them, and trims each remaining
        /// worker's positions.
        /// </summary>
        public EmpresaLaboralListadoDto ObtenerInformeEmpresa(EmpresaLaboralListadoDto empresaLaboralListadoDto,
            bool botonfechaini, bool botonfechafin)
        {
            var listaIdCentro = empresaLaboralListadoDto.Centros.Select(x => x.Id).ToList();

            // The centres are fetched by the ids held in the DTO's Centros.
            var centros = ObtenerCentrosString(listaIdCentro);

            empresaLaboralListadoDto.CentroListado = centros.Select(x => new CentroListadoDto(x)).ToList();

            // A worker stays if at least one of its positions belongs to a selected centre.
            empresaLaboralListadoDto.LaboralDto.Trabajadores = empresaLaboralListadoDto.LaboralDto.Trabajadores.Where(
                    x => x.Puestos.Any(y => listaIdCentro.Contains(y.CentroTrabajoId)) == true)
                .ToList();

            // Replaces each remaining worker's Puestos with a new list holding only the positions
            // in selected centres.
            empresaLaboralListadoDto.LaboralDto.Trabajadores.ToList().ForEach(x => x.Puestos = new List<PuestoListado>(x.Puestos.Where(y => listaIdCentro.Contains(y.CentroTrabajoId) == true)));

            return empresaLaboralListadoDto;
        }

        /// <summary>
        /// Builds one entry per salary with only NominaId set. The worker DTO itself is not
        /// changed.
        /// </summary>
        public LiquidacionListadoDto ObtenerInformeLiquidacion(TrabajadorListadoDto trabajador,
            BusquedaCriterioDto busquedaDepartamento)
        {
            var nuevaLista = new LiquidacionListadoDto();
            var empresaId = ObtenerEmpresa();
            var departamento = ObtenerDepartamento(busquedaDepartamento.Id);
            var trabajadorId = trabajador.Id;
            var informes = ObtenerDatosInformeLiquidacion(trabajadorId);

            var gruposStockLiquidaciones = informes
                .GroupBy(liquidacion => liquidacion.NominaId)
                .Select(x => x.ToList())
                .ToList();

            var listaLiquidacion = new List<Liquidacion>();
            foreach (var group in gruposStockLiquidaciones)
            {
                listaLiquidacion.Add(group.First());
            }

            var listaLiquidacions =
                listaLiquidacion.Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                     .Contains(busquedaDepartamento.Id)).GroupBy(x => x.SueldoId).Select(group =>
                    {
                        var nomina = group.First();
                        return new { nomina = nomina, ListaNomina = group.Select(x => x.PeriodoPagoId).ToList() };
                    })
                    .ToList();

            foreach (var nominaLista in listaLiquidacions)
            {
                // NominaId comes from the first liquidation in the fetched list for that salary.
                var nomina = informes.FirstOrDefault(x => x.SueldoId == nominaLista.nomina.SueldoId);
                var naminaSeleccionada = new Liquidacion()
                {
                    NominaId = nomina.Id,
                };
                nuevaLista.InformeTrabajadores.Add(naminaSeleccionada);
            }

            if (busquedaDepartamento.Id > 0)
                informes = informes.Where(x =>
                    x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id)
                        .Contains(busquedaDepartamento.Id)).ToList();

            return nuevaLista;
        }

        /// <summary>
        /// Groups the worker's liquidations by the start dates of its contract periods, merging
        /// several liquidations that share a start date into one, and stores the result on
        /// trabajador.LiquidacionesPeriodoList.
        /// </summary>
        public LiquidacionListadoDto ObtenerInformeLiquidacionPeriodos(TrabajadorListadoDto trabajador,
            BusquedaCriterioDto busquedaDepartamento)
        {
            // A null department means no department restriction in the matching loop below. It
            // stays null for negative ids.
            Departamento departamento = null;
            if (busquedaDepartamento.Id >= 0)
                departamento = ObtenerDepartamento(busquedaDepartamento.Id);

            // The worker's liquidations are fetched before any department filtering.
            var listaLiquidaciones = ObtenerDatosInformeLiquidacion(trabajador.Id);

            trabajador.LiquidacionNominaList = new LiquidacionListadoDto();

            // Ids of zero or more keep only liquidations whose centre has a department with
            // exactly that id.
            if (busquedaDepartamento.Id >= 0)
                trabajador.LiquidacionNominaList.InformeTrabajadores.AddRange(listaLiquidaciones
                    .Where(x => x.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Any(y => y.Id ==busquedaDepartamento.Id)));
            else
                trabajador.LiquidacionNominaList.InformeTrabajadores.AddRange(listaLiquidaciones);

            // Flattens every period of every contract of every position. Puestos must not be null
            // here.
            var list = trabajador.Puestos.SelectMany(x => x.ContratosTrabajos).SelectMany(x => x.Periodos).ToList();
            var periodoDataInicio = new List<DateTime>();

            var listaLiquidacionesFechas = new LiquidacionListadoDto();

            foreach (var periodo in list)
            {
                // A period from day 1 to day 30 gives the key day 2, while a one-day period keeps
                // its own date. Liquidations match only when PeriodoInicio equals the key exactly.
                if (periodo.DataInicio != periodo.DataFinal)
                    periodoDataInicio.Add(periodo.DataInicio.AddDays(1));
                else
                    periodoDataInicio.Add(periodo.DataInicio);
            }


            // If two periods yield the same key, the same liquidations are added once for each.
            foreach (var dateTime in periodoDataInicio)
            {
                var listado = trabajador.LiquidacionNominaList.InformeTrabajadores
                    .Where(x => x.Periodo.PeriodoInicio == dateTime).ToList();

                // Several liquidations sharing a start date are merged into a new Liquidacion
                // carrying the first one's Sueldo, Periodo and NominaId and all of their ASNs
                // concatenated.
                if (listado.Count > 1)
                {
                    var nomina = new Liquidacion();
                    nomina.Sueldo = listado.First().Sueldo;
                    nomina.Periodo = listado.First().Periodo;
                    nomina.NominaId = listado.First().NominaId;

                    nomina.ASNs = listado.SelectMany(x => x.ASNs).ToList();
                    // This check relies on Departamento equality through List.Contains, not on an
                    // id comparison.
                    if (departamento == null || nomina.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Contains(departamento))
                        listaLiquidacionesFechas.InformeTrabajadores.Add(nomina);
                }
                else if (listado.Count > 0)
                {
                    // A single match is added as it is, without copying.
                    var nomina = listado.FirstOrDefault();

                    if (departamento == null || nomina.Sueldo.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Contains(departamento))
                        listaLiquidacionesFechas.InformeTrabajadores.Add(nomina);
                }
            }

            // The merged list is both stored on the worker and returned.
            trabajador.LiquidacionesPeriodoList = listaLiquidacionesFechas;
            return listaLiquidacionesFechas;
        }


        /// <summary>
        /// Like ObtenerInformeEmpresa, but the two flags can also narrow the centres listed by
        /// date. Worker filtering still uses every selected centre id.
        /// </summary>
        public EmpresaLaboralListadoDto ObtenerInformeEmpresaFechas(EmpresaLaboralListadoDto empresaLaboralListadoDto,
            bool botonfechaini, bool botonfechafin)
        {
            var listaIdCentro = empresaLaboralListadoDto.Centros.Select(x => x.Id).ToList();

            var centros = ObtenerCentrosString(listaIdCentro);

            // When botonfechaini is false, centres starting after the listing end are dropped.
            if (!botonfechaini) centros = centros.Where(x => x.PeriodoInicio <= FechaFinListado()).ToList();
            // When botonfechafin is false, centres ending before the listing start are dropped,
            // except those whose PeriodoFin equals the fixed DateTime written here.
            if (!botonfechafin) centros = centros.Where(x => x.PeriodoFin >= FechaListado() || x.PeriodoFin == new DateTime(1900, 01, 01)).ToList();

            empresaLaboralListadoDto.CentroListado = centros.Select(x => new CentroListadoDto(x)).ToList();

            empresaLaboralListadoDto.LaboralDto.Trabajadores = empresaLaboralListadoDto.LaboralDto.Trabajadores.Where(
                    x => x.Puestos.Any(y => listaIdCentro.Contains(y.CentroTrabajoId)) == true)
                .ToList();

            empresaLaboralListadoDto.LaboralDto.Trabajadores.ToList().ForEach
                (x => x.Puestos = new List<PuestoListado>(x.Puestos.Where(y => listaIdCentro.Contains(y.CentroTrabajoId) == true)));

            return empresaLaboralListadoDto;
        }

        #region Metodos Privados

        /// <summary>
        /// Returns the payslips whose pay period id is in the given list, through the payslip
        /// repository.
        /// </summary>
        private List<Nomina> ObtenerDatosInformeNominasAsn(List<int> listaPeriodoPagoId)
        {
            var specification = new DirectSpecification<Nomina>(x =>
                listaPeriodoPagoId.Contains(x.PeriodoPago.Id));
            return _nominaRepository.Query(specification);
        }

        /// <summary>
        /// Loads departments whose id is in the given list.
        /// </summary>
        private List<Departamento> ObtenerDepartamentoString(List<int> listaIdDepartamento)
        {
            var specification = new DirectSpecification<Departamento>(x => listaIdDepartamento.Contains(x.Id));

            return _departamentoRepository.Query(specification);
        }

        /// <summary>
        /// Loads work centres by id. The company listings map the result into CentroListadoDto
        /// entries.
        /// </summary>
        private List<CentroTrabajo> ObtenerCentrosString(List<int> listaIdCentro)
        {
            var specification = new DirectSpecification<CentroTrabajo>(x => listaIdCentro.Contains(x.Id));

            return _centroTrabajoRepository.Query(specification);
        }

        #endregion
    }
}
