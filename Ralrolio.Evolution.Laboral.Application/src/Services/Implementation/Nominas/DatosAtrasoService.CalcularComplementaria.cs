/*
 * Builds an arrears complementary payslip from a base payslip and a list of arrears periods. A
 * duplicate of the base payslip is adjusted once per period. Amount-based payslips get the arrears
 * added onto their salary amounts and the total recomputed, while day-based payslips get per-day
 * entries copied from the matching monthly payslip. The worker's complementary concepts from the
 * repository then decide which extra pays and payroll concepts are added or removed, and
 * pension-plan concepts are rescaled. The base class computes the company breakdown, using
 * ImporteBaseParaDesgloseEmpresa as its base, and the receipt totals summed from its details feed
 * the periodification service.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        /// <summary>
        /// Concept code searched among the copied employee concepts when the calculation is
        /// prorated per monthly payment, where its amount is set to zero. First() there throws if
        /// no concept has this code.
        /// </summary>
        private const int MENSALIDAD_PRORRATEADA_ID = 1487;

        /// <summary>
        /// Adjustments go to the Duplicar() copy that is returned. nominaOriginal stays as the
        /// receipt's base and as the reference for extra pays and pension concepts.
        /// </summary>
        protected override Nomina CalcularComplementaria(Nomina nominaOriginal, DatosAtrasoDto datosAtrasoDto)
        {
            var nominaCalculada = (Nomina) nominaOriginal.Duplicar();
            nominaCalculada.FechaCalculo = datosAtrasoDto.Nomina;

            // The receipt gets one detail per arrears period in the loop below, and its totals are
            // only filled after CalcularDesgloseEmpresa has run.
            var reciboComplementario = new ReciboComplementario()
            {
                Nomina = datosAtrasoDto.Nomina,
                ReciboBase = nominaOriginal,
                Comentarios = datosAtrasoDto.Comentario,
                FechaCreacion = DateTime.Now,
								EstructuraCoste =  nominaCalculada.EstructuraCoste,
								CobroPreferente = nominaCalculada.CobroPreferente
            };
            // First() throws InvalidOperationException when no salary matches the month. The
            // chosen salary receives the day counts in day-based mode and gives the month of every
            // new extra pay.
            var sueldoNomina = nominaCalculada.Sueldos.First(x => ((Sueldo) x).FechaInicio.Month == ((Sueldo) nominaCalculada).FechaInicio.Month);

            nominaCalculada.CodigoMensualidad = "420";
            nominaCalculada.TieneComplementaria = true;
            // The duplicate is flagged as a complementary payslip with a zero distribution
            // percentage before any period is applied.
            nominaCalculada.PorcentajeReparto = 0;

            foreach (var atrasoDto in datosAtrasoDto.Atrasos)
            {
                // A detail is added for every period in both calculation modes, so the receipt has
                // as many details as datosAtrasoDto.Atrasos has entries.
                reciboComplementario.Detalles.Add(new ReciboComplementarioDetalle
                {
                    IntervaloDesde = atrasoDto.Desde,
                    IntervaloHasta = atrasoDto.Hasta,
                    IntervaloComentario = atrasoDto.Comentario
                });

                // Amount-based payslips add each period's arrears onto the running amounts.
                // Day-based payslips rebuild the days instead.
                if (!CalculaPorDias(nominaCalculada))
                {
                    // Each amount builds on the running value, so the arrears of every period add
                    // up.
                    nominaCalculada.SueldoBaseNomina.Importe = nominaCalculada.SueldoBaseNomina.Importe +
                                                               (atrasoDto.SueldoBase ?? 0);
                    nominaCalculada.ComplementoPuestoNomina.Importe = nominaCalculada.ComplementoPuestoNomina.Importe +
                                                                      (atrasoDto.ComplementoPuesto ?? 0);
                    nominaCalculada.PlusConvenioNomina.Importe = nominaCalculada.PlusConvenioNomina.Importe +
                                                                 (atrasoDto.AntiguedadPagaExtra ?? 0);
                    // This assignment adds PluriEmpleo onto the ComplementoPuesto value set two
                    // statements above.
                    nominaCalculada.ComplementoPuestoNomina.Importe = nominaCalculada.ComplementoPuestoNomina.Importe +
                                                                      (atrasoDto.PluriEmpleo ?? 0);

                    // Takes the first concept whose description contains the fragment, and if
                    // there is none the amount is left alone. A concept with a null Descripcion
                    // makes Contains throw NullReferenceException.
                    var antiguedadPE =
                        nominaCalculada.ConceptosSalariales.FirstOrDefault(x => x.Descripcion.Contains("euadelant"));
                    if (antiguedadPE != null)
                    {
                        antiguedadPE.Importe = antiguedadPE.Importe + (atrasoDto.AntiguedadPagaExtra ?? 0);
                    }

                    // The total is recomputed after each period, so the negative check applies to
                    // the running amounts up to that period. Throwing aborts the whole calculation
                    // and nothing is returned.
                    nominaCalculada.CalcularImporteTotalAlIniciar();
                    if (nominaCalculada.ImporteTotalNomina < 0)
                    {
                        throw new LaboralApplicationEvolutionException("El importe total de la nómina no puede ser negativo.");
                    }
                }
                else
                {
                    // The day count includes both ends: Desde 1 March and Hasta 31 March give 30 +
                    // 1 = 31. Both dates must have values, because .Value throws otherwise. Each
                    // period overwrites the count, so the last period's count is the one that
                    // stays.
                    sueldoNomina.DiasNatural = (short)((atrasoDto.Hasta.Value - atrasoDto.Desde.Value).Days + 1);

                    // The returned list is only used below for the full-month flag. The per-day
                    // entries also carry their monthly payslip and copied concepts.
                    var listDetalleAtraso = this.TratarDetalleDiasTipo(nominaCalculada, atrasoDto);

                    // Every entry copies the period's IncluyeMesCompleto, so this is true only
                    // when that flag is true and the period has at least one day. Later periods
                    // overwrite it.
                    sueldoNomina.IncluyeMesCompleto = listDetalleAtraso.Any(x => x.IncluyeMesCompleto == true);
                }
            }
						
						// Añadir conceptos que tenga el trabajador y no estén en la nómina base
						var conceptos = this.conceptoSalarialTrabajadorRepository.ObtenerPorTrabajador(nominaCalculada.IdTrabajador, TipoConcepto.Conceptocomplementaria);

            // True when at least one worker concept has no extra pay with the same code in the
            // base payslip. Those concepts are added as new extra pays.
            if (conceptos.Any(x => !nominaOriginal.ListPagaExtra.Exists(c => c.CodigoConceptoPagaExtra == x.ConceptoSalarialMaestro.Codigo.ToString()))) // pagas extra
						{
              var conceptosPagasExtra = conceptos.Where(x =>
                        !nominaOriginal.ListPagaExtra.Exists(c => c.CodigoConceptoPagaExtra == x.ConceptoSalarialMaestro.Codigo.ToString()))
                    .ToList();
                   foreach (var concepto in conceptosPagasExtra)
                   {
                     var pagaExtra = new ReciboPagaExtra();
                     pagaExtra.CodigoConceptoSalarialTrabajador = concepto.Id;
                     // The percentage is the concept amount relative to its master base amount,
                     // rounded to two decimals: 150 / 600 * 100 = 25.00.
                     pagaExtra.PorcentajePagaExtra =
                         Math.Round(
                             (concepto.Importe / concepto.ConceptoSalarialMaestro.ImporteBase) * 100,
                             2, MidpointRounding.AwayFromZero);
                     pagaExtra.Mes = sueldoNomina.FechaInicio.Month;
                     pagaExtra.IdTrabajador = nominaOriginal.IdTrabajador;
                     // Start and end are the same date, the first day of that month in the base
                     // payslip's year. A null Mes falls back to January.
                     pagaExtra.FechaInicio = pagaExtra.FechaFin =
                         new DateTime(nominaOriginal.FechaNomina.Year, pagaExtra.Mes ?? 1, 1);
                     pagaExtra.Importe = concepto.Importe;
                     // Ends up 0 (default) when the master has no extra-pay code or the code is
                     // not a valid integer.
                     pagaExtra.CodigoPagaExtra =
                         concepto.ConceptoSalarialMaestro?.CodigoPagaExtra != null &&
                         int.TryParse(concepto.ConceptoSalarialMaestro.CodigoPagaExtra, out var cpe)
                             ? cpe
                             : default;
                     pagaExtra.CodigoConceptoPagaExtra = concepto.ConceptoSalarialMaestro.Codigo.ToString();
                     pagaExtra.Descripcion = concepto.Descripcion;
                     pagaExtra.ImporteBase = concepto.ConceptoSalarialMaestro.ImporteBase;
                     nominaCalculada.ListPagaExtra.Add(pagaExtra);
                   }
                }

            ///logica planes de pensiones

            // añadir el concepto plan de pensones
            var conceptoFinalmente = ((Concepto)nominaOriginal.ConceptosSalariales[0]).Codigo;

            // Pension concepts are matched by the code of the first element of the base payslip's
            // ConceptosSalariales. This query and the next are lazy and are evaluated when
            // enumerated.
            var conceptosCalculadosPlanPensiones = nominaCalculada.ConceptosSalarialesNomina.Where(x => x.Codigo == conceptoFinalmente);

            // Only non-manual concepts of the base payslip count as originals.
            var conceptosOriginalesPlanPensiones = nominaOriginal.ConceptosSalarialesNomina.Where(x => x.Codigo == conceptoFinalmente && ((ConceptoSalarialNomina)x).Manual == false);

            if (conceptosCalculadosPlanPensiones.Any())
            {
                foreach (var conceptoCalculado in conceptosCalculadosPlanPensiones)
                {
                    // The same original non-manual concept is used for every calculated match. If
                    // there is none, the calculated concept is left as it is.
                    var conceptoOriginal = conceptosOriginalesPlanPensiones.FirstOrDefault();
                    if (conceptoOriginal == null)
                    {
                        continue;
                    }

                    decimal importeConceptoOriginal = conceptoOriginal.Importe;

                    // The result is calculated minus original plus half the original, rounded:
                    // calculated 120 and original 100 give 120 - 100 + 50 = 70.
                    decimal proporcion = (decimal)0.50;

                    ((ConceptoSalarialNomina)conceptoCalculado).Importe -= ((ConceptoSalarialNomina)conceptoOriginal).Importe;

                    ((ConceptoSalarialNomina)conceptoCalculado).Importe += Math.Round(importeConceptoOriginal * proporcion, 2, MidpointRounding.AwayFromZero);

                }
            }

						// Eliminar conceptos históricos que no estén en persona
						if (conceptos.Any(x => nominaOriginal.ListPagaExtra.Exists(c => c.CodigoConceptoPagaExtra == x.ConceptoSalarialMaestro.Codigo.ToString()))) // pagas extra
            {
							// Runs only when some worker concept matches an extra pay of the base
							// payslip. It drops the calculated extra pays whose code matches no
							// worker concept.
							var conceptosPagasExtraAnterioresARetirar =
							nominaCalculada.ListPagaExtra.Where(x =>
											!conceptos.Any(c => c.ConceptoSalarialMaestro.Codigo.ToString() == x.CodigoConceptoPagaExtra));
							// Materialising with ToList before removing avoids changing
							// ListPagaExtra while the lazy Where is still enumerating it, which
							// would throw.
							var conceptosPagasExtraRetirados = conceptosPagasExtraAnterioresARetirar.ToList(); 
							foreach(var item in conceptosPagasExtraRetirados) {                    
								nominaCalculada.ListPagaExtra.Remove(item);
							}
						}
						// Applies the same pruning to payroll concepts when some worker concept
						// matches one in the base payslip. Otherwise every employee concept is
						// halved, for example 80 becomes 40.
						if (conceptos.Any(x => nominaOriginal.ConceptosSalariales.Exists(c => c.Codigo == x.ConceptoSalarialMaestro.Codigo.ToString()))) // cosas de nómina
            {
							var conceptosNominaAnterioresARetirar =
							nominaCalculada.ConceptosSalariales.Where(x =>
											!conceptos.Any(c => c.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo));
							var conceptosNominaRetirados = conceptosNominaAnterioresARetirar.ToList(); 
							foreach(var item in conceptosNominaRetirados) {                    
								nominaCalculada.ConceptosSalariales.Remove(item);   
							}
						}
						else { //plan pensiones de empleado
							nominaCalculada.ConceptosEmpleado.ToList().ForEach(x => { x.Importe = x.Importe * (decimal)0.5; });	
						}
            ///fin logica planes de pensiones

						base.CalcularDesgloseEmpresa(reciboComplementario, nominaCalculada);

            // Details with no complementary amount count as 0 in both sums.
            reciboComplementario.ImporteEmpleado =
                reciboComplementario.Detalles.Sum(x => x.ImporteComplementarioEmpleado.GetValueOrDefault());
            reciboComplementario.ImporteEmpresa =
                reciboComplementario.Detalles.Sum(x => x.ImporteComplementarioEmpresa.GetValueOrDefault());
            // The payslip total and the complementary amount both take the employee sum, not the
            // company sum.
            nominaCalculada.ImporteTotalNomina = reciboComplementario.ImporteEmpleado;
            reciboComplementario.ImporteComplementario = reciboComplementario.ImporteEmpleado;

            // Each detail's employee amount is spread over its interval. The window runs from one
            // month before the base payslip's liquidation start, whose .Value throws if null, to
            // the calculated liquidation end.
            this.periodificadorService.CalcularPeriodificador(
                reciboComplementario.Detalles.Select(x => new ImportesPeriodificadorDto
                {
                    Importe = x.ImporteComplementarioEmpleado,
                    FechaDesde = x.IntervaloDesde,
                    FechaHasta = x.IntervaloHasta
                }),
                nominaCalculada.ConceptosEmpleado, nominaOriginal.FechaInicioLiquidacion.Value.AddMonths(-1),
                nominaCalculada.FechaFinLiquidacion);

            nominaCalculada.ComplementariaPorVariable = true;
            nominaCalculada.ReciboComplementario = reciboComplementario;
            // The final rounding to two decimals comes after periodification, so any amounts it
            // leaves on employee concepts are rounded too.
            nominaCalculada.ConceptosEmpleado.ToList().ForEach(x => { x.Importe = Math.Round(x.Importe, 2, MidpointRounding.AwayFromZero); });
            return nominaCalculada;
        }

        /// <summary>
        /// Both Dias and DiasProrrateadoPorMensualidad take the day-based path, and any other type
        /// adds amounts.
        /// </summary>
        private bool CalculaPorDias(Nomina nomina) => nomina.TipoCalculo == TipoCalculo.Dias
                                                      || nomina.TipoCalculo == TipoCalculo.DiasProrrateadoPorMensualidad;

        /// <summary>
        /// Produces one entry per calendar day from Desde to Hasta inclusive. Each entry is linked
        /// to the monthly payslip of the same month and gets its concepts from that payslip's day
        /// of the same type.
        /// </summary>
        private IEnumerable<DiasTipoNomina> TratarDetalleDiasTipo(Nomina nomina, AtrasoDto atrasoDto)
        {
            var listDetalleAtraso = new List<DiasTipoNomina>();
            for (var dia = 0; atrasoDto.Desde.Value.AddDays(dia) <= atrasoDto.Hasta.Value; dia++)
            {
                // SingleOrDefault throws if more than one range covers the day. If no range covers
                // it, tipoDia is null and reading TipoDia below throws, so the ranges must cover
                // every day exactly once.
                var tipoDia =
                    atrasoDto.TipoDias.SingleOrDefault(
                        x => x.InicioRango <= atrasoDto.Desde.Value.AddDays(dia) &&
                             (x.FinRango == null || x.FinRango >= atrasoDto.Desde.Value.AddDays(dia)));

                // Working days (Habil) are stored as natural days, and that mapped type is also
                // the one looked up in the monthly payslip.
                var diaComplementaria = new DiasTipoNomina
                {
                    Fecha = atrasoDto.Desde.Value.AddDays(dia),
                    Periodificar = false,
                    TipoDia = tipoDia.TipoDia == TipoDia.Habil ? TipoDia.Natural : tipoDia.TipoDia,
                    Importe = 0,
                    Horas = atrasoDto.Horas ?? 0,
                    IncluyeMesCompleto = atrasoDto.IncluyeMesCompleto == true
                };

                // The match compares the month only, not the year. The result must not be null,
                // because its DiasTipoNominaItems are read next.
                var nominaMensual = nomina.NominasMensuales.FirstOrDefault(x => x.FechaNomina.Month == atrasoDto.Desde.Value.AddDays(dia).Month);
                diaComplementaria.NominaMensual = nominaMensual;

                // Passing whether the payslip is prorated per monthly payment decides whether the
                // prorated concept is zeroed in the copy.
                this.CopiarValoresPropiosEntreDias(diaComplementaria, nominaMensual.DiasTipoNominaItems.FirstOrDefault(x => x.TipoDia == diaComplementaria.TipoDia),
                nomina.TipoCalculo == TipoCalculo.DiasProrrateadoPorMensualidad);

                listDetalleAtraso.Add(diaComplementaria);

            }

            return listDetalleAtraso;
        }

        private void CopiarValoresPropiosEntreDias(DiasTipoNomina diaNuevo, DiasTipoNomina diaOriginal, bool prorrateado)
        {
            // The new day's contribution base takes the original day's Importe. This is the
            // BaseCotizacion later summed by ImporteBaseParaDesgloseEmpresa.
            diaNuevo.BaseCotizacion = diaOriginal.Importe;

            // New concept objects are created, so changing the copied day leaves the monthly
            // payslip's own lists untouched. This also applies to the company and withholding
            // lists below.
            diaNuevo.ConceptosEmpleado = diaOriginal.ConceptosEmpleado.Select(
                    x => new DiasTipoConceptoPropio
                    {
                        Importe = x.Importe,
                        Descripcion = x.Descripcion,
                        Formula = x.Formula,
                        Codigo = x.Codigo,
                        FormulaTexto = x.FormulaTexto
                    })
                .ToList();

            diaNuevo.ConceptosEmpresa = diaOriginal.ConceptosEmpresa.Select(
                    x => new DiasTipoConceptoPropio
                    {
                        Importe = x.Importe,
                        Descripcion = x.Descripcion,
                        Formula = x.Formula,
                        Codigo = x.Codigo,
                        FormulaTexto = x.FormulaTexto
                    })
                .ToList();

            diaNuevo.ConceptosRetencionEmpleado = diaOriginal.ConceptosRetencionEmpleado.Select(
                    x => new DiasTipoRetencionPropio
                    {
                        Importe = x.Importe,
                        Descripcion = x.Descripcion,
                        Formula = x.Formula,
                        Codigo = x.Codigo,
                        FormulaTexto = x.FormulaTexto
                    })
                .ToList();

            if (prorrateado)
            {
                diaNuevo.ConceptosEmpleado.First(x => x.Codigo == MENSALIDAD_PRORRATEADA_ID).Importe = 0;
            }
        }

        /// <summary>
        /// Provides the base amount the base class uses for the company breakdown of the
        /// complementary payslip.
        /// </summary>
        protected override decimal ImporteBaseParaDesgloseEmpresa(Nomina nomina)
        {
            if (this.CalculaPorDias(nomina))
            {
                // In day-based mode, the BaseCotizacion of the day items flagged as full month is
                // summed across all monthly payslips, with null counting as 0.
                return nomina.NominasMensuales.SelectMany(x => x.DiasTipoNominaItems)
                    .Where(x => x.IncluyeMesCompleto == true)
                    .Sum(x => x.BaseCotizacion ?? 0);
            }

            var conceptos = this.conceptoSalarialTrabajadorRepository.ObtenerPorTrabajador(nomina.IdTrabajador, TipoConcepto.Conceptocomplementaria);

            // Otherwise the base is the first salary's contribution base (null as 0) plus the sum
            // of the worker's complementary concepts. First() throws when there are no salaries.
            return (nomina.Sueldos.First().BaseCotizacion ?? 0) + conceptos.Sum(x => x.Importe);
        }
    }
}
