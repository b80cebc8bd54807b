using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Household-employee payroll calculation. Contribution bases come from the band in
    /// LimitesEmpleadosHogar that holds the worker's monthly pay, then are prorated by days
    /// contributed while registered. The last band in that list is the monthly ceiling.
    /// </summary>
    public class CalculoNominaRegimenEmpleadosHogar : CalculoNominaBase
    {
        /// <summary>
        /// This is the same CommonCotizacion passed to the base constructor. It is kept here so the
        /// exempt-allowance daily and per-km rates can be read from it.
        /// </summary>
        public CommonCotizacion BasesCotizacion { get; set; }

        #region Sobreescritura de propiedades/Métodos

        /// <summary>
        /// Obtiene el máximo de días cotizados al alta que puede tener un mes.
        /// Concretamente, el mes de febrero que tiene excepciones de días, máximo 30.
        /// </summary>
        public override decimal DiasMesBases
        {
            get { return 30; }
        }

        public override decimal LimiteMaximoMensualBAT
        {
            get
            {
                // The last entry of LimitesEmpleadosHogar is taken as the top band, so that list
                // must be ordered by retribution. The cast assumes Tarifa is a
                // GrupoTarifaRegimenEmpleadosHogar; any other type ends in a
                // NullReferenceException.
                return (Tarifa as GrupoTarifaRegimenEmpleadosHogar).LimitesEmpleadosHogar.Last().CotizacionMensual;
            }
        }

        protected internal CalculoNominaRegimenEmpleadosHogar(CommonCotizacion porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
                                                                    DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(fechaInicio, fechaFin, trabajador, contrato, ficha, porcentajeCotizacion, centro, repositoryFactory, conceptosCalculadosService)
        {
            BasesCotizacion = porcentajeCotizacion;
        }

        /// <summary>
        /// Normaliza la base de cotización por contingencias comunes realizada en el mes aplicando los cálculos específicos del
        /// régimen que no puedan ser realizados en el cálculo previo de la nómina.
        /// </summary>
        /// <param name="bcc">Importe base de cotización por contingencias comunes sin normalizar.</param>
        /// <param name="calcularSolidaridad">Indica si se van a calcular, o no, los excesos de la base de cotización por contingencias comunes
        /// para ser utilizados en el cálculo de la solidaridad. El valor por defecto es true.</param>
        /// <returns>Obtiene la base de cotización por contingencias comunes normalizada, redondeada.</returns>
        public override decimal NormalizarBCC(decimal bcc, bool calcularSolidaridad = true)
        {
            //Calcular exceso respecto a la base mínima de cotización por CC, para los días cotizados al alta del mes
            decimal total = ObtenerBaseCotizacionMensual(bcc, DiasCotizadosAlta);

            // The surplus tranches are worked out from the banded base before the IT,
            // minimum-base, ERE and substitute-worker amounts are added. Those later amounts never
            // feed the solidarity surplus.
            if (calcularSolidaridad)
            {
                // The solidarity ceiling is the top band's monthly amount prorated to the
                // registered days. With DiasMes at 30, a ceiling of 3000 over 15 days gives 1500.
                AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(total, ((GrupoTarifaRegimenEmpleadosHogar)Tarifa).LimitesEmpleadosHogar.Last().CotizacionMensual / DiasMes * DiasCotizadosAlta);
            }

            //Se suman al total de la base de cotización las cantidades cotizadas por base mínima y días ERE si existen
            if (CalculoPrestacionesIT != null)
            {
                total += CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
            }

            total += ImporteCotizadoBaseMinimaCC + BCCDiasEre;

            // For a relief worker replacing a retiree, the substituted worker's base acts as a
            // floor. The normalized base is raised to it, never lowered.
            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (BCCTrabajadorSustituido > total)
                {
                    total = BCCTrabajadorSustituido.Value;
                }
            }

            return total;
        }

        /// <summary>
        /// Normaliza la base de cotización por contingencias profesionales realizada en el mes aplicando los cálculos específicos del
        /// régimen que no puedan ser realizados en el cálculo previo de la nómina.
        /// </summary>
        /// <param name="bcp">Importe base de cotización por contingencias profesionales sin normalizar.</param>
        /// <returns>Obtiene la base de cotización por contingencias profesionales normalizada, redondeada.</returns>
        public override decimal NormalizarBCP(decimal bcp)
        {
            //Calcular exceso respecto a la base mínima de cotización por CP, para los días cotizados al alta del mes
            decimal bcpNormalizada = ObtenerBaseCotizacionMensual(bcp, DiasCotizadosAlta);

            //Se suman al total de la base de cotización las cantidades cotizadas por base mínima y días ERE si existen
            if (CalculoPrestacionesIT != null)
            {
                bcpNormalizada += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
            }

            bcpNormalizada += ImporteCotizadoBaseMinimaCP + BCPDiasEre;

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (BCPTrabajadorSustituido > bcpNormalizada)
                {
                    bcpNormalizada = BCPTrabajadorSustituido.Value;
                }
            }

            return bcpNormalizada;
        }

        /// <summary>
        /// The unemployment, vocational-training and FOGASA bases all repeat the CP normalization
        /// below. Any change to NormalizarBCP has to be mirrored in these three methods.
        /// </summary>
        protected override decimal NormalizarBaseDesempleo(decimal bcp)
        {
            //Calcular exceso respecto a la base mínima de cotización por CP, para los días cotizados al alta del mes
            decimal total = ObtenerBaseCotizacionMensual(bcp, DiasCotizadosAlta);

            //Se suman al total de la base de cotización las cantidades cotizadas por base mínima y días ERE si existen
            if (CalculoPrestacionesIT != null)
            {
                total += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
            }

            total += ImporteCotizadoBaseMinimaCP + BCPDiasEre;

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (BCPTrabajadorSustituido > total)
                {
                    total = BCPTrabajadorSustituido.Value;
                }
            }

            return total;
        }

        protected override decimal NormalizarBaseFormacionProfesional(decimal bcp)
        {
            //Calcular exceso respecto a la base mínima de cotización por CP, para los días cotizados al alta del mes
            decimal total = ObtenerBaseCotizacionMensual(bcp, DiasCotizadosAlta);

            //Se suman al total de la base de cotización las cantidades cotizadas por base mínima y días ERE si existen
            if (CalculoPrestacionesIT != null)
            {
                total += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
            }

            total += ImporteCotizadoBaseMinimaCP + BCPDiasEre;

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (BCPTrabajadorSustituido > total)
                {
                    total = BCPTrabajadorSustituido.Value;
                }
            }

            return total;
        }

        protected override decimal NormalizarBaseFogasa(decimal bcp)
        {
            //Calcular exceso respecto a la base mínima de cotización por CP, para los días cotizados al alta del mes
            decimal total = ObtenerBaseCotizacionMensual(bcp, DiasCotizadosAlta);

            //Se suman al total de la base de cotización las cantidades cotizadas por base mínima y días ERE si existen
            if (CalculoPrestacionesIT != null)
            {
                total += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
            }

            total += ImporteCotizadoBaseMinimaCP + BCPDiasEre;

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (BCPTrabajadorSustituido > total)
                {
                    total = BCPTrabajadorSustituido.Value;
                }
            }

            return total;
        }

        /// <summary>
        /// Obtiene el importe de dias cotizados multiplicado por la base de cotización
        /// Si la base de cotización se encuentra entre los valores mínimo y máximo del "limitecotizacion", se utiliza el valor cotización del "limitecotizacion"
        /// </summary>
        public override decimal ObtenerBaseCotizacionMensual(decimal bc, decimal diasCotizadosAlta)
        {
            decimal topeCotizacion = default;
            // With zero or negative registered days, the method returns 0 without looking up a
            // band or dividing.
            if (diasCotizadosAlta > 0)
            {
                // If Tarifa is not the household tariff, topeCotizacion stays 0. The 2019+ branch
                // below then casts Tarifa again and would throw.
                if (Tarifa is GrupoTarifaRegimenEmpleadosHogar grupoTarifa)
                {
                    // The pay is scaled up to a full month before the band lookup. With DiasMes at
                    // 30, 600 earned over 15 days is treated as 1200 a month. A zero or negative
                    // bc is used as it stands to avoid scaling it.
                    decimal baseProporcional = bc > 0 ? (bc / diasCotizadosAlta) * DiasMes : bc;
                    try
                    {
                        // If no band holds the monthly figure, FirstOrDefault returns null and
                        // reading CotizacionMensual throws. That exception is swapped for an
                        // InvalidOperationException with the translated
                        // "LimiteCotizacionNoEncontrado" message.
                        topeCotizacion = grupoTarifa.LimitesEmpleadosHogar.ToList().Where(x => baseProporcional.IsBetween(x.DesdeRetribucion, x.HastaRetribucion)).FirstOrDefault().CotizacionMensual;
                    }
                    catch (Exception)
                    {
                        throw new InvalidOperationException(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("LimiteCotizacionNoEncontrado"));
                    }
                }
                //Si la fecha de inicio de devengo es desde 2019, La base de cotizacion mensual se calcula sobre la cotización/máx si es el máximo se hace al final
                if (FechaInicio.Year >= 2019)
                {
                    var cotizacionMaxima = (Tarifa as GrupoTarifaRegimenEmpleadosHogar).LimitesEmpleadosHogar.Last().CotizacionMensual;
                    // From 2019, when the pay falls in the top band, the actual pay is kept as
                    // long as its monthly equivalent does not exceed the ceiling. Only above the
                    // ceiling is the ceiling prorated by days.
                    if (cotizacionMaxima == topeCotizacion)
                    {
                        //Se obtiene la diferencia de retribución para cada día calculado 
                        if (((bc / diasCotizadosAlta) * DiasMes) <= cotizacionMaxima)
                        {
                            // In this case the result is the unprorated bc itself, not a band
                            // amount. For example, 1400 over 15 days scales to 2800; if the
                            // ceiling is 3000, the method returns 1400.
                            topeCotizacion = bc;
                        }
                        else
                        {
                            //base cotización máxima mensual / DiasMes (30) * DiasCotizadosAlta
                            topeCotizacion = cotizacionMaxima;
                            // With a ceiling of 3000, DiasMes at 30 and 10 days, this gives 1000
                            // after rounding.
                            topeCotizacion = (topeCotizacion / DiasMes) * diasCotizadosAlta;
                            topeCotizacion = topeCotizacion.Redondear();
                        }
                    }
                    else
                    {
                        //base cotización máxima mensual / DiasMes (30) * DiasCotizadosAlta
                        topeCotizacion = (topeCotizacion / DiasMes) * diasCotizadosAlta;
                        // Below the top band, the band's fixed monthly amount is prorated. For
                        // example, a band amount of 900 over 20 days with DiasMes at 30 gives 600.
                        topeCotizacion = topeCotizacion.Redondear();
                    }
                }
                //Antes de 2019, La base de cotizacion mensual se calcula sobre la base máxima o mínima directamente, sin aplicar el límite máximo al final
                else
                {
                    //base cotización máxima mensual / DiasMes (30) * DiasCotizadosAlta
                    topeCotizacion = (topeCotizacion / DiasMes) * diasCotizadosAlta;
                    // Before 2019 every band, the top one included, is prorated the same way, with
                    // no check of actual pay against the ceiling.
                    topeCotizacion = topeCotizacion.Redondear();
                }
            }

            return topeCotizacion;
        }

        /// <summary>
        /// Método de utilidad que nos permite obtener el máximo de la base de cotización calculada (proporcional)
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            // The minimum and maximum helpers all resolve to the same banded amount. The band
            // amount acts as both floor and cap for the given days.
            return ObtenerBaseCotizacionMensual(BCC, diasCotizadosAlta);
        }

        /// <summary>
        /// Método de utilidad que nos permite obtener el máximo de la base de cotización calculada (proporcional)
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return ObtenerBaseCotizacionMensual(BCP, diasCotizadosAlta);
        }

        /// <summary>
        /// Método de utilidad que nos permite obtener el mínimo de la base de cotización calculada (proporcional)
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            return ObtenerBaseCotizacionMensual(BCC, diasCotizadosAlta);
        }

        /// <summary>
        /// Método de utilidad que nos permite obtener el mínimo de la base de cotización calculada (proporcional)
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return ObtenerBaseCotizacionMensual(BCP, diasCotizadosAlta);

        }

        /// <summary>
        /// Obtiene el valor mínimo calculado en base al valor del atributo "BCC"
        /// </summary>
        public override decimal MinimoMesCalculadoCC
        {
            get
            {
                decimal minimoMesCalculado;
                minimoMesCalculado = ObtenerBaseCotizacionMensual(BCC, DiasCotizadosAlta);
                return minimoMesCalculado;
            }
        }

        /// <summary>
        /// Obtiene el valor mínimo calculado usando el método de utilidad "ObtenerBaseCotizacionMensual". Este contendrá un número base proporcional
        /// </summary>
        public override decimal MinimoMesCalculadoCP
        {
            get
            {
                decimal minimoMesCalculado;
                minimoMesCalculado = ObtenerBaseCotizacionMensual(BCP, DiasCotizadosAlta);
                return minimoMesCalculado;

            }
        }

        public override decimal MaximoMesCalculadoCC
        {
            get
            {
                decimal maximoMesCalculado;
                maximoMesCalculado = ObtenerBaseCotizacionMensual(BCC, DiasCotizadosAlta);
                return maximoMesCalculado;
            }
        }
        public override decimal MaximoMesCalculadoCP
        {
            get
            {
                decimal maximoMesCalculado;
                maximoMesCalculado = ObtenerBaseCotizacionMensual(BCP, DiasCotizadosAlta);
                return maximoMesCalculado;

            }
        }

        public override decimal NormalizarBRDCC(decimal brdcc)
        {
            // The floor is the banded base for a single registered day. BRDCC is itself compared
            // with that one-day amount, so it is treated as a per-day figure.
            decimal baseMinimaCalculada = ObtenerMinimoMesCalculadoCC(1);
            if (brdcc < baseMinimaCalculada)
            {
                brdcc = baseMinimaCalculada;
            }
            return brdcc;
        }

        public override decimal NormalizarBRDCP(decimal brdcp, decimal? totaldiasCotizados = null)
        {
            // This is the same one-day floor as NormalizarBRDCC, built from BCP.
            decimal baseMinimaCalculada = ObtenerMinimoMesCalculadoCP(1);
            if (brdcp < baseMinimaCalculada)
            {
                brdcp = baseMinimaCalculada;
            }
            return brdcp;
        }

        public override decimal CalcularImporteExentoCotizacion()
        {
            // These assignments store each exempt amount on the calculation.
            // CalcularImporteNoExentoCotizacion reads them later.
            ImporteExentoPernoctacionEspanya = CalcularImporteExentoCotizacion(DietasPernoctacionEspanya, BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaEspaña);
            ImporteExentoNoPernoctacionEspanya = CalcularImporteExentoCotizacion(DietasNoPerNoctacionEspanya, BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaEspaña);
            ImporteExentoPernoctacionExtranjero = CalcularImporteExentoCotizacion(DietaPernoctacionExtranjero, BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaExtranjero);
            ImporteExentoNoPernoctacionExtranjero = CalcularImporteExentoCotizacion(DietaSinPernoctacionExtranjero, BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaExtranjero);
            decimal importeKmDiario = default;
            // With no tax agency set, the state per-km rate applies.
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf == null)
            {
                importeKmDiario = BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
            }
            // A tax agency value not listed below leaves the per-km rate at 0, so the whole
            // mileage amount ends up non-exempt.
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf != null)
            {
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.AEAT)
                {
                    importeKmDiario = BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Alava)
                {
                    importeKmDiario = BasesCotizacion.ImporteKilometrajeExentoCotizacionAlava;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Bizkaia)
                {
                    importeKmDiario = BasesCotizacion.ImporteKilometrajeExentoCotizacionVizcaya;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Navarra)
                {
                    importeKmDiario = BasesCotizacion.ImporteKilometrajeExentoCotizacionNavarra;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                {
                    importeKmDiario = BasesCotizacion.ImporteKilometrajeExentoCotizacionGuipuzcoa;
                }
            }
            ImporteExentoKilometraje = CalcularImporteExentoCotizacion(Kilometraje, importeKmDiario);
            return ImporteExentoPernoctacionEspanya + ImporteExentoNoPernoctacionEspanya + ImporteExentoPernoctacionExtranjero + ImporteExentoNoPernoctacionExtranjero + ImporteExentoKilometraje;
        }

        public override decimal CalcularImporteNoExentoCotizacion()
        {
            //debe ejecutarse después de CalcularImporteExentoCotizacion
            if ((ImporteExentoPernoctacionEspanya + ImporteExentoNoPernoctacionEspanya + ImporteExentoPernoctacionExtranjero + ImporteExentoNoPernoctacionExtranjero + ImporteExentoKilometraje) == 0) CalcularImporteExentoCotizacion();
            ImporteNoExentoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(DietasPernoctacionEspanya, ImporteExentoPernoctacionEspanya);
            ImporteNoExentoNoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(DietasNoPerNoctacionEspanya, ImporteExentoNoPernoctacionEspanya);
            ImporteNoExentoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(DietaPernoctacionExtranjero, ImporteExentoPernoctacionExtranjero);
            ImporteNoExentoNoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(DietaSinPernoctacionExtranjero, ImporteExentoNoPernoctacionExtranjero);
            ImporteNoExentoKilometraje = CalcularImporteNoExentoCotizacion(Kilometraje, ImporteExentoKilometraje);
            return ImporteNoExentoPernoctacionEspanya + ImporteNoExentoNoPernoctacionEspanya + ImporteNoExentoPernoctacionExtranjero + ImporteNoExentoNoPernoctacionExtranjero + ImporteNoExentoKilometraje;
        }

        /// <summary>
        /// Calcula el exceso de la BC mensual por contingencias comunes respecto el valor máximo mensual. 
        /// En el casod de un mes con más de 30 días cotizados al alta calculará únicamente todos los que superen los 30 días.
        /// El método reimplementa la lógica de CalcularTramosExcesoBCCAdicionalSolidaridad para que considere los excesos de bases
        /// de cotización generados por las varias fichas que pueden existir en un mismo mes.
        /// (Importes brutos totales de cada nómina + sumatorio del campo importe de los conceptos salariales que son el exceso teorico, los cuales se restan posteriormente)
        /// </summary>
        /// <param name="bcc">BC</param>
        /// <param name="maximo">Valor máximo de la BC mensual</param>
        public override void AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(decimal bcc, decimal maximo)
        {
            // Working copies are used because the multi-ficha branch accumulates into them, while
            // bcc and maximo must stay as passed in.
            decimal base1 = bcc;
            decimal maximo1 = maximo;
            decimal diasCotizadosAlta = DiasCotizadosAlta;
            //Contenedor final de excesos teoricos del mes
            decimal excesoTeoricoTramo1 = default(decimal);
            decimal excesoTeoricoTramo2 = default(decimal);
            decimal excesoTeoricoTramo3 = default(decimal);
            //Contenedor final de excesos por tramos calculados
            IList<decimal> excesosBCCTramos = new List<decimal>() { decimal.Zero, decimal.Zero, decimal.Zero };
            //Si existe más de una ficha sumar todas las bases de cotización y se guarda en una variable nueva
            if (FichasDelMes.Count > 1)
            {
                // With several fichas but no settled payslips, the tranches stay at zero for this
                // ficha.
                if (NominasDelMes != null && NominasDelMes.Count > 0) //Se ha liquidado al menos una nómina de la misma "Ficha" y mes
                {
                    // Only payslips of lower-numbered fichas are added. Each ficha therefore
                    // counts those settled before it and never counts itself twice. For example,
                    // ficha 2 adds ficha 1's gross CC and days.
                    foreach (Nomina nomOb in NominasDelMes.Where(x => x.Ficha.Numero < Ficha.Numero))
                    {
                        //Sumatorio de las bases de cotización
                        base1 += nomOb.GetImporteBrutoContingenciasComunes();
                        //Sumatorio de los días cotizados
                        diasCotizadosAlta = diasCotizadosAlta + nomOb.DiasCotizadosAlta;
                        //Se actualiza el límite de retribución
                        maximo1 = ((GrupoTarifaRegimenEmpleadosHogar)Tarifa).LimitesEmpleadosHogar.Last().CotizacionMensual / DiasMes * diasCotizadosAlta;

                        //Sumatorio de los importes de los conceptos de exceso teorico calculados en las diferentes nominas
                        excesoTeoricoTramo1 += nomOb.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST1.GetIntValue().ToString()).Sum(x => x.Importe);
                        // The theoretical surplus already charged through the CAST1–CAST3 concepts
                        // on earlier payslips is summed, so it can be deducted from the combined
                        // surplus.
                        excesoTeoricoTramo2 += nomOb.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST2.GetIntValue().ToString()).Sum(x => x.Importe);
                        excesoTeoricoTramo3 += nomOb.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST3.GetIntValue().ToString()).Sum(x => x.Importe);


                    }
                    /**
                     * Se calculan los excesos
                     */
                    IList<decimal> excesosBCCCalculados = new List<decimal>();
                    IList<decimal> excesosBCCTramosAux = new List<decimal>();
                    excesosBCCCalculados = CalcularTramosExcesoBCCAdicionalSolidaridad(base1, maximo1);
                    excesosBCCTramosAux = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);

                    if (excesosBCCCalculados != null)
                    {
                        if (excesosBCCCalculados.Count > 0)
                        {
                            // The combined surplus minus what earlier payslips already posted
                            // leaves only this ficha's share. If earlier payslips posted more than
                            // the combined surplus, the result can be negative.
                            excesosBCCTramos[0] = excesosBCCCalculados[0] - excesoTeoricoTramo1;
                            excesosBCCTramos[1] = excesosBCCCalculados[1] - excesoTeoricoTramo2;
                            excesosBCCTramos[2] = excesosBCCCalculados[2] - excesoTeoricoTramo3;
                        }
                    }
                }
            }
            else
            {
                excesosBCCTramos = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);
            }

            //Se guardan los excesos calculados en los atributos del cálculo
            ExcesoBCCTramo1 = excesosBCCTramos[0];
            ExcesoBCCTramo2 = excesosBCCTramos[1];
            ExcesoBCCTramo3 = excesosBCCTramos[2];
        }
        #endregion
    }
}
