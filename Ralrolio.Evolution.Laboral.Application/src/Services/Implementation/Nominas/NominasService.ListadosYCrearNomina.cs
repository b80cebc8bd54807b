/*
 * Produces two listings per employee record, contribution bases and days, and gross, deductions
 * and net, one line per stored payslip, and also wraps the payslip calculation service to create
 * payslips. Both listings read payslips from the repository filtered by record id and map each one
 * to a DTO. Payslip creation calls CalculoNominaService.CalcularNomina and throws when no payslip
 * comes back. When the service raises TrabajadorTieneMasDeUnaFichaActivaException, CrearNomina
 * calls CrearNominasParaUnPeriodo, which splits the period across the worker's records by their
 * start and end dates and calculates one payslip per record. When guardar is set, CrearFichero
 * receives the payslip together with its projected DTO.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    using Core.Application;
    using Core.Application.Dto;
    using Dto.Nominas;
    using Core.Infraestructure.Utils;
    using Evolution.Laboral.Domain.Business.Interfaces;
    using Evolution.Laboral.Domain.Calculos;
    using Evolution.Laboral.Domain.Entities.Nominas;
    using Evolution.Laboral.Domain.Entities.Trabajadores;
    using Evolution.Laboral.Domain.Exceptions.Trabajadores;
    using Evolution.Laboral.Domain.Exceptions.Nominas;
    using Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evolution.Laboral.Application.Dto.Listados;

    public partial class NominasService : BaseService<Nomina, NominaDto>, Interfaces.Nominas.INominasService
    {
        /// <summary>
        /// Returns one contribution line per payslip of the record. The payslips are read oldest
        /// first, but the final result is reordered newest period first.
        /// </summary>
        public IList<CotizacionTrabajadorListadoDto> GetListadoCotizaciones(int idFicha)
        {
            IList< CotizacionTrabajadorListadoDto> cotizacionesNominas = new List<CotizacionTrabajadorListadoDto>();
            
            var nominas = RepositoryFactory.GetAll<Nomina>().Where(x => x.Ficha.Id == idFicha).OrderBy(x => x.FechaInicio).ToList();
            
            foreach (Nomina nomina in nominas)
            {
                var cotizacion = new CotizacionTrabajadorListadoDto();

                cotizacion.Periodo = nomina.FechaInicio;
                cotizacion.DiasDevengados = nomina.DiasDevengados;
                cotizacion.DiasCotizados = nomina.DiasCotizados;
                cotizacion.DiasIT = nomina.DiasCotizadosIT;
                // Each of these four day counts sums DiasBaja over the IT periods of one situation
                // type. An empty or unmatched list gives 0.
                cotizacion.DiasEnfermedad = nomina.DatosCalculoNomina.ImportesPeriodoIT.Where(x => x.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral).Select(y => y.DiasBaja).ToList().Sum();
                cotizacion.DiasAccidente = nomina.DatosCalculoNomina.ImportesPeriodoIT.Where(x => x.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral).Select(y => y.DiasBaja).ToList().Sum();
                cotizacion.DiasMaternidad = nomina.DatosCalculoNomina.ImportesPeriodoIT.Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad).Select(y => y.DiasBaja).ToList().Sum();
                cotizacion.DiasRiesgoEmbarazo = nomina.DatosCalculoNomina.ImportesPeriodoIT.Where(x => x.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo).Select(y => y.DiasBaja).ToList().Sum();
                cotizacion.DiasRegularizacionEmpleoParcial = nomina.DatosCalculoNomina.DiasEreParcial;
                cotizacion.DiasRegularizacionEmpleoTotal = nomina.DatosCalculoNomina.DiasEreTotal;
                cotizacion.BaseSeguridadSocial = nomina.BCC;
                cotizacion.BaseAccidentes = nomina.BCP;
                // Both IT bases are nullable and read with .Value, so a payslip without them
                // throws InvalidOperationException here.
                cotizacion.BaseITSeguridadSocial = nomina.BCCIncapacidadTemporal.Value;
                cotizacion.BaseITAccidentes = nomina.BCPIncapacidadTemporal.Value;
                cotizacion.BaseHorasExtras = nomina.DatosCalculoNomina.BaseHorasExtra;
                cotizacion.BaseHorasExtrasEstructurales = nomina.DatosCalculoNomina.BaseHorasExtraEstructurales;
                // Only payslips with a final-settlement receipt fill the two holiday bases. Each
                // one sums Base over the company contributions with the given code. When none
                // match, the property keeps its default.
                if (nomina.ReciboFiniquito != null)
                {
                    var e = nomina.ReciboFiniquito.AportacionesEmpresa.Where(cs => cs.Codigo.Equals("609"));
                    if(e.Count() > 0) cotizacion.BaseSeguridadSocialVacaciones = e.Sum(cs => cs.Base);
                                
                    e = nomina.ReciboFiniquito.AportacionesEmpresa.Where(cs => cs.Codigo.Equals("612"));
                    if (e.Count() > 0) cotizacion.BaseAccidenteTrabajoVacaciones = e.Sum(cs => cs.Base);
                            
                }
                // Bonuses are taken by position, only the first five. Missing positions give 0, so
                // a payslip with two bonuses fills slots 1 and 2 and leaves 3 to 5 at 0.
                cotizacion.ImporteBonificacion1 = nomina.Bonificaciones.ElementAtOrDefault(0)==null?0 : nomina.Bonificaciones.ElementAtOrDefault(0).Importe;
                cotizacion.ImporteBonificacion2 = nomina.Bonificaciones.ElementAtOrDefault(1) == null ? 0 : nomina.Bonificaciones.ElementAtOrDefault(1).Importe;
                cotizacion.ImporteBonificacion3 = nomina.Bonificaciones.ElementAtOrDefault(2) == null ? 0 : nomina.Bonificaciones.ElementAtOrDefault(2).Importe;
                cotizacion.ImporteBonificacion4 = nomina.Bonificaciones.ElementAtOrDefault(3) == null ? 0 : nomina.Bonificaciones.ElementAtOrDefault(3).Importe;
                cotizacion.ImporteBonificacion5 = nomina.Bonificaciones.ElementAtOrDefault(4) == null ? 0 : nomina.Bonificaciones.ElementAtOrDefault(4).Importe;
                // Each daily base divides a monthly base from the calculation data by its
                // contributed days. For example, a BCC of 1500 over 30 days gives 50. Zero days
                // give 0 instead of dividing.
                cotizacion.BaseReguladoraDiariaEnfermedad = nomina.DatosCalculoNomina.DiasCotizados == 0 ? 0 : nomina.DatosCalculoNomina.BCC / nomina.DatosCalculoNomina.DiasCotizados;
                cotizacion.BaseReguladoraDiariaAccidentes = nomina.DatosCalculoNomina.DiasCotizados == 0 ? 0 : nomina.DatosCalculoNomina.BCP / nomina.DatosCalculoNomina.DiasCotizados;
                cotizacion.BaseReguladoraDiariaHorasExtra = nomina.DatosCalculoNomina.DiasCotizados == 0 ? 0 : nomina.DatosCalculoNomina.BaseHorasExtra / nomina.DatosCalculoNomina.DiasCotizados;

                cotizacionesNominas.Add(cotizacion);
            }
            return cotizacionesNominas.OrderByDescending(r => r.Periodo).ToList();
        }

        /// <summary>
        /// One line per payslip of the employee record, newest period first: the payslip's and
        /// its separate extra-pay receipts' gross and net apart, and their social-security, IRPF
        /// and other deductions as the payslip concepts classify them.
        /// </summary>
        public IList<SueldoTrabajadorListadoDto> GetListadoSueldos(int idFicha)
        {
            var sueldos = new List<SueldoTrabajadorListadoDto>();

            // Unlike the contribution listing, this query is already ordered newest first and the
            // list is returned in that order.
            foreach (Nomina nomina in RepositoryFactory.GetAll<Nomina>().Where(x => x.Ficha.Id == idFicha).OrderByDescending(x => x.FechaInicio).ToList())
            {
                // A payslip without extra-pay receipts is treated as having none, so the extra-pay
                // sums below come out as 0.
                var recibos = nomina.RecibosPagaExtra ?? new List<ReciboPagaExtra>();
                // Deductions are classified over the payslip's own concepts plus the receipts'
                // concepts. From the receipts, only those of type ConceptoSalarialNomina are kept.
                var conceptos = nomina.ConceptosSalariales.Concat(recibos.SelectMany(x => x.Conceptos.OfType<ConceptoSalarialNomina>())).ToList();
                // A concept counts as a social-security deduction if it carries any one of the
                // five contribution flags.
                var descuentosSS = conceptos.Where(x => x.EsContingenciaComun || x.EsDesempleo || x.EsFormacionProfesional || x.EsFuerzaMayorOEstructural || x.EsNoEstructural).Sum(x => x.Deduccion);
                var descuentosIRPF = conceptos.Where(x => x.EsIrpf).Sum(x => x.Deduccion);

                // Otros is whatever remains of the combined payslip and receipt deductions once SS
                // and IRPF are removed. For example, 300 in total with 100 SS and 150 IRPF leaves
                // 50. The period is shown as a month/year string.
                sueldos.Add(new SueldoTrabajadorListadoDto
                {
                    Periodo = nomina.FechaInicio.ToString("MM/yyyy"),
                    BrutoNomina = nomina.TotalDevengos,
                    BrutoPagaExtra = recibos.Sum(x => x.TotalDevengos),
                    DescuentosSS = descuentosSS,
                    DescuentosIRPF = descuentosIRPF,
                    DescuentosOtros = nomina.TotalDeducciones + recibos.Sum(x => x.TotalDeducciones) - descuentosSS - descuentosIRPF,
                    NetoNomina = nomina.LiquidoPercibir,
                    NetoPagaExtra = recibos.Sum(x => x.LiquidoPercibir)
                });
            }

            return sueldos;
        }

        /// <summary>
        /// Calculates one payslip through the calculation service, passing the arguments in that
        /// service's order, which puts calculoFiniquito before guardar. The multiple-active-records
        /// exception is not caught here and reaches the caller. Saving also writes the file from a
        /// freshly projected DTO.
        /// </summary>
        private Nomina CalcularNomina(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, bool guardar = true, bool shouldThrowException = true, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false, bool recalcularPagaExtra = true, IList<Nomina> nominasSimuladas=null, bool mantenerPorcentajeIRPF=false)
        {
                Nomina nomina = this.CalculoNominaService.CalcularNomina(trabajador, fechaInicio,
                     fechaFin, calculoFiniquito, guardar, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349,
                     simulacionIRPF, recalcularPagaExtra, nominasSimuladas, mantenerPorcentajeIrpf: mantenerPorcentajeIRPF);

                if (nomina == null)
                {
                    throw new InvalidOperationException("No se pudo generar la nomina");
                }

                if(guardar) CrearFichero(nomina, nomina.ProjectedAs<NominaDto>(TypeAdapter));

                return nomina;
        }

        /// <summary>
        /// Requires a worker and returns the payslip as a DTO. If the worker has several active
        /// records, the payslip comes from the per-record split instead of a single calculation.
        /// </summary>
        private NominaDto CrearNomina(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, bool recalcularPagaExtra = true, bool mantenenerPorcentajeIRPF=false)
        {
            if (trabajador == null)
            {
                throw new ArgumentNullException("trabajador");
            }
            
            Nomina nomina = null;

            try
            {
                nomina = this.CalculoNominaService.CalcularNomina(trabajador, fechaInicio,
                    fechaFin, calculoFiniquito, guardar, shouldThrowException,
                    recalcularPagaExtra: recalcularPagaExtra, mantenerPorcentajeIrpf: mantenenerPorcentajeIRPF);
            }
            catch (TrabajadorTieneMasDeUnaFichaActivaException ex)
            {
                var nominasDelPeriodo = CrearNominasParaUnPeriodo(ex, trabajador, fechaInicio, fechaFin, guardar: guardar, shouldThrowException: shouldThrowException, recalcularPagaExtra: recalcularPagaExtra, mantenerPorcentajeIrpf: mantenenerPorcentajeIRPF);

                // Only the first calculated payslip is kept, which is the one for the earliest
                // record that produced a result. An empty split leaves the payslip null, and the
                // check below then throws.
                nomina = nominasDelPeriodo.FirstOrDefault();
            }
           
            if (nomina == null)
            {
                throw new InvalidOperationException("No se pudo generar la nomina");
            }

            // The DTO is projected once and used both for the file and for the return value.
            var nominaDto = nomina.ProjectedAs<NominaDto>(TypeAdapter);
            if (guardar) CrearFichero(nomina, nominaDto);
          
            return nominaDto;
        }

        /// <summary>
        /// Calculates one payslip per record carried by the exception, each over the part of the
        /// requested period that the record covers. Null results are dropped.
        /// </summary>
        private IList<Nomina> CrearNominasParaUnPeriodo(TrabajadorTieneMasDeUnaFichaActivaException ex, Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, bool guardar = true, bool shouldThrowException = true, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false, bool recalcularPagaExtra = true, IList<Nomina> nominasSimuladas = null, bool mantenerPorcentajeIrpf = false)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            var nominas = new List<Nomina>();

            // Records are walked in order of their start date. When nothing is saved, only records
            // active within the period are kept.
            var fichas = ex.Fichas.OrderBy(x => x.DatosContrato.FechaAlta).ToList();
            if (!guardar) fichas = fichas.Where(x => x.EstaActiva(fechaInicio, fechaFin)).ToList();

            var currentFechaInicio = fechaInicio;
            var currentFechaFin = fechaFin;

            var currentIndice = 0;

            // The body runs before the count check, so at least one record must remain after the
            // filter, otherwise indexing at 0 fails.
            do
            {
                var ficha = fichas[currentIndice];

                var fechaAltaFicha = ficha.DatosContrato.FechaAlta;
                // The start only ever moves forward and carries over from one record to the next.
                // For 1–31 March with record A running 1 Feb to 10 Mar and record B starting 11
                // Mar, A gets 1–10 and B gets 11–31.
                if (fechaAltaFicha > currentFechaInicio)
                {
                    currentFechaInicio = fechaAltaFicha.Value;
                }

                // The end is reset to the requested end for each record, then clipped to that
                // record's end date if it falls earlier.
                currentFechaFin = fechaFin;
                var fechaBajaFicha = ficha.DatosContrato.FechaBaja;
                if (fechaBajaFicha != null)
                {
                    var fechaBajaFichaValue = fechaBajaFicha.Value;
                    if (fechaBajaFichaValue < fechaFin)
                    {
                        currentFechaFin = fechaBajaFichaValue;
                    }
                }

                // The dates are widened to whole days. The IRPF percentage flag is passed as false
                // whatever the caller asked for.
                var nomina = this.CalculoNominaService.CalcularNomina(trabajador, currentFechaInicio.StartOfDay(),
                    currentFechaFin.EndOfDay(), calculoFiniquito, guardar, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349,
                    simulacionIRPF, recalcularPagaExtra, nominasSimuladas, mantenerPorcentajeIrpf: false);

                if (nomina != null)
                {
                    nominas.Add(nomina);
                }
                currentIndice++;
            } while (currentIndice < fichas.Count());

            return nominas;
        }
    }
}
