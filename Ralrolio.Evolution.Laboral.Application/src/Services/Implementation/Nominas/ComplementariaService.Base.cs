/*
 * Computes the contribution side of complementary payrolls, meaning arrears and bonuses applied to
 * earlier payslips, on top of BaseService. For each arrear, GetBCCAlta and GetBCPAlta turn its
 * taxable gross into the extra common and professional bases left under the month's minimum and
 * maximum. GetBCCIT and GetBCPIT add the base owed on incapacity days by comparing a regulating
 * daily base, rebuilt from earlier payslips, arrears, bonuses and tramos, with the one already
 * used. GetDtoCC, GetDtoCP and CalcularConceptosSolidaridad append the resulting deduction or
 * employer concepts to the arrear's calculation. CalcularCotizacionAdicionalSolidaridad writes
 * onto the arrear the excess tramo values that the solidarity concepts read, so it has to run
 * before GetDtoCC. The arrear DTO and its Calculo are shared state that these methods change in
 * place.
 */
#region Usings

using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Usings

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Apart from SaveOrUpdate, the methods below do not use the type arguments; they work on
    /// payslips, arrears and simulated calculations passed in by callers.
    /// </summary>
    public abstract class ComplementariaService<TEntity, TDto, TListDto> : BaseService<TEntity, TDto, TListDto> where TEntity : Entity where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        #region Propiedades

        /// <summary>
        /// Backing field for CalculoImportesCostesNominaHelper; it stays null until the property is
        /// first read.
        /// </summary>
        private CalculoImportesCostesNominaHelper calculoImportesCostesNominaHelper;
        /// <summary>
        /// Obtiene o establece el objeto de nominasService.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas.INominasService NominasService
        {
            // Set by the constructor; the regulating-base methods use it to load the worker's
            // payslips inside the BRD window.
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el objeto de calculoNominasService.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Business.Interfaces.ICalculoNominasService CalculoNominasService
        {
            get;
            set;
        }
        /// <summary>
        /// Obtiene o establece el objeto de conceptosCalculadosService.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Business.Interfaces.IConceptosCalculadosService ConceptosCalculadosService
        {
            // Used to fetch the master solidarity surcharge concepts when the payslip does not
            // already carry codes 432, 433 or 434.
            get;
            set;
        }
        /// <summary>
        /// Obtiene o establece el objeto de conceptosSalarialesService.
        /// </summary>
        public IConceptosSalarialesService ConceptosSalarialesService
        {
            get;
            set;
        }
        /// <summary>
        /// Helper de cálculo de importes y costes de la nómina
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Business.Helpers.CalculoImportesCostesNominaHelper CalculoImportesCostesNominaHelper
        {
            get
            {
                // The helper is created on first read and the same instance is returned
                // afterwards, so any state it holds carries over between calls on this service.
                if (calculoImportesCostesNominaHelper == null)
                {
                    calculoImportesCostesNominaHelper = new CalculoImportesCostesNominaHelper();
                }
                return calculoImportesCostesNominaHelper;
            }
        }
        #endregion Propiedades

        #region Constructores
        /// <summary>
        /// Keeps the payroll, concept and calculation services for the helpers below and hands
        /// repository, mapping, authorization and duplicate checking to BaseService.
        /// </summary>
        public ComplementariaService(IRepositoryFactory repositoryFactory,
                                     ITypeAdapter typeAdapter,
                                     IAuthorizationManager authorizacionManager,
                                     INominasService nominasService,
                                     Ralrolio.Evolution.Laboral.Domain.Business.Interfaces.ICalculoNominasService calculoNominasService,
                                     IConceptosCalculadosService conceptosCalculadosService,
                                     IConceptosSalarialesService conceptosSalarialesService,
                                     IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizacionManager, duplicateChecker)
        {
            this.CalculoNominasService = calculoNominasService;
            this.ConceptosCalculadosService = conceptosCalculadosService;
            NominasService = nominasService;
            this.ConceptosSalarialesService = conceptosSalarialesService;
        }

        #endregion Constructores

        #region Metodos

        /// <summary>
        /// Persists the entity built from the DTO and returns a new projection of that entity, so
        /// the result reflects the entity as it stands after RepositoryFactory.SaveOrUpdate returns
        /// rather than the DTO as received.
        /// </summary>
        public override TDto SaveOrUpdate(TDto dtoObject)
        {
            TEntity entity = EntityFromDto(dtoObject);

            RepositoryFactory.SaveOrUpdate(entity);

            return entity.ProjectedAs<TDto>(TypeAdapter);
        }

        /// <summary>
        /// Starts from the number of months of earlier payslips that the calculation finds for its
        /// worker record before the leave began; when AplicaRDL2_2023 holds for this variation the
        /// count is forced to 12 whatever that number was.
        /// </summary>
        protected int GetNumMesesAnterioresIT(CalculoNominaBase calculo, Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionPeriodoIT variacion)
        {
            int numMeses = calculo.GetNumMesesNominasAnterioresAlInicioDeLaBaja(calculo.Ficha);

            if (calculo.AplicaRDL2_2023(variacion))
            {
                numMeses = 12;
            }

            return numMeses;
        }

        /// <summary>
        /// Works out the date window whose bases feed the regulating base for a leave starting on
        /// fechaIncidencia. With numMeses 0 it is the incidence month itself. Otherwise it runs
        /// from the start of the month numMeses months back to the end of the month before the
        /// incidence. Example for an incidence on day 15 of month M: numMeses 1 gives the first to
        /// last day of M-1; numMeses 3 gives the first day of M-3 to the last day of M-1.
        /// </summary>
        protected static void ObtenerPeriodoBRDIncidencia(DateTime fechaIncidencia, int numMeses, Ficha ficha, out DateTime inicioMesAnterioALaIncidencia, out DateTime finMesAnteriorALaIncidencia, bool aplicaMesPrevioBajaMaternidad)
        {
            // When the maternity flag is set, both bounds move one month further back, but only if
            // numMeses is not 0. Example for day 15 of M with numMeses 1: the start becomes the
            // first day of M-2 and, through the block below, the end becomes the end of the last
            // day of M-2.
            int prevMonthOffset = aplicaMesPrevioBajaMaternidad ? -1 : 0;
            //Se añade este pequeño hack para tener claro el mes en el que se tiene que mirar para la BRD
            inicioMesAnterioALaIncidencia = numMeses == 0 ? fechaIncidencia.StartOfMonth() : fechaIncidencia.AddMonths(((numMeses * -1) + prevMonthOffset)).StartOfMonth();
            // StartOfMonth and then one day back lands on the last day of the previous month
            // whatever the day of fechaIncidencia, so months of 28 to 31 days need no special
            // case.
            finMesAnteriorALaIncidencia = numMeses == 0 ? fechaIncidencia.EndOfMonth() : fechaIncidencia.StartOfMonth().AddDays(-1).EndOfMonth();

            if (aplicaMesPrevioBajaMaternidad && numMeses != 0)
            {
                // Replaces the end just computed: one month back from the incidence, then the day
                // before that month starts, which is the last day of M-2, taken to its EndOfDay.
                finMesAnteriorALaIncidencia = fechaIncidencia.AddMonths(-1).StartOfMonth().AddDays(-1).EndOfDay();
            }

            // Only a worker record duplicated because the company was transferred gets the next
            // adjustment; any other duplication reason, or none, keeps the window as computed.
            if (ficha.RazonDuplicacion.HasValue)
            {
                if (ficha.RazonDuplicacion.Value == RazonDuplicacionEnum.EmpresaTransferida)
                {
                    //en el caso de transferencia de empresa la BRD se coge entre el inicio del mes anterior a tener en cuenta y la fecha de alta en url por si las nominas no estan agrupadas
                    if (inicioMesAnterioALaIncidencia < ficha.DatosContrato.FechaAlta.Value.StartOfDay())
                    {
                        // The start fell before the contract's FechaAlta, so it moves to the
                        // incidence month's start. Each bound is checked on its own, so either can
                        // move without the other. FechaAlta must have a value here because .Value
                        // is read.
                        inicioMesAnterioALaIncidencia = fechaIncidencia.StartOfMonth();
                    }
                    if (finMesAnteriorALaIncidencia < ficha.DatosContrato.FechaAlta.Value.StartOfDay())
                    {
                        // In the same way, the end moves to the incidence month's end when it
                        // falls before FechaAlta.
                        finMesAnteriorALaIncidencia = fechaIncidencia.EndOfMonth();
                    }
                }
            }
        }


        /// <summary>
        /// Counts the days that the regulating base is divided by. Part-time records count the
        /// calendar days spanned by each payslip, from the start of its first day to the end of its
        /// last, whatever was contributed. Other records add the payslips' DiasCotizados. Example,
        /// full-time: two payslips with 30 and 31 contributed days give 61. An empty list gives 0
        /// in both branches.
        /// </summary>
        protected decimal GetDiasNaturalesCotizadosMesesCalculados(IEnumerable<Nomina> sueldos, Ficha ficha)
        {
            if (ficha.EsCalculoTiempoParcial)
            {
                // Each payslip's span is cast to int, which drops any fraction, before the spans
                // are added.
                return sueldos.Select(x => new { fechaInicio = x.FechaInicio, fechaFin = x.FechaFin }).Sum(x => (int)x.fechaInicio.StartOfDay().TotalDays(x.fechaFin.EndOfDay()));
            }
            else
            {
                return sueldos.Sum(x => x.DiasCotizados);
            }
        }

        /// <summary>
        /// Returns true when the simulated calculation has a certified INSS accident tramo where
        /// the payslip had only an IT tramo. This is checked both on plain tramos and on part-time
        /// tramos by their TipoTramoParcial. In that case the payslip's tramos that start inside
        /// each such accident tramo are split, so the payslip is changed in place. The result is
        /// true once the condition holds, even if no tramo was found to split.
        /// </summary>
        protected bool RomperTramoEnfermedadINSS(Nomina nomina, CalculoNominaBase calculoSimulado)
        {
            bool result = false;
            // The first clause tests plain tramos and the second tests part-time tramos whose
            // partial type carries the same values; either clause alone is enough.
            if ((!nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.AccidenteInssCertificado) &&
                 nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.IT) &&
                 calculoSimulado.Nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.AccidenteInssCertificado)
                )
                ||
                (!nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.TIEMPO_PARCIAL && x.TipoTramoParcial == TipoTramoEnum.AccidenteInssCertificado) &&
                 nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.TIEMPO_PARCIAL && x.TipoTramoParcial == TipoTramoEnum.IT) &&
                 calculoSimulado.Nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.TIEMPO_PARCIAL && x.TipoTramoParcial == TipoTramoEnum.AccidenteInssCertificado)
                ))
            {
                //el periodo en el que no hay cotizacion sera el correspondiente al tramo de IT que no esta solapado con su
                //correspondiente tramo de enfermedad del inss
                foreach (var tramo in calculoSimulado.Nomina.Tramos)
                {
                    if (tramo.TipoTramo != Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.AccidenteInssCertificado &&
                        (tramo.TipoTramo != Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.TIEMPO_PARCIAL || tramo.TipoTramoParcial != Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.AccidenteInssCertificado))
                    {
                        // Skips simulated tramos that are neither a plain certified accident tramo
                        // nor a part-time one with that partial type.
                        continue;
                    }
                    // Only the first payslip tramo whose start lies in the accident tramo's range
                    // is split; others starting inside the same range stay whole.
                    var tramoITSimulado = nomina.Tramos.Where(x => x.FechaInicio.Between(tramo.FechaInicio, tramo.FechaFin)).FirstOrDefault();
                    if (tramoITSimulado != null)
                    {
                        // The cut goes at the start of the day after the accident tramo begins, so
                        // that first day stays in the original piece.
                        tramoITSimulado.Romper(tramo.FechaInicio.AddDays(1).StartOfDay(), calculoSimulado);
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// True as soon as any of the listed bases or excesses is above zero, including overtime,
        /// IT, ERE and the three solidarity excess values; when all are zero or below it returns
        /// false.
        /// </summary>
        protected bool TieneBases(Sueldo sueldo)
        {
            bool result = sueldo.BCCEnAlta.Safe() > decimal.Zero ||
                sueldo.BCPEnAlta.Safe() > decimal.Zero ||
                sueldo.DatosCalculoNomina.BaseHorasExtraNormales > decimal.Zero ||
                sueldo.DatosCalculoNomina.BaseHorasExtraEstructurales > decimal.Zero ||
                sueldo.DatosCalculoNomina.BCCIncapacidadTemporal > decimal.Zero ||
                sueldo.DatosCalculoNomina.BCPIncapacidadTemporal > decimal.Zero ||
                sueldo.BCCERE.Safe() > decimal.Zero ||
                sueldo.BCPEnAlta.Safe() > decimal.Zero ||
                sueldo.ExcesoBCCTramo1 > decimal.Zero ||
                sueldo.ExcesoBCCTramo2 > decimal.Zero ||
                sueldo.ExcesoBCCTramo3 > decimal.Zero;
            return result;
        }

        /// <summary>
        /// Copies the three solidarity excess amounts onto the earliest-starting tramo of the
        /// payslip and floors each at zero, so an excess of -12.50 is stored as 0. A null payslip,
        /// a null tramo list or an empty one leaves everything untouched. The other tramos keep
        /// whatever values they had.
        /// </summary>
        protected void SetExcesoBCCPrimerTramo(Sueldo sueldo, decimal excesoBCCTramo1, decimal excesoBCCTramo2, decimal excesoBCCTramo3)
        {
            if (sueldo != null && sueldo.Tramos != null && sueldo.Tramos.Count > 0)
            {
                // OrderBy is stable, so when two tramos share the earliest start, the one listed
                // first is chosen.
                var primerTramo = sueldo.Tramos.OrderBy(x => x.FechaInicio).FirstOrDefault();

                primerTramo.CotizacionAdicionalSolidaridadTramo1 = excesoBCCTramo1;
                primerTramo.CotizacionAdicionalSolidaridadTramo2 = excesoBCCTramo2;
                primerTramo.CotizacionAdicionalSolidaridadTramo3 = excesoBCCTramo3;

                if (primerTramo.CotizacionAdicionalSolidaridadTramo1 < 0)
                {
                    primerTramo.CotizacionAdicionalSolidaridadTramo1 = 0;
                }
                if (primerTramo.CotizacionAdicionalSolidaridadTramo2 < 0)
                {
                    primerTramo.CotizacionAdicionalSolidaridadTramo2 = 0;
                }
                if (primerTramo.CotizacionAdicionalSolidaridadTramo3 < 0)
                {
                    primerTramo.CotizacionAdicionalSolidaridadTramo3 = 0;
                }
            }
        }


        /// <summary>
        /// Devuelve el descuento prorrata de CC de una nomina, con los conceptos 400 y 430 y los de cotización adicional de solidaridad
        /// </summary>
        /// <param name="nomina">Numina a procesar</param>
        /// <param name="atraso">Complementcia a procesar (Atraso o puntual)</param>
        /// <param name="calculoSimulado">Calculo de cotización ahora si se quisiera hacer para el sueldo correspondiente</param>
        /// <returns>Desceuntos que aplican a la complementaria</returns>
        protected decimal GetDtoCC(Nomina nomina, AtrasoDto atraso, CalculoNominaBase calculoSimulado)
        {
            // The base for each concept is the arrear's CC base in alta plus its IT base when the
            // simulated calculation has an IT base for all days. Example: BCCAlta 1000 and BCCIT
            // 200 with IT present at 4.7% give 1200 × 4.7 / 100 = 56.40. The amount counts toward
            // the result in both the employer branch and the worker branch.
            decimal result = 0;
            decimal dto;
            // Only the first concept with code 400 is used, and a payslip without one adds nothing
            // for this part.
            var concepto = nomina.ConceptosSalariales.Where(x => x.Codigo == "400").FirstOrDefault();

            if (concepto != null)
            {
                // Without an IT calculation, or when its all-days IT base is 0 or below, the
                // arrear's IT base is left out of both the amount and the concept base.
                decimal ccAEvaluar = (calculoSimulado.CalculoPrestacionesIT != null && calculoSimulado.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias > 0) ? atraso.BCCIT : 0;
                dto = ((atraso.BCCAlta + ccAEvaluar) * concepto.Cantidad / 100).Redondear();
                result += dto;

                Concepto concDto = null;
                // Employer-paid contributions become an employer contribution concept on the full
                // base. Otherwise a worker deduction is built on that base minus the IT base paid
                // directly. Example: a base of 1200 with 50 paid directly gives a concept base of
                // 1150, while the amount stays 56.40.
                if (nomina.Ficha.AplicaCotizacionSeguridadSocialACargoEmpresa() || atraso.CotizacionACargoEmpresa)
                {
                    concDto = NominasFactory.CrearAportacionEmpresa(concepto.Codigo, concepto.Descripcion, atraso.BCCAlta + ccAEvaluar, concepto.Cantidad, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }
                else
                {
                    decimal bccITPagoDirecto = atraso.BCCITPagoDirecto;
                    decimal bccAltaCalc = atraso.BCCAlta + ccAEvaluar - bccITPagoDirecto;
                    concDto = NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo, concepto.Descripcion, concepto.Cantidad, bccAltaCalc, 0, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }

                // The concept is appended to the arrear's calculation, so calling this twice on
                // the same arrear adds it twice.
                atraso.Calculo.Conceptos.Add(concDto);
            }

            // The same calculation for concept 430, with its own percentage, on the same base.
            var conceptoExtra = nomina.ConceptosSalariales.Where(x => x.Codigo == "430").FirstOrDefault();
            if (conceptoExtra != null)
            {
                decimal ccAEvaluar = (calculoSimulado.CalculoPrestacionesIT != null && calculoSimulado.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias > 0) ? atraso.BCCIT : 0;
                dto = ((atraso.BCCAlta + ccAEvaluar) * conceptoExtra.Cantidad / 100).Redondear();
                result += dto;
                Concepto concDto = null;
                if (nomina.Ficha.AplicaCotizacionSeguridadSocialACargoEmpresa() || atraso.CotizacionACargoEmpresa)
                {
                    concDto = NominasFactory.CrearAportacionEmpresa(conceptoExtra.Codigo, conceptoExtra.Descripcion, atraso.BCCAlta + ccAEvaluar, conceptoExtra.Cantidad, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }
                else
                {
                    decimal bccITPagoDirecto = atraso.BCCITPagoDirecto;
                    decimal bccAltaCalc = atraso.BCCAlta + ccAEvaluar - bccITPagoDirecto;
                    concDto = NominasFactory.CrearConceptoSalarialNomina(conceptoExtra.Codigo, conceptoExtra.Descripcion, conceptoExtra.Cantidad, bccAltaCalc, 0, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }

                atraso.Calculo.Conceptos.Add(concDto);
            }

            // The solidarity part reads the arrear's excess tramo values, so they must already be
            // set by CalcularCotizacionAdicionalSolidaridad. With all three at 0 or below, it
            // returns 0 and appends nothing.
            result += CalcularConceptosSolidaridad(nomina, atraso, calculoSimulado);

            return result;
        }

        /// <summary>
        /// Adds the solidarity surcharge concepts for the three excess tramos. A tramo with no
        /// positive excess adds nothing. If the payslip already carries the tramo's concept (432,
        /// 433 or 434), its percentage is reused and the amount counts in the returned total.
        /// Otherwise the worker's concept is built from the simulated percentage. The employer's
        /// is built from the simulated percentage in both cases. Each built concept needs its
        /// percentage positive and is not added to the returned total.
        /// </summary>
        protected decimal CalcularConceptosSolidaridad(Nomina nomina, AtrasoDto atraso, CalculoNominaBase calculoSimulado)
        {
            decimal result = 0;
            decimal dto;
            // Only the first 432 concept on the payslip is looked at; the same holds for 433 and
            // 434 below.
            var conceptoTramo1 = nomina.ConceptosSalariales.Where(x => x.Codigo == "432").FirstOrDefault();

            // si viene por empresa transferida en nomina ya viene enmarcado el concepto. Si viene por los DatosAtraso 
            // ya gestionada, hay que crearlo de nuevo
            if (conceptoTramo1 != null && atraso.ExcesoBCCTramo1 > 0)
            {
                // Example: an excess of 500 at 0.92% gives 500 × 0.92 / 100 = 4.60, rounded by
                // Redondear. The employer or worker branch is chosen the same way as for concept
                // 400.
                dto = (atraso.ExcesoBCCTramo1 * conceptoTramo1.Cantidad / 100).Redondear();
                result += dto;
                Concepto concDtoSolidaridadTramo1 = null;
                if (nomina.Ficha.AplicaCotizacionSeguridadSocialACargoEmpresa() || atraso.CotizacionACargoEmpresa)
                {
                    concDtoSolidaridadTramo1 = NominasFactory.CrearAportacionEmpresa(conceptoTramo1.Codigo, conceptoTramo1.Descripcion, atraso.ExcesoBCCTramo1, conceptoTramo1.Cantidad, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }
                else
                {
                    concDtoSolidaridadTramo1 = NominasFactory.CrearConceptoSalarialNomina(conceptoTramo1.Codigo, conceptoTramo1.Descripcion, conceptoTramo1.Cantidad, atraso.ExcesoBCCTramo1, 0, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }

                atraso.Calculo.Conceptos.Add(concDtoSolidaridadTramo1);
            }
            if (atraso.ExcesoBCCTramo1 > 0)
            {
                // Here the percentage comes from the simulated calculation's worker rate, and the
                // amount is rounded only when it is passed to the factory.
                if (conceptoTramo1 == null && calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1 > 0)
                {
                    decimal importe = calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1 / 100 * atraso.ExcesoBCCTramo1;
                    ConceptoSalarial conceptoMaestro = this.ConceptosCalculadosService.ObtenerConceptoSalarial(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.DeduccionTrabajadorCAST1);
                    Concepto concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoMaestro.Codigo.ToString(), conceptoMaestro.Descripcion, calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, atraso.ExcesoBCCTramo1, 0, importe.Redondear(), true, conceptoMaestro.EsHoraExtra());
                    atraso.Calculo.Conceptos.Add(concepto);
                }

                // Built from the simulated employer rate whenever that rate is positive, whether
                // or not the payslip's 432 concept was handled above.
                if (calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1 > 0)
                {
                    decimal importe = calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1 / 100 * atraso.ExcesoBCCTramo1;
                    ConceptoSalarial conceptoMaestro = this.ConceptosCalculadosService.ObtenerConceptoSalarial(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.AportacionEmpresaCAST1);
                    Concepto concepto = NominasFactory.CrearAportacionEmpresa(conceptoMaestro.Codigo.ToString(), conceptoMaestro.Descripcion, atraso.ExcesoBCCTramo1, calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, importe.Redondear(), true);
                    atraso.Calculo.Conceptos.Add(concepto);
                }
            }

            // Tramo 2 repeats the tramo 1 steps with code 433, the arrear's second excess and the
            // tramo 2 rates.
            var conceptoTramo2 = nomina.ConceptosSalariales.Where(x => x.Codigo == "433").FirstOrDefault();
            if (conceptoTramo2 != null && atraso.ExcesoBCCTramo2 > 0)
            {
                dto = (atraso.ExcesoBCCTramo2 * conceptoTramo2.Cantidad / 100).Redondear();
                result += dto;
                Concepto concDtoSolidaridadTramo2 = null;
                if (nomina.Ficha.AplicaCotizacionSeguridadSocialACargoEmpresa() || atraso.CotizacionACargoEmpresa)
                {
                    concDtoSolidaridadTramo2 = NominasFactory.CrearAportacionEmpresa(conceptoTramo2.Codigo, conceptoTramo2.Descripcion, atraso.ExcesoBCCTramo2, conceptoTramo2.Cantidad, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }
                else
                {
                    concDtoSolidaridadTramo2 = NominasFactory.CrearConceptoSalarialNomina(conceptoTramo2.Codigo, conceptoTramo2.Descripcion, conceptoTramo2.Cantidad, atraso.ExcesoBCCTramo2, 0, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }

                atraso.Calculo.Conceptos.Add(concDtoSolidaridadTramo2);
            }
            if (atraso.ExcesoBCCTramo2 > 0)
            {
                if (conceptoTramo2 == null && calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2 > 0)
                {
                    decimal importe = calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2 / 100 * atraso.ExcesoBCCTramo2;
                    ConceptoSalarial conceptoMaestro = this.ConceptosCalculadosService.ObtenerConceptoSalarial(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.DeduccionTrabajadorCAST2);
                    Concepto concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoMaestro.Codigo.ToString(), conceptoMaestro.Descripcion, calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, atraso.ExcesoBCCTramo2, 0, importe.Redondear(), true, conceptoMaestro.EsHoraExtra());
                    atraso.Calculo.Conceptos.Add(concepto);
                }

                if (calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2 > 0)
                {
                    decimal importe = calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2 / 100 * atraso.ExcesoBCCTramo2;
                    ConceptoSalarial conceptoMaestro = this.ConceptosCalculadosService.ObtenerConceptoSalarial(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.AportacionEmpresaCAST2);
                    Concepto concepto = NominasFactory.CrearAportacionEmpresa(conceptoMaestro.Codigo.ToString(), conceptoMaestro.Descripcion, atraso.ExcesoBCCTramo2, calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, importe.Redondear(), true);
                    atraso.Calculo.Conceptos.Add(concepto);
                }
            }

            // Tramo 3 repeats them with code 434, the third excess and the tramo 3 rates.
            var conceptoTramo3 = nomina.ConceptosSalariales.Where(x => x.Codigo == "434").FirstOrDefault();
            if (conceptoTramo3 != null && atraso.ExcesoBCCTramo3 > 0)
            {
                dto = (atraso.ExcesoBCCTramo3 * conceptoTramo3.Cantidad / 100).Redondear();
                result += dto;
                Concepto concDtoSolidaridadTramo3 = null;
                if (nomina.Ficha.AplicaCotizacionSeguridadSocialACargoEmpresa() || atraso.CotizacionACargoEmpresa)
                {
                    concDtoSolidaridadTramo3 = NominasFactory.CrearAportacionEmpresa(conceptoTramo3.Codigo, conceptoTramo3.Descripcion, atraso.ExcesoBCCTramo3, conceptoTramo3.Cantidad, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }
                else
                {
                    concDtoSolidaridadTramo3 = NominasFactory.CrearConceptoSalarialNomina(conceptoTramo3.Codigo, conceptoTramo3.Descripcion, conceptoTramo3.Cantidad, atraso.ExcesoBCCTramo3, 0, dto, true, false, TipoConceptoEnum.PorcentajeBCC);
                }

                atraso.Calculo.Conceptos.Add(concDtoSolidaridadTramo3);
            }
            if (atraso.ExcesoBCCTramo3 > 0)
            {
                if (conceptoTramo3 == null && calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3 > 0)
                {
                    decimal importe = calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3 / 100 * atraso.ExcesoBCCTramo3;
                    ConceptoSalarial conceptoMaestro = this.ConceptosCalculadosService.ObtenerConceptoSalarial(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.DeduccionTrabajadorCAST3);
                    Concepto concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoMaestro.Codigo.ToString(), conceptoMaestro.Descripcion, calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, atraso.ExcesoBCCTramo3, 0, importe.Redondear(), true, conceptoMaestro.EsHoraExtra());
                    atraso.Calculo.Conceptos.Add(concepto);
                }

                if (calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3 > 0)
                {
                    decimal importe = calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3 / 100 * atraso.ExcesoBCCTramo3;
                    ConceptoSalarial conceptoMaestro = this.ConceptosCalculadosService.ObtenerConceptoSalarial(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.AportacionEmpresaCAST3);
                    Concepto concepto = NominasFactory.CrearAportacionEmpresa(conceptoMaestro.Codigo.ToString(), conceptoMaestro.Descripcion, atraso.ExcesoBCCTramo3, calculoSimulado.PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, importe.Redondear(), true);
                    atraso.Calculo.Conceptos.Add(concepto);
                }
            }

            // Zero when the payslip carries none of the three codes, whatever was appended from
            // the simulated rates.
            return result;
        }


        /// <summary>
        /// Calcula los conceptos de CP
        /// </summary>
        /// <param name="nomina">Nomina a procesar</param>
        /// <param name="atraso">Atraso a procesar</param>
        /// <param name="calculoSimulado">Calculo del atraso con las bases ya calculadas</param>
        /// <returns>Importe de la retencion prorrata</returns>
        protected decimal GetDtoCP(Nomina nomina, AtrasoDto atraso, CalculoNominaBase calculoSimulado)
        {
            // Unlike GetDtoCC, every matching concept is used, so a payslip with 401, 409 and 402
            // gives three concepts, each at its own percentage on the same base.
            decimal result = 0;
            IList<ConceptoSalarialNomina> conceptos = nomina.ConceptosSalariales
                .Where(x => x.Codigo == "401" ||
                x.Codigo == "409" ||
                x.Codigo == "402")
                .ToList();
            if (conceptos != null && conceptos.Count > 0)
            {
                foreach (ConceptoSalarialNomina concepto in conceptos)
                {
                    // The arrear's IT base enters only when the simulated calculation has a
                    // positive all-days IT base for professional contingencies.
                    decimal bcpAltaAEvaluar = (calculoSimulado.CalculoPrestacionesIT != null && calculoSimulado.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias > 0) ? atraso.BCPIT : 0;
                    // Example: BCPAlta 1000 and BCPIT 200 at 1.55% give 1200 × 1.55 / 100 = 18.60.
                    decimal importe = ((atraso.BCPAlta + bcpAltaAEvaluar) * concepto.Cantidad / 100).Redondear();

                    Concepto concDto = null;
                    // Employer-paid contributions get an employer concept on the full base;
                    // otherwise the worker concept's base drops the IT base paid directly, and the
                    // amount is unchanged.
                    if (nomina.Ficha.AplicaCotizacionSeguridadSocialACargoEmpresa() || atraso.CotizacionACargoEmpresa)
                    {
                        concDto = NominasFactory.CrearAportacionEmpresa(concepto.Codigo, concepto.Descripcion, atraso.BCPAlta + bcpAltaAEvaluar, concepto.Cantidad, importe, true, false, TipoConceptoEnum.PorcentajeBCP);
                    }
                    else
                    {
                        decimal bcpITPagoDirecto = atraso.BCPITPagoDirecto;
                        decimal bcpAltaCalc = atraso.BCPAlta + bcpAltaAEvaluar - bcpITPagoDirecto;
                        concDto = NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo, concepto.Descripcion, concepto.Cantidad, bcpAltaCalc, 0, importe, true, false, TipoConceptoEnum.PorcentajeBCP);
                    }

                    atraso.Calculo.Conceptos.Add(concDto);
                    result += importe;
                }
            }
            // The sum of the rounded amounts is rounded once more before it is returned; with no
            // matching concept it is 0.
            return result.Redondear();
        }


        /// <summary>
        /// The excess tramos are computed on the combined gross of this arrear (its taxable gross and
        /// prorated share, as its base takes them) and the CC gross contributed before it
        /// (BrutoCotizableAtrasosAnterioresCC). What that gross already took
        /// is then subtracted, so each arrear holds only its own increment. Example: a combined
        /// tramo 1 excess of 300, with 100 taken before, gives 200. The arrear's values are set, so
        /// calculating it again gives the same; its calculation's (new with each) are added to.
        /// </summary>
        protected void CalcularCotizacionAdicionalSolidaridad(AtrasoDto atraso, CalculoNominaBase calculoSimulado)
        {
            decimal bruto = atraso.BrutoCotizableAtraso + atraso.ImporteProrrataAtraso + atraso.BrutoCotizableAtrasosAnterioresCC;


            // Stays 0 when neither a tariff group limit nor the maritime regime applies, and that
            // 0 is what the tramo calculation receives.
            decimal maximoCotizacion = 0;
            if (calculoSimulado.LimiteGrupoTarifa != null)
            {
                // The cap is the lower of the calculated monthly maximum and the group's
                // MaximoMes; for example, 4500 against 4720 gives 4500. MaximoMes must have a
                // value.
                maximoCotizacion = calculoSimulado.MaximoMesCalculadoCC > calculoSimulado.LimiteGrupoTarifa.MaximoMes.Value ? calculoSimulado.LimiteGrupoTarifa.MaximoMes.Value : calculoSimulado.MaximoMesCalculadoCC;
            }
            else if (calculoSimulado.EsCalculoRegimenMarZonaGrupo)
            {
                // For the maritime regime, the group's monthly contribution limit plays the same
                // role; it is read through a cast to CalculoNominaRegimenMar.
                maximoCotizacion = calculoSimulado.MaximoMesCalculadoCC > (calculoSimulado as CalculoNominaRegimenMar).LimiteGrupoRegimenMarTarifa.CotizacionMensual ? (calculoSimulado as CalculoNominaRegimenMar).LimiteGrupoRegimenMarTarifa.CotizacionMensual : calculoSimulado.MaximoMesCalculadoCC;

            }

            // Both calls use the same cap, so the difference per tramo is only what this arrear
            // adds on top of the earlier gross.
            IList<decimal> excesosTramos = calculoSimulado.CalcularTramosExcesoBCCAdicionalSolidaridad(bruto, maximoCotizacion);
            // What the gross contributed before the arrear already reached in each tramo is the others' share.
            IList<decimal> excesosOtros = calculoSimulado.CalcularTramosExcesoBCCAdicionalSolidaridad(atraso.BrutoCotizableAtrasosAnterioresCC, maximoCotizacion);
            atraso.ExcesoBCCTramo1OtrosAtrasos = excesosOtros[0];
            atraso.ExcesoBCCTramo2OtrosAtrasos = excesosOtros[1];
            atraso.ExcesoBCCTramo3OtrosAtrasos = excesosOtros[2];
            // The arrear's own excess per tramo, stored on the DTO so that
            // CalcularConceptosSolidaridad can read it.
            atraso.ExcesoBCCTramo1 = excesosTramos[0] - atraso.ExcesoBCCTramo1OtrosAtrasos;
            atraso.ExcesoBCCTramo2 = excesosTramos[1] - atraso.ExcesoBCCTramo2OtrosAtrasos;
            atraso.ExcesoBCCTramo3 = excesosTramos[2] - atraso.ExcesoBCCTramo3OtrosAtrasos;

            // Added to whatever the calculation already holds in these fields rather than
            // assigned.
            atraso.Calculo.ExcesoBCCTramo1 += excesosTramos[0] - atraso.ExcesoBCCTramo1OtrosAtrasos;
            atraso.Calculo.ExcesoBCCTramo2 += excesosTramos[1] - atraso.ExcesoBCCTramo2OtrosAtrasos;
            atraso.Calculo.ExcesoBCCTramo3 += excesosTramos[2] - atraso.ExcesoBCCTramo3OtrosAtrasos;
        }



        /// <summary>
        /// Sums one tramo value, chosen by func, across every tramo of both arrear lists. A null
        /// list, or an arrear whose Tramos is null, adds nothing. Example: earlier arrears with
        /// tramo values 10 and 15 and a bonus with 5 give 30.
        /// </summary>
        protected decimal GetExcesoBCCOtros(IList<Atraso> atrasosAnteriores, IList<Atraso> atrasosBonus, Func<Tramo, decimal> func)
        {
            decimal result = 0;
            if (atrasosAnteriores != null)
            {
                result += atrasosAnteriores.Where(x => x.Tramos != null).SelectMany(x => x.Tramos).Sum(func);
            }
            if (atrasosBonus != null)
            {
                result += atrasosBonus.Where(x => x.Tramos != null).SelectMany(x => x.Tramos).Sum(func);
            }
            return result;
        }

        /// <summary>
        ///     Devuelve el IRPF dinerario de la complementaria para el trabajador
        /// </summary>
        /// <param name="nomina">Nomina a procesar</param>
        /// <param name="atraso">Atraso a la que hay que calcularle en IRPF</param>
        /// <returns>Importe del IPRF de la cmplementaria dineraria</returns>
        protected decimal GetIRPFDinerario(Nomina nomina, AtrasoDto atraso)
        {
            // Adds the arrear's taxable and non-taxable gross, both kinds of overtime and both IT
            // benefits, then the Devengo of four IT complement retention concepts found on the
            // arrear's calculation, and rounds the total. Example: taxable gross 800, non-taxable
            // 50, overtime 100 and a retention concept of 20 give 970.
            decimal result;
            result = atraso.BrutoCotizableAtraso + atraso.BrutoNoCotizableAtraso +
                    atraso.HorasExtraAtraso + atraso.HorasExtraEstructuralesAtraso +
                    atraso.PrestacionAccidenteAtraso + atraso.PrestacionEnfermedadAtraso;

            // Codes are matched against the decimal text of the ConceptosNominaEnum values; a null
            // concept list contributes 0.
            result += atraso.Calculo.ConceptosSalariales != null ? atraso.Calculo.ConceptosSalariales.Where(x => x.Codigo == ((int)Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.RetenBaseComAccidenteTrabajo).ToString() ||
                                                                                                                   x.Codigo == ((int)Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.RetenBaseComEnfermedadComun).ToString() ||
                                                                                                                   x.Codigo == ((int)Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.RetenBaseComEnfermedadProfesional).ToString() ||
                                                                                                                   x.Codigo == ((int)Laboral.Domain.Entities.Trabajadores.Variaciones.ConceptosNominaEnum.RetenBaseComOtrasSituacionesDeIncapacidadTemporal).ToString()).Select(x => x.Devengo).Sum() : 0;

            return result.Redondear();
        }


        /// <summary>
        /// Compleja propiedad que viene de la aplicacion legacy, La idea es que a través de los datos de la complementaria
        /// que se calcula y del listado de complementarias que hay activas en ese momento y de si tienen incapacidad
        /// temporal o no, se sabe si hay que aplicar o no calculo de BCC a partir del tercer mes.
        /// De todas maneras calcula en aquellos casos que es un atraso bien formado y que varia de mes a mes, cuando se trata de un atraso
        /// de fecha a fecha esta varable viene a null por lo que simplemente no entra por las comprobaciones
        /// que hay en CalcularBreInterna en el CalculoNominaBase
        /// </summary>
        /// <param name="complementaria">Complementaria a procesar</param>
        /// <returns>Si aplica o no</returns>
        protected bool AplicaCalculoBaseIT(BaseDto complementaria, Nomina nomina, IList<Tramo> tramosAtrasosAnteriores, CalculoNominaBase calculo)
        {
            bool result = false;

            //obtenemos la variacion correspondiente a la ficha
            VariacionPeriodoIT variacion = nomina.Ficha.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Anyo == nomina.FechaInicio.Year && x.Mes == nomina.FechaInicio.Month).FirstOrDefault();

            if (variacion != null)
            {
                if (variacion.FechaBajaInicial != null)
                {
                    int numMeses = GetNumMesesAnterioresIT(calculo, variacion);

                    DateTime inicioMesAnterioALaIncidencia;
                    DateTime finMesAnteriorALaIncidencia;
                    IList<Atraso> atrasosAnteriores = new List<Atraso>();

                    //Obtenemos el periodo en que la brd de atraso si le aplicaria a esta complementaria
                    ObtenerPeriodoBRDIncidencia(variacion.FechaBajaInicial.Value, numMeses, nomina.Ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia, calculo.AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));

                    // Set from the bonus's accrual period year or from the DatosAtraso's
                    // Ejercicio, depending on the complementary's type.
                    int year = 0; //ejercicio de las complementarias

                    IList<AtrasoDto> lstAtrasos = null;

                    if (complementaria is BonusDto)
                    {
                        BonusDto aux = complementaria as BonusDto;
                        year = aux.PeriodoDevengo.Year;
                        lstAtrasos = aux.Atrasos;
                    }
                    else if (complementaria is DatosAtrasoDto)
                    {
                        DatosAtrasoDto aux = complementaria as DatosAtrasoDto;
                        year = aux.Ejercicio;
                        lstAtrasos = aux.Atrasos;
                    }
                    //Si el ejercicio es un año anterior al cual hay que aplicarle la regla, entonces
                    //todavia seria harina de otro costal la reglas que hay que aplicar
                    if (year > inicioMesAnterioALaIncidencia.Year || year > finMesAnteriorALaIncidencia.Year)
                    {
                        // Loads the worker's other stored DatosAtraso records for the window's
                        // years, excluding this complementary by Id, and keeps their arrears that
                        // overlap the window. The query runs only when the complementary's year is
                        // later than the year of at least one bound, so a complementary in the
                        // same year skips it.
                        atrasosAnteriores = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == nomina.Trabajador.Id && (x.Ejercicio == inicioMesAnterioALaIncidencia.Year || x.Ejercicio == finMesAnteriorALaIncidencia.Year) && x.Id != complementaria.Id).SelectMany(x => x.Atrasos).Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).ToList();
                    }

                    // An arrear overlaps when it starts on or before the window end and ends on or
                    // after its start. The result is true when an own arrear with positive taxable
                    // gross overlaps, when any earlier tramo overlaps, or when the query above
                    // found arrears. Example: for a window covering month M-1, an arrear running
                    // from mid M-2 to day 5 of M-1 overlaps.
                    if (lstAtrasos.Any(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia && x.BrutoCotizableAtraso > 0) //Caso 1
                        ||
                    tramosAtrasosAnteriores.Any(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia) || atrasosAnteriores.Count() > 0)//Caso 2
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Devuelve la base de contingencias comunes en alta del atraso, ajustada a los minimos y maximos del calculo
        /// </summary>
        /// <param name="calculo">Calculo con las bases ya calculadas</param>
        /// <param name="brutoAtraso">Bruto cotizable del atraso</param>
        /// <param name="brutoCotizableAnterior">Bruto cotizable anterior</param>
        /// <returns>Base de contingencias comunes en alta</returns>
        protected decimal GetBCCAlta(CalculoNominaBase calculo, decimal brutoAtraso, decimal brutoCotizableAnterior)
        {
            // Returns 0 for a gross of 0 or less. Otherwise it normalizes the combined
            // earlier-plus-arrear gross and removes the part already contributed at the minimum
            // base, the all-days IT base and the ERE days' base. It then keeps only what this
            // arrear adds within the month's minimum and maximum. Negative results end as 0.
            decimal result = 0;

            if (brutoAtraso > 0)
            {
                // With negative DiasCotizadosAlta the starting value stays 0, so the subtractions
                // below make it negative and 0 is returned.
                if (calculo.DiasCotizadosAlta >= 0)
                {
                    result = calculo.NormalizarBCC(brutoAtraso + brutoCotizableAnterior, true) - calculo.ImporteCotizadoBaseMinimaCC;
                }
                if (calculo.CalculoPrestacionesIT != null)
                {
                    result -= calculo.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                result -= calculo.BCCDiasEre;

                if (result > 0)
                {
                    // The branches are tried in order and the first match decides. Example:
                    // earlier 1500, arrear 300, normalized 1800 with nothing else subtracted,
                    // minimum 1200 and maximum 4500. The minimum is below 1800 but under 1500, and
                    // neither the earlier 1500 nor the combined 1800 reaches the maximum, so the
                    // last branch gives 1800 − 1500 = 300.
                    if (calculo.MinimoMesCalculadoCC >= result)
                    {
                        result = 0;
                    }
                    else if (calculo.MinimoMesCalculadoCC >= brutoCotizableAnterior && calculo.MinimoMesCalculadoCC < result)
                    {
                        // When the earlier gross is at or below the minimum, the minimum itself is
                        // taken out. Example: earlier 0, minimum 1200 and result 1500 give 300.
                        result -= calculo.MinimoMesCalculadoCC;
                    }
                    else if (brutoCotizableAnterior >= calculo.MaximoMesCalculadoCC)
                    {
                        result = 0;
                    }
                    else if (brutoCotizableAnterior + brutoAtraso >= calculo.MaximoMesCalculadoCC)
                    {
                        // The combined gross reaches the maximum, so only the room left under it
                        // counts. Example: maximum 4500, earlier 4400 and arrear 300 give 100.
                        result = calculo.MaximoMesCalculadoCC - brutoCotizableAnterior;
                    }
                    else
                    {
                        // Otherwise the earlier gross is removed, and a result below it gives 0.
                        result = result >= brutoCotizableAnterior ? result - brutoCotizableAnterior : 0;
                    }
                }
                //Si es negativo se trunca a cero
                result = result < 0 ? 0 : result;
            }
            return result;
        }

        /// <summary>
        /// Devuelve la base de contingencias profesionales en alta del atraso, ajustada a los minimos y maximos del calculo
        /// </summary>
        /// <param name="calculo">Calculo con las bases ya calculadas</param>
        /// <param name="brutoAtraso">Bruto cotizable del atraso</param>
        /// <param name="brutoCotizableAnterior">Bruto cotizable anterior</param>
        /// <returns>Base de contingencias profesionales en alta</returns>
        protected decimal GetBCPAlta(CalculoNominaBase calculo, decimal brutoAtraso, decimal brutoCotizableAnterior)
        {
            // Same steps as GetBCCAlta with the professional-contingency normalization, minimum,
            // maximum, IT and ERE values; NormalizarBCP is called without the extra flag that
            // NormalizarBCC receives.
            decimal result = 0;

            if (brutoAtraso > 0)
            {
                if (calculo.DiasCotizadosAlta >= 0)
                {
                    result = calculo.NormalizarBCP(brutoAtraso + brutoCotizableAnterior) - calculo.ImporteCotizadoBaseMinimaCP;
                }
                if (calculo.CalculoPrestacionesIT != null)
                {
                    result -= calculo.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                result -= calculo.BCPDiasEre;

                if (result > 0)
                {
                    if (calculo.MinimoMesCalculadoCP >= result)
                    {
                        result = 0;
                    }
                    else if (calculo.MinimoMesCalculadoCP >= brutoCotizableAnterior && calculo.MinimoMesCalculadoCP < result)
                    {
                        result -= calculo.MinimoMesCalculadoCP;
                    }
                    else if (brutoCotizableAnterior >= calculo.MaximoMesCalculadoCP)
                    {
                        result = 0;
                    }
                    else if (brutoCotizableAnterior + brutoAtraso >= calculo.MaximoMesCalculadoCP)
                    {
                        result = calculo.MaximoMesCalculadoCP - brutoCotizableAnterior;
                    }
                    else
                    {
                        result = result >= brutoCotizableAnterior ? result - brutoCotizableAnterior : 0;
                    }
                }
                //Si es negativo se trunca a cero
                result = result < 0 ? 0 : result;
            }
            return result;
        }


        /// <summary>
        /// Devuelve la base de contingencias comunes del complementario para poder calcular el IT correspondiente,
        /// seran la base calculada para el tramo anterior del complementario menos la base reguladora diária correspondiente
        /// </summary>
        /// <param name="calculo">Calculo ya realizado con los periodos de IT de la nomina</param>
        /// <param name="nominaOriginal">Nomina original de la complementaria</param>
        /// <param name="complementaria">Complementaria a procesar</param>
        /// <param name="bccITPagoDirecto"> Importe de la prestación a IT que le corresponde a la empresa por pago dierecto</param>
        protected decimal GetBCCIT(CalculoNominaBase calculo, Nomina nominaOriginal, BaseDto complementaria, ref decimal bccITPagoDirecto)
        {
            // For each IT period in the simulated payslip's calculation data, adds the rebuilt
            // regulating daily base minus the period's rounded BRDCC, times the period's leave
            // days. Example: 60.00 against 55.00 over 10 days gives 50.00. Direct-payment periods
            // also add their part to bccITPagoDirecto, which is added to and not reset, so the
            // caller's starting value counts.
            decimal result = 0;

            // Applies only when some contributed days are neither in alta nor ERE days and the
            // calculation has contributed IT days.
            bool esTrabajador = (calculo.DiasCotizados - calculo.DiasCotizadosAlta - calculo.DiasEreCotizados) > 0;
            if (calculo.DiasBajaCotizadosIT > 0 && esTrabajador)
            {
                // calculo.Nomina is cast to Sueldo, so it must be one for this check to pass.
                if (calculo.Nomina != null && ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT != null && ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                {
                    foreach (DatosCalculoPeriodosIT periodoIt in ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT)
                    {
                        // The variation is matched to the period by its initial leave date. If
                        // none matches, the rebuilt base is 0 and the period adds a negative
                        // amount before the final floor.
                        decimal brdCCtmp = GetBaseReguladoraAtrasosAnterioresCCIT(calculo, complementaria, ((Sueldo)calculo.Nomina).DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(x => x.FechaBajaInicial == periodoIt.FechaBajaInicial));

                        decimal bccIt = (brdCCtmp - periodoIt.BRDCC.Redondear()) * periodoIt.DiasBaja;
                        result += bccIt;

                        if (periodoIt.Tipo == Domain.Entities.Trabajadores.Variaciones.TipoSituacionPeriodoEnum.IT_PAGO_DIRECTO)
                        {
                            bccITPagoDirecto += bccIt;
                        }
                    }
                }
            }
            //Si es negativo se trunca a cero
            result = result < 0 ? 0 : result;
            // The total and the direct-payment part are floored at zero separately, but only the
            // total is rounded on return.
            bccITPagoDirecto = bccITPagoDirecto < 0 ? 0 : bccITPagoDirecto;

            return result.Redondear();
        }

        /// <summary>
        /// Devuelve la base de contingencias profesionales del complementario para poder calcular el IT correspondiente,
        /// seran la base calculada para el tramo anterior del complementario menos la base reguladora diária correspondiente
        /// </summary>
        /// <param name="calculo">Calculo ya realizado con los periodos de IT de la nomina</param>
        /// <param name="nominaOriginal">Nomina original de la complementaria</param>
        /// <param name="complementaria">Complementaria a procesar</param>
        /// <param name="bcpItPagoDirecto"> Importe de la prestación a IT que le corresponde a la empresa por pago dierecto</param>
        protected decimal GetBCPIT(CalculoNominaBase calculo, Nomina nominaOriginal, BaseDto complementaria, ref decimal bcpItPagoDirecto)
        {
            // Mirror of GetBCCIT for professional contingencies; it compares against each period's
            // rounded BRDCP and updates bcpItPagoDirecto.
            decimal result = 0;

            bool esTrabajador = (calculo.DiasCotizados - calculo.DiasCotizadosAlta - calculo.DiasEreCotizados) > 0;
            if (calculo.DiasBajaCotizadosIT > 0 && esTrabajador)
            {
                if (calculo.Nomina != null && ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT != null && ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Count > 0)
                {
                    foreach (DatosCalculoPeriodosIT periodoIt in ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT)
                    {
                        decimal brdCPtmp = GetBaseReguladoraAtrasosAnterioresCPIT(calculo, complementaria, ((Sueldo)calculo.Nomina).DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().FirstOrDefault(x => x.FechaBajaInicial == periodoIt.FechaBajaInicial));

                        decimal bcpIt = (brdCPtmp - periodoIt.BRDCP.Redondear()) * periodoIt.DiasBaja;

                        result += bcpIt;

                        if (periodoIt.Tipo == Domain.Entities.Trabajadores.Variaciones.TipoSituacionPeriodoEnum.IT_PAGO_DIRECTO)
                        {
                            bcpItPagoDirecto += bcpIt;
                        }
                    }
                }
            }
            //Si es negativo se trunca a cero
            result = result < 0 ? 0 : result;
            bcpItPagoDirecto = bcpItPagoDirecto < 0 ? 0 : bcpItPagoDirecto;

            return result.Redondear();
        }

        #region BaseReguladorasCC
        /// <summary>
        /// Devuelve la base reguladora de contingencias comunes para la complementaria que corresponda teniendo en cuenta que puede que haya mas de una complementaria
        /// con incapacidad temporal
        /// </summary>
        /// <param name="calculo"></param>
        /// <param name="complementaria"></param>
        /// <param name="variacion"></param>
        /// <returns>Base reguladora del la complemenaria con incapacidad temporal correspondiente</returns>
        protected decimal GetBaseReguladoraAtrasosAnterioresCCIT(CalculoNominaBase calculo, BaseDto complementaria, VariacionPeriodoIT variacion)
        {
            // A null variation gives 0. Otherwise the month count and the maternity flag come from
            // the calculation for that variation, and the CC regulating base is rebuilt from them.
            decimal result = 0;

            if (variacion != null)
            {

                int numMeses = GetNumMesesAnterioresIT(calculo, variacion);

                result = ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCC(variacion, numMeses, calculo, complementaria, calculo.AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));
            }
            return result;
        }

        protected decimal GetBaseReguladoraAtrasosAnterioresCPIT(CalculoNominaBase calculo, BaseDto complementaria, VariacionPeriodoIT variacion)
        {
            // Same for professional contingencies, through the CP variant.
            decimal result = 0;

            if (variacion != null)
            {

                int numMeses = GetNumMesesAnterioresIT(calculo, variacion);

                result = ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCP(variacion, numMeses, calculo, complementaria, calculo.AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));
            }
            return result;
        }

        /// <summary>
        /// Devuelve la base reguladora de los sueldos anteriores para poder calcular la base de calculo para el
        /// atraso o bonus en el caso de que la complementaria tenga incapacidad temporal cubierta por el 155
        /// </summary>
        /// <param name="variacion">Variacion de IT con la fecha en la que el trabajador se incapacita</param>
        /// <param name="numMeses">Numero de meses que hay que ir hacia atras para coger nominas si es que hay en ese mes si no habra que ir otro mes mas hacia atras</param>
        /// <param name="calculo">Calculo de la nomina en la que se calcula</param>
        /// <returns>El promedio de las bases correspondientes de los meses anteriores a la fecha de inicio de incapacidad</returns>
        protected decimal ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCC(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionPeriodoIT variacion, int numMeses, CalculoNominaBase calculo, BaseDto complementaria, bool aplicaMesPrevioBajaMaternidad)
        {
            // Rebuilds the daily CC regulating base for the window before the leave given by
            // variacion.FechaBaja. It returns 0 when the window has no payslips, or when none of
            // the other sources contributes a positive base. Those sources are stored arrears,
            // this complementary's arrears, stored bonuses and positive tramos. Otherwise the
            // payslip part and those sources are added and divided by the days counted by
            // GetDiasNaturalesCotizadosMesesCalculados. Example: payslip bases of 1800 and 1800
            // plus arrears of 122 over 61 days give 3722 / 61 ≈ 61.016, then rounded.
            decimal result = 0;

            DateTime inicioMesAnterioALaIncidencia;
            DateTime finMesAnteriorALaIncidencia;
            Ficha ficha = calculo.Ficha;
            Trabajador trabajador = calculo.Trabajador;
            DateTime fechaIncidencia = variacion.FechaBaja;

            ObtenerPeriodoBRDIncidencia(fechaIncidencia, numMeses, ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia, aplicaMesPrevioBajaMaternidad);

            IList<Nomina> nominasAnteriores = NominasService.ObtenerNominasEntityDelPeriodo(inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia, trabajador.Id).ToList();
            if (nominasAnteriores.Any())
            {
                // Other stored DatosAtraso arrears of the worker in the window's years that
                // overlap the window, excluding this complementary by Id.
                List<Atraso> atrasosAnterioresActuales = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == trabajador.Id && (x.Ejercicio == inicioMesAnterioALaIncidencia.Year || x.Ejercicio == finMesAnteriorALaIncidencia.Year) && x.Id != complementaria.Id).SelectMany(x => x.Atrasos).Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).ToList();
                List<Atraso> bonusAnterioresActuales = null;
                // This complementary's own arrears that overlap the window contribute their
                // Calculo entities rather than the DTOs.
                if (complementaria is BonusDto)
                {
                    bonusAnterioresActuales = ((BonusDto)complementaria).Atrasos.Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).Select(x => x.Calculo).ToList();
                }
                else if (complementaria is DatosAtrasoDto)
                {
                    bonusAnterioresActuales = ((DatosAtrasoDto)complementaria).Atrasos.Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).Select(x => x.Calculo).ToList();
                }
                // Each of those calculations gets its Ficha reloaded from the repository by Id
                // before use.
                AsegurarFichas(bonusAnterioresActuales);
                // Stored bonuses are matched by accrual year and kept only when they lie wholly
                // between the window start and the leave date, which is a narrower test than the
                // overlap used for arrears.
                IList<Atraso> bonusAnterioresLegacy = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && (x.PeriodoDevengo.Year == inicioMesAnterioALaIncidencia.Year || x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year)).SelectMany(x => x.Atrasos).Where(x => x.FechaInicio >= inicioMesAnterioALaIncidencia && x.FechaFin <= fechaIncidencia).ToList();

                // Only positive-liquidation tramos of the worker that overlap the window are
                // loaded.
                IList<Tramo> tramos = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia && x.TipoLiquidacion == TipoLiquidacionEnum.Positiva).ToList();

                decimal prestacionCCMesesAnterioresCalculadosYNominas = 0;
                decimal prestacionCCMesesAnterioresCalculadosAtrasos = 0;
                decimal prestacionCCMesesAnterioresCalculadosBonus = 0;
                decimal prestacionCCMesesAnterioresCalculadosBonusLegacy = 0;
                decimal prestacionCCMesesAnterioresCalculadosTramos = 0;
                decimal diasNaturalesCotizadosMesesAnteriores = 0;

                if (atrasosAnterioresActuales.Any())
                {
                    prestacionCCMesesAnterioresCalculadosAtrasos = atrasosAnterioresActuales.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                }
                if (bonusAnterioresActuales.Any())
                {
                    prestacionCCMesesAnterioresCalculadosBonus = bonusAnterioresActuales.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                }
                if (bonusAnterioresLegacy.Any())
                {
                    prestacionCCMesesAnterioresCalculadosBonusLegacy = bonusAnterioresLegacy.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                }
                if (tramos.Any())
                {
                    // The tramo total counts only when at least one tramo is an alta tramo, but it
                    // then sums BCC over all loaded tramos.
                    if (tramos.Any(x => x.TipoTramo == TipoTramoEnum.Alta))
                    {
                        prestacionCCMesesAnterioresCalculadosTramos = tramos.Sum(x => x.BCC).Safe();
                    }
                }


                if (prestacionCCMesesAnterioresCalculadosAtrasos > 0 ||
                    prestacionCCMesesAnterioresCalculadosBonus > 0 ||
                    prestacionCCMesesAnterioresCalculadosBonusLegacy > 0 ||
                    prestacionCCMesesAnterioresCalculadosTramos > 0)
                {
                    //El trabajador tiene que estar cotizado todo el mes
                    diasNaturalesCotizadosMesesAnteriores = GetDiasNaturalesCotizadosMesesCalculados(nominasAnteriores, ficha);

                    // The payslip part is chosen by priority. First comes a base entered on the
                    // variation, scaled by the counted days over that leave's days in the
                    // simulated payslip, staying 0 when those days are 0. Next comes the daily
                    // base stored on the variation times the counted days. Last comes the
                    // payslips' own BCC sum.
                    if (variacion.BaseCotizacionContingenciasComunes.HasValue) //Se ha informado en la variacion
                    {
                        decimal totalDiasBaja = ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Where(x => x.FechaBajaInicial == variacion.FechaBajaInicial).Sum(x => x.DiasBaja);
                        if (totalDiasBaja > 0)
                        {
                            // Example: a base of 1500, 61 counted days and 30 leave days give 1500
                            // × 61 / 30 = 3050.
                            prestacionCCMesesAnterioresCalculadosYNominas = variacion.BaseCotizacionContingenciasComunes.Value * diasNaturalesCotizadosMesesAnteriores / totalDiasBaja;
                        }
                    }
                    else if (variacion.BaseRegDiariaDeEnfermedad.HasValue) //Se ha judado y existe
                    {
                        prestacionCCMesesAnterioresCalculadosYNominas = variacion.BaseRegDiariaDeEnfermedad.Value * diasNaturalesCotizadosMesesAnteriores;
                    }
                    else
                    {
                        prestacionCCMesesAnterioresCalculadosYNominas = nominasAnteriores.Sum(x => x.BCC);
                    }

                    if (diasNaturalesCotizadosMesesAnteriores > 0)
                    {
                        // Only the payslip part is rounded before the sum; a day count of 0 leaves
                        // the result at 0.
                        result = ((prestacionCCMesesAnterioresCalculadosYNominas.Redondear() + prestacionCCMesesAnterioresCalculadosAtrasos + prestacionCCMesesAnterioresCalculadosBonus + prestacionCCMesesAnterioresCalculadosBonusLegacy + prestacionCCMesesAnterioresCalculadosTramos) / diasNaturalesCotizadosMesesAnteriores).Redondear();
                    }
                }
            }
            return result;
        }

        protected decimal ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCP(Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionPeriodoIT variacion, int numMeses, CalculoNominaBase calculo, BaseDto complementaria, bool aplicaMesPrevioBajaMaternidad)
        {
            // Same rebuild for professional contingencies, using the CP fields of the variation.
            // Its fallback removes the payslips' overtime base from their BCP sum, and a separate
            // overtime figure is added after the division.
            decimal result = 0;

            DateTime inicioMesAnterioALaIncidencia;
            DateTime finMesAnteriorALaIncidencia;
            Ficha ficha = calculo.Ficha;
            Trabajador trabajador = calculo.Trabajador;
            DateTime fechaIncidencia = variacion.FechaBaja;

            ObtenerPeriodoBRDIncidencia(fechaIncidencia, numMeses, ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia, aplicaMesPrevioBajaMaternidad);

            IList<Nomina> nominasAnteriores = NominasService.ObtenerNominasEntityDelPeriodo(inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia, trabajador.Id).ToList();
            if (nominasAnteriores.Any())
            {
                List<Atraso> atrasosAnterioresActuales = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == trabajador.Id && (x.Ejercicio == inicioMesAnterioALaIncidencia.Year || x.Ejercicio == finMesAnteriorALaIncidencia.Year) && x.Id != complementaria.Id).SelectMany(x => x.Atrasos).Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).ToList();
                List<Atraso> bonusAnterioresActuales = null;
                if (complementaria is BonusDto)
                {
                    bonusAnterioresActuales = ((BonusDto)complementaria).Atrasos.Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).Select(x => x.Calculo).ToList();
                }
                else if (complementaria is DatosAtrasoDto)
                {
                    bonusAnterioresActuales = ((DatosAtrasoDto)complementaria).Atrasos.Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).Select(x => x.Calculo).ToList();
                }
                AsegurarFichas(bonusAnterioresActuales);
                IList<Atraso> bonusAnterioresLegacy = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && (x.PeriodoDevengo.Year == inicioMesAnterioALaIncidencia.Year || x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year)).SelectMany(x => x.Atrasos).Where(x => x.FechaInicio >= inicioMesAnterioALaIncidencia && x.FechaFin <= fechaIncidencia).ToList();

                IList<Tramo> tramos = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia && x.TipoLiquidacion == TipoLiquidacionEnum.Positiva).ToList();

                decimal prestacionCPMesesAnterioresCalculadosYNominas = 0;
                decimal prestacionCPMesesAnterioresCalculadosAtrasos = 0;
                decimal prestacionCPMesesAnterioresCalculadosBonus = 0;
                decimal prestacionCPMesesAnterioresCalculadosBonusLegacy = 0;
                decimal prestacionCPMesesAnterioresCalculadosTramos = 0;
                decimal diasNaturalesCotizadosMesesAnteriores = 0;

                if (atrasosAnterioresActuales.Any())
                {
                    prestacionCPMesesAnterioresCalculadosAtrasos = atrasosAnterioresActuales.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe());
                }
                if (bonusAnterioresActuales.Any())
                {
                    prestacionCPMesesAnterioresCalculadosBonus = bonusAnterioresActuales.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe());
                }
                if (bonusAnterioresLegacy.Any())
                {
                    prestacionCPMesesAnterioresCalculadosBonusLegacy = bonusAnterioresLegacy.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe());
                }
                if (tramos.Any())
                {
                    if (tramos.Any(x => x.TipoTramo == TipoTramoEnum.Alta))
                    {
                        prestacionCPMesesAnterioresCalculadosTramos = tramos.Sum(x => x.BCP).Safe();
                    }
                }


                if (prestacionCPMesesAnterioresCalculadosAtrasos > 0 ||
                    prestacionCPMesesAnterioresCalculadosBonus > 0 ||
                    prestacionCPMesesAnterioresCalculadosBonusLegacy > 0 ||
                    prestacionCPMesesAnterioresCalculadosTramos > 0)
                {
                    //El trabajador tiene que estar cotizado todo el mes
                    diasNaturalesCotizadosMesesAnteriores = GetDiasNaturalesCotizadosMesesCalculados(nominasAnteriores, ficha);

                    if (variacion.BaseCotizacioncontingenciasGenerales.HasValue) //Se ha informado en la variacion
                    {
                        decimal totalDiasBaja = ((Sueldo)calculo.Nomina).DatosCalculoNomina.ImportesPeriodoIT.Where(x => x.FechaBajaInicial == variacion.FechaBajaInicial).Sum(x => x.DiasBaja);
                        if (totalDiasBaja > 0)
                        {
                            prestacionCPMesesAnterioresCalculadosYNominas = variacion.BaseCotizacioncontingenciasGenerales.Value * diasNaturalesCotizadosMesesAnteriores / totalDiasBaja;
                        }
                    }
                    else if (variacion.BaseRegDiariaDeAccidenteTrabajo.HasValue) //Se ha judado y existe
                    {
                        prestacionCPMesesAnterioresCalculadosYNominas = variacion.BaseRegDiariaDeAccidenteTrabajo.Value * diasNaturalesCotizadosMesesAnteriores;
                    }
                    else
                    {
                        prestacionCPMesesAnterioresCalculadosYNominas = nominasAnteriores.Sum(x => x.BCP) - nominasAnteriores.Sum(x => ((Sueldo)x).DatosCalculoNomina.BaseHorasExtra);
                    }

                    // The overtime figure comes from PromedioBasesHorasExtra over the payslips
                    // that ObtenerNominasAnterioresAlInicioDeLaBaja returns for 12, independent of
                    // the BRD window.
                    IEnumerable<Nomina> nominasHOralegacy = calculo.ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, 12);
                    decimal bruto12MesesHorasExtra = calculo.PromedioBasesHorasExtra(nominasHOralegacy, variacion).Redondear();


                    if (diasNaturalesCotizadosMesesAnteriores > 0)
                    {
                        result = ((prestacionCPMesesAnterioresCalculadosYNominas + prestacionCPMesesAnterioresCalculadosAtrasos + prestacionCPMesesAnterioresCalculadosBonus + prestacionCPMesesAnterioresCalculadosBonusLegacy + prestacionCPMesesAnterioresCalculadosTramos) / diasNaturalesCotizadosMesesAnteriores).Redondear();
                    }
                    // Added after the division and outside the day check, so with 0 counted days
                    // the result is this overtime figure alone.
                    result += bruto12MesesHorasExtra;
                }
            }
            return result;
        }


        #endregion BaseReguladorasCC
        /// <summary>
        /// Replaces each arrear's Ficha with the instance loaded by its Id, with one repository
        /// lookup per arrear; each arrear needs a non-null Ficha to read the Id from.
        /// </summary>
        protected void AsegurarFichas(List<Atraso> atrasosAnterioresActuales)
        {
            foreach (var atrasoAnterior in atrasosAnterioresActuales)
            {
                atrasoAnterior.Ficha = RepositoryFactory.GetById<Ficha>(atrasoAnterior.Ficha.Id);
            }
        }

        /// <summary>
        /// Sums Devengo minus Deduccion of every salary concept that the sueldo says contributes to
        /// common contingencies, then adds the prorated amount. Example: a concept with 100 earned
        /// and 10 deducted, plus a Nomina prorata of 50, gives 140. An empty list gives 0.
        /// </summary>
        protected static decimal GetImporteBrutoContingenciasComunes<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo
        {
            decimal importeComplementaria = 0;

            decimal acumuladoContingenciasComunes = 0;
            decimal acumuladoProrrata = 0;

            foreach (var sueldo in sueldos)
            {
                if (sueldo.Conceptos != null)
                {
                    foreach (var conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        if (sueldo.CotizaContigenciasComunes(conceptoSalarial))
                        {
                            importeComplementaria += conceptoSalarial.Devengo + -conceptoSalarial.Deduccion;
                        }
                    }
                }

                // The check is on the type argument, not on each item's runtime type, so a list
                // typed as another Sueldo subtype adds no prorated amount even if its items are
                // Nomina or Atraso.
                if (typeof(TSueldo) == typeof(Nomina))
                {
                    Nomina nomina = sueldo as Nomina;
                    acumuladoProrrata += nomina.ImporteProrrata;
                }
                else if (typeof(TSueldo) == typeof(Atraso))
                {
                    Atraso atraso = sueldo as Atraso;
                    acumuladoProrrata += atraso.ImporteProrrataAtraso;
                }
            }

            return (importeComplementaria + acumuladoContingenciasComunes + acumuladoProrrata);
        }

        /// <summary>
        /// Same as the CC sum, but filtered by CotizaContigenciasProfesionales.
        /// </summary>
        protected static decimal GetImporteBrutoContingenciasProfesionales<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo
        {
            decimal importeComplementaria = 0;

            decimal acumuladoContingenciasProfesionales = 0;
            decimal acumuladoProrrata = 0;

            foreach (var sueldo in sueldos)
            {
                if (sueldo.Conceptos != null)
                {
                    foreach (var conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                    {
                        if (sueldo.CotizaContigenciasProfesionales(conceptoSalarial))
                        {
                            importeComplementaria += conceptoSalarial.Devengo + -conceptoSalarial.Deduccion;
                        }
                    }
                }

                if (typeof(TSueldo) == typeof(Nomina))
                {
                    Nomina nomina = sueldo as Nomina;
                    acumuladoProrrata += nomina.ImporteProrrata;
                }
                else if (typeof(TSueldo) == typeof(Atraso))
                {
                    Atraso atraso = sueldo as Atraso;
                    acumuladoProrrata += atraso.ImporteProrrataAtraso;
                }
            }

            return (importeComplementaria + acumuladoContingenciasProfesionales + acumuladoProrrata);
        }

        /// <summary>
        /// What earlier arrears and bonuses of a period stored as contributing to common contingencies, as an arrear's
        /// bases take it: their taxable gross and prorated share. Their lines would count 0: a manual arrear's line 31
        /// has no master concept and a bonus's line 112 does not contribute.
        /// </summary>
        protected static decimal GetImporteCotizadoContingenciasComunes(IEnumerable<Atraso> atrasos)
        {
            // An empty sequence gives 0. Example: arrears with 300 + 50 and 200 + 0 give 550.
            return atrasos.Sum(x => x.BrutoCotizableAtraso + x.ImporteProrrataAtraso);
        }

        /// <summary>
        /// Same as GetImporteCotizadoContingenciasComunes, with the overtime professional contingencies take.
        /// </summary>
        protected static decimal GetImporteCotizadoContingenciasProfesionales(IEnumerable<Atraso> atrasos)
        {
            // Example: 300 gross, 50 prorata, 40 overtime and 10 structural overtime give 400.
            return atrasos.Sum(x => x.BrutoCotizableAtraso + x.ImporteProrrataAtraso + x.HorasExtraAtraso + x.HorasExtraEstructuralesAtraso);
        }

        #endregion Metodos
    }
}
