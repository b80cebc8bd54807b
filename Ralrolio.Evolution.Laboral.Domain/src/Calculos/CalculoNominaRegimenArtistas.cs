/*
 * Computes monthly BCC and BCP contribution bases for a payroll whose tariff group can define
 * bands of daily remuneration, each band with its own daily contribution amount. GetBCCTotal and
 * GetBCPTotal build these bases from the daily averages BDCC and BDCP. Each average is looked up
 * in the bands through ObtenerBaseCotizacionDiaria, raised to a minimum, multiplied back by the
 * contributed days and clamped to the group's monthly limits. The Normalizar overrides then add
 * the IT, minimum-base and ERE amounts and may swap in a replaced worker's base; the unemployment,
 * training and Fogasa bases reuse the BCP path. GetBCCTotal also fills the three ExcesoBCCTramo
 * values as a side effect, pooling earlier payrolls of the month when the worker has several
 * fichas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class CalculoNominaRegimenArtistas : CalculoNominaBase
    {
        /// <summary>
        /// Cache for DiasBaja where 0 also means not yet computed, so a genuine total of zero is
        /// summed again on every read.
        /// </summary>
        private decimal diasBaja = 0;

        public CommonCotizacion BasesCotizacion { get; set; }

        /// <summary>
        /// Daily average of BCC over the contributed days; with DiasCotizados at 0 the decimal
        /// division throws.
        /// </summary>
        private decimal BDCC => BCC / DiasCotizados; 

        /// <summary>
        /// Overtime is taken out before averaging because GetBCPTotal adds it back in full after
        /// the banding, so it escapes the daily band and only meets the monthly limits. Example:
        /// BCP 3300, overtime 300 and 30 days give 100 per day.
        /// </summary>
        private decimal BDCP => (BCP - ImporteHorasExtraNormalesYEstructurales) / DiasCotizados;

        public override decimal BCPTotal => base.BCPTotal;

        /// <summary>
        /// The daily figure is raised to the age-based minimum while it is below the band amount;
        /// at or above the band amount, the band amount is used. The result is multiplied by
        /// DiasCotizados, overtime is added, and the total is clamped to MaximoMes or
        /// ObtenerMinimoCotizacionCP. Example: bdcp 100, band 150, minimum 40, 30 days and overtime
        /// 200 give 3000 + 200 = 3200, which is kept if it lies between the monthly limits.
        /// </summary>
        public decimal GetBCPTotal(decimal bdcp)
        {
            decimal baseCotizacionDiaria = 0; 

            decimal minimoCotizacion = ObtenerBaseMinimaDCP();
            decimal tope = ObtenerBaseCotizacionDiaria(bdcp);
            // When ObtenerBaseCotizacionDiaria returns 0 (no artists' tariff, and neither a
            // matching band nor a daily maximum), any non-negative bdcp takes the else branch and
            // the period base starts from 0 before overtime.
            if (bdcp < tope)
            {
                if (bdcp < minimoCotizacion)
                {
                    baseCotizacionDiaria = minimoCotizacion * DiasCotizados;
                }
                else
                {
                    baseCotizacionDiaria = bdcp * DiasCotizados;
                }
            }
            else
            {
                baseCotizacionDiaria = tope * DiasCotizados;
            }
            baseCotizacionDiaria += this.ImporteHorasExtraNormalesYEstructurales;

            // MaximoMes is read with .Value, so the group limit has to carry a monthly maximum;
            // the maximum check is made first and the minimum check only runs when it fails.
            if (baseCotizacionDiaria > LimiteGrupoTarifa.MaximoMes.Value)
            {
                baseCotizacionDiaria = LimiteGrupoTarifa.MaximoMes.Value;
            }
            else if (baseCotizacionDiaria < ObtenerMinimoCotizacionCP(DiasCotizados))
            {
                baseCotizacionDiaria = ObtenerMinimoCotizacionCP(DiasCotizados);
            }

            return baseCotizacionDiaria;
        }

        /// <summary>
        /// Unemployment, training and Fogasa totals mirror the BCP total, in line with the
        /// Normalizar overrides below that share the BCP computation.
        /// </summary>
        public override decimal BaseDesempleoTotal => BCPTotal;

        public override decimal BaseFormacionProfesionalTotal => BCPTotal;

        public override decimal BaseFogasaTotal => BCPTotal;

        public decimal DiasBaja
        {
            get
            {
                // Sums DiasBaja over every IT benefit entry, counting a missing list as 0; nothing
                // is cached while CalculoPrestacionesIT is null.
                if (diasBaja == 0 && CalculoPrestacionesIT != null)
                    diasBaja = CalculoPrestacionesIT.ImportePrestaciones != null ? CalculoPrestacionesIT.ImportePrestaciones.Sum(x => x.DiasBaja) : 0;
                return diasBaja;
            }
        }

    protected internal CalculoNominaRegimenArtistas(CommonCotizacion porcentajeCotizacion,
                                                         IRepositoryFactory repositoryFactory,
                                                         IConceptosCalculadosService conceptosCalculadosService,
                                                         DateTime fechaInicio,
                                                         DateTime fechaFin,
                                                         Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Trabajador trabajador,
                                                         Contrato contrato,
                                                         Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha ficha,
                                                         Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Centro centro) :
            base(fechaInicio, fechaFin, trabajador, contrato, ficha, porcentajeCotizacion, centro, repositoryFactory, conceptosCalculadosService)
        {
            this.BasesCotizacion = porcentajeCotizacion;
        }

        /// <summary>
        /// The incoming bcc is not used: the base is rebuilt from BDCC through GetBCCTotal, whose
        /// default flag also recomputes the ExcesoBCCTramo values on every call. IT, minimum-base
        /// and ERE amounts are added after GetBCCTotal has clamped its own part, so they are not
        /// limited by MaximoMes here.
        /// </summary>
        public override decimal NormalizarBCC(decimal bcc, bool calcularSolidaridad = true)
    {
        decimal bcc1 = GetBCCTotal(BDCC);
        if (CalculoPrestacionesIT != null)
            bcc1 += CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
        bcc1 += ImporteCotizadoBaseMinimaCC + BCCDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bccTrabajadorSustituido = BCCTrabajadorSustituido;
          decimal num = bcc1;
          // The replaced worker's base wins only when it is larger. The single & evaluates both
          // sides, but a null value yields 0 from GetValueOrDefault and false from HasValue, so
          // null never replaces the computed base.
          if (bccTrabajadorSustituido.GetValueOrDefault() > num & bccTrabajadorSustituido.HasValue)
          {
            bccTrabajadorSustituido = BCCTrabajadorSustituido;
            bcc1 = bccTrabajadorSustituido.Value;
          }
        }
        return bcc1;
    }

    /// <summary>
    /// Same additions and replacement rule as NormalizarBCC, but it starts from the caller's bcc as
    /// given, so no banding, clamping or solidarity tranches are recomputed.
    /// </summary>
    public decimal NormalizarBCCNetos(decimal bcc)
    {
        decimal bcc1 = bcc;
        if (CalculoPrestacionesIT != null)
          bcc1 += CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
        decimal bcc2 = bcc1 + ImporteCotizadoBaseMinimaCC + BCCDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bccTrabajadorSustituido = BCCTrabajadorSustituido;
          decimal num = bcc2;
          if (bccTrabajadorSustituido.GetValueOrDefault() > num & bccTrabajadorSustituido.HasValue)
          {
            bccTrabajadorSustituido = BCCTrabajadorSustituido;
            bcc2 = bccTrabajadorSustituido.Value;
          }
        }
        return bcc2;
    }

    /// <summary>
    /// bcp is ignored; the base is rebuilt from BDCP with GetBCPTotal, then the IT, minimum-base
    /// and ERE amounts are added and the replacement rule applies with BCPTrabajadorSustituido.
    /// NormalizarBaseDesempleo, NormalizarBaseFormacionProfesional and NormalizarBaseFogasa repeat
    /// these steps line for line, so a change here has to be made there too.
    /// </summary>
    public override decimal NormalizarBCP(decimal bcp)
    {
        decimal bcp1 = GetBCPTotal(BDCP);
        if (CalculoPrestacionesIT != null)
          bcp1 += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
        decimal bcp2 = bcp1 + ImporteCotizadoBaseMinimaCP + BCPDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bcpTrabajadorSustituido = BCPTrabajadorSustituido;
          decimal num = bcp2;
          if (bcpTrabajadorSustituido.GetValueOrDefault() > num & bcpTrabajadorSustituido.HasValue)
          {
            bcpTrabajadorSustituido = BCPTrabajadorSustituido;
            bcp2 = bcpTrabajadorSustituido.Value;
          }
        }
        return bcp2;
    }

    /// <summary>
    /// Professional counterpart of NormalizarBCCNetos: keeps the caller's bcp and only adds the IT,
    /// minimum-base and ERE amounts before the replacement check.
    /// </summary>
    public decimal NormalizarBCPNetos(decimal bcp)
    {
        decimal bcp1 = bcp;
        if (CalculoPrestacionesIT != null)
          bcp1 += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
        decimal bcp2 = bcp1 + ImporteCotizadoBaseMinimaCP + BCPDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bcpTrabajadorSustituido = BCPTrabajadorSustituido;
          decimal num = bcp2;
          if (bcpTrabajadorSustituido.GetValueOrDefault() > num & bcpTrabajadorSustituido.HasValue)
          {
            bcpTrabajadorSustituido = BCPTrabajadorSustituido;
            bcp2 = bcpTrabajadorSustituido.Value;
          }
        }
        return bcp2;
    }

    /// <summary>
    /// Same steps as NormalizarBCP, so the unemployment base equals the normalised BCP.
    /// </summary>
    protected override decimal NormalizarBaseDesempleo(decimal bcp)
    {
        decimal bcp1 = GetBCPTotal(BDCP);
        if (CalculoPrestacionesIT != null)
          bcp1 += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
        decimal bcp2 = bcp1 + ImporteCotizadoBaseMinimaCP + BCPDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bcpTrabajadorSustituido = BCPTrabajadorSustituido;
          decimal num = bcp2;
          if (bcpTrabajadorSustituido.GetValueOrDefault() > num & bcpTrabajadorSustituido.HasValue)
          {
            bcpTrabajadorSustituido = BCPTrabajadorSustituido;
            bcp2 = bcpTrabajadorSustituido.Value;
          }
        }
        return bcp2;
    }

    /// <summary>
    /// Same steps as NormalizarBCP, so the training base equals the normalised BCP.
    /// </summary>
    protected override decimal NormalizarBaseFormacionProfesional(decimal bcp)
    {
        decimal bcp1 = GetBCPTotal(BDCP);
        if (CalculoPrestacionesIT != null)
          bcp1 += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
        decimal bcp2 = bcp1 + ImporteCotizadoBaseMinimaCP + BCPDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bcpTrabajadorSustituido = BCPTrabajadorSustituido;
          decimal num = bcp2;
          if (bcpTrabajadorSustituido.GetValueOrDefault() > num & bcpTrabajadorSustituido.HasValue)
          {
            bcpTrabajadorSustituido = BCPTrabajadorSustituido;
            bcp2 = bcpTrabajadorSustituido.Value;
          }
        }
        return bcp2;
    }

    /// <summary>
    /// Same steps as NormalizarBCP, so the Fogasa base equals the normalised BCP.
    /// </summary>
    protected override decimal NormalizarBaseFogasa(decimal bcp)
    {
        decimal bcp1 = GetBCPTotal(BDCP);
        if (CalculoPrestacionesIT != null)
          bcp1 += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
        decimal bcp2 = bcp1 + ImporteCotizadoBaseMinimaCP + BCPDiasEre;
        if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
        {
          decimal? bcpTrabajadorSustituido = BCPTrabajadorSustituido;
          decimal num = bcp2;
          if (bcpTrabajadorSustituido.GetValueOrDefault() > num & bcpTrabajadorSustituido.HasValue)
          {
            bcpTrabajadorSustituido = BCPTrabajadorSustituido;
            bcp2 = bcpTrabajadorSustituido.Value;
          }
        }
        return bcp2;
    }

    public override decimal BCCTotal => base.BCCTotal;

    /// <summary>
    /// Same banding as GetBCPTotal, but with ObtenerBaseMinimaDCC and no overtime step. Before the
    /// monthly clamp it computes maximoRetribucion over DiasCotizadosAlta. When calcularSolidaridad
    /// is true it also hands the excess to AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad, so a
    /// caller that only wants the figure passes false to leave the tranches untouched.
    /// </summary>
    public decimal GetBCCTotal(decimal bdcc, bool calcularSolidaridad = true)
    {      
        decimal baseCotizacionDiaria = 0;

        decimal minimoCotizacion = ObtenerBaseMinimaDCC();
        decimal topeDiario = ObtenerBaseCotizacionDiaria(bdcc);
        decimal maximoRetribucion = ObtenerBaseMaximaCC(DiasCotizadosAlta, bdcc);

        if (bdcc < topeDiario)
        {
            if (BDCC < minimoCotizacion)
            {
                baseCotizacionDiaria = minimoCotizacion * DiasCotizados;
            }
            else
            {
                baseCotizacionDiaria = bdcc * DiasCotizados;
            }
        }
        else
        {
            baseCotizacionDiaria = topeDiario * DiasCotizados;
        } 

            if (calcularSolidaridad)
            {
                // The amount sent for the tranches is the part above the banded base plus
                // maximoRetribucion, or the plain period amount when there is no excess. Example:
                // bdcc 200, 30 days and band 150 give 6000 against 4500, so 1500 +
                // maximoRetribucion (say 4500) = 6000 is passed.
                var primerFormulaARestar = bdcc * DiasCotizados > baseCotizacionDiaria ? (bdcc * DiasCotizados - baseCotizacionDiaria) + maximoRetribucion : bdcc * DiasCotizados;
                AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(primerFormulaARestar, maximoRetribucion);
            }            
            // This clamp comes after the tranche step, so the excess is measured against the
            // unclamped banded base.
            if (baseCotizacionDiaria > LimiteGrupoTarifa.MaximoMes.Value)
            {
                baseCotizacionDiaria = LimiteGrupoTarifa.MaximoMes.Value;
            }
            else if (baseCotizacionDiaria < ObtenerMinimoCotizacionCC(DiasCotizados))
            {
                baseCotizacionDiaria = ObtenerMinimoCotizacionCC(DiasCotizados);
            }

            return baseCotizacionDiaria;
    }

    /// <summary>
    /// Ceiling used for the solidarity tranches. In daily mode the band amount times the days wins;
    /// without a band it is MaximoDia times the days, capped at MaximoMes. Other modes prorate
    /// MaximoMes over 30 days. With nothing configured the result is 0.
    /// </summary>
    private decimal ObtenerBaseMaximaCC(decimal diasCotizados, decimal bdcc)
    {
        decimal maximoRetribucion = 0;

        if(this.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
        {
            // In daily mode Tarifa has to be a GrupoTarifaRegimenArtistas, because the result of
            // the as-cast is dereferenced without a check.
            var limites = (this.Tarifa as GrupoTarifaRegimenArtistas).LimitesArtistas
                                   .Where(x => x.DesdeRetribucion <= bdcc
                                            && x.HastaRetribucion >= bdcc);
            var limiteRegimenArtistas = limites.FirstOrDefault();
            if (limiteRegimenArtistas != null)
                maximoRetribucion = limiteRegimenArtistas.CotizacionDiaria * diasCotizados;
            else if (this.LimiteGrupoTarifa.MaximoDia.HasValue)
            {
                maximoRetribucion = this.LimiteGrupoTarifa.MaximoDia.Value * diasCotizados;
                if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
                {
                    if (maximoRetribucion > this.LimiteGrupoTarifa.MaximoMes.Value)
                        maximoRetribucion = this.LimiteGrupoTarifa.MaximoMes.Value;
                }

                // Only this fallback branch leaves room for the ERE and IT amounts: if they push
                // the total past MaximoMes, the ceiling is cut so the sum equals MaximoMes.
                // Example: 4500 + ERE 300 + IT 0 = 4800 > 4500, so the ceiling becomes 4200.
                decimal bcc = maximoRetribucion + BCCDiasEre
                    + (CalculoPrestacionesIT != null ? CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias : 0);
                if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
                {
                    if (bcc > this.LimiteGrupoTarifa.MaximoMes.Value)
                        maximoRetribucion = this.LimiteGrupoTarifa.MaximoMes.Value
                        - (BCCDiasEre
                        + (CalculoPrestacionesIT != null ? CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias : 0));
                }
            }
        }
        else
        {
                // Example: MaximoMes 4500 and 20 days give 4500 / 30 * 20 = 3000.
                if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
                    maximoRetribucion = this.LimiteGrupoTarifa.MaximoMes.Value / 30 * diasCotizados;
        }

        return DecimalExtensions.Redondear(maximoRetribucion);
    }

    /// <summary>
    /// Sets the three ExcesoBCCTramo values. With at most one ficha in the month, they come
    /// straight from CalcularTramosExcesoBCCAdicionalSolidaridad. With several fichas, only the one
    /// with the highest Numero computes them, pooling earlier payrolls of the month. The other
    /// fichas, or a month with no NominasDelMes, keep all three at 0.
    /// </summary>
    public override void AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(decimal bcc, decimal maximo)
    {   
        decimal bccTotal = bcc;
        decimal bccTotalSinSolidaridad = bcc;
        // Days start from this payroll's DiasCotizadosAlta and grow with each pooled payroll's
        // days.
        decimal diasCotizadosTotal = DiasCotizadosAlta;

        decimal importeCast1Total = 0;
        decimal importeCast2Total = 0;
        decimal importeCast3Total = 0;

        IList<decimal> calculos = new List<decimal>
        {
            0,
            0,
            0
        };

        if (FichasDelMes.Count > 1)
        {
            if(this.NominasDelMes != null && this.NominasDelMes.Count > 0)
            {
                if (FichasDelMes.OrderBy(x => x.Numero).Last().Numero == this.Ficha.Numero)
                {
                    // Each lower-numbered ficha contributes its gross BCC amount, its BCC, its
                    // days and the CAST1, CAST2 and CAST3 deductions already charged in its
                    // payroll.
                    foreach (var item in NominasDelMes.Where(x => x.Ficha.Numero < this.Ficha.Numero))
                    {
                        bccTotal += item.GetImporteBrutoContingenciasComunes();
                        diasCotizadosTotal += item.DiasCotizadosAlta;
                        bccTotalSinSolidaridad += item.BCC;
                        importeCast1Total += (item.ConceptosSalariales.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionTrabajadorCAST1).ToString()).Sum(x => x.Importe));
                        importeCast2Total += (item.ConceptosSalariales.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionTrabajadorCAST2).ToString()).Sum(x => x.Importe));
                        importeCast3Total += (item.ConceptosSalariales.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionTrabajadorCAST3).ToString()).Sum(x => x.Importe));
                    }

                    IList<decimal> calculosAcumulados = new List<decimal>();
                    IList<decimal> calculosTrans = new List<decimal>();

                    // Both totals start at bcc, so the difference is the sum over earlier payrolls
                    // of gross amount minus BCC. Example: gross 5000 and BCC 4500 in one earlier
                    // payroll give 500.
                    decimal diferenciaImportes = bccTotal - bccTotalSinSolidaridad;
                    decimal maximoRetribucionTotal = ObtenerMaximoCotizacionCC(diasCotizadosTotal);
                    // The pooled excess is placed on top of the ceiling for all pooled days, the
                    // same shape as primerFormulaARestar in GetBCCTotal.
                    calculosAcumulados = CalcularTramosExcesoBCCAdicionalSolidaridad(diferenciaImportes + maximoRetribucionTotal, maximoRetribucionTotal);

                    calculosTrans = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);

                    // Tranche amounts already deducted in earlier payrolls are subtracted, so this
                    // payroll carries only the remainder of each tranche. Example: a pooled
                    // tranche 1 of 120 with 80 already deducted leaves 40.
                    if (calculosAcumulados != null && calculosAcumulados.Count > 0)
                    {
                        calculos[0] = calculosAcumulados[0] - importeCast1Total;
                        calculos[1] = calculosAcumulados[1] - importeCast2Total;
                        calculos[2] = calculosAcumulados[2] - importeCast3Total;
                    }
                }
            }
        }
        else
        {
            calculos = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);
        }
        this.ExcesoBCCTramo1 = calculos[0];
        this.ExcesoBCCTramo2 = calculos[1];
        this.ExcesoBCCTramo3 = calculos[2];
    }

        /// <summary>
        /// Daily BCC minimum: MinimoDia in daily mode, otherwise MinimoMes spread over
        /// DiasMesBases. It is 0 when the relevant limit is unset, which lets any daily figure pass
        /// the minimum check.
        /// </summary>
        private decimal ObtenerBaseMinimaDCC()
        {
            decimal baseCotizacionMinima = 0;

            if (this.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (this.LimiteGrupoTarifa.MinimoDia.HasValue)
                    baseCotizacionMinima = this.LimiteGrupoTarifa.MinimoDia.Value;
            }
            else
            {
                if (this.LimiteGrupoTarifa.MinimoMes.HasValue)
                    baseCotizacionMinima = this.LimiteGrupoTarifa.MinimoMes.Value / this.DiasMesBases;
            }

            return baseCotizacionMinima;
        }

        /// <summary>
        /// Age-based daily BCP minimum. Subtracting the birth ticks from today gives a DateTime
        /// counted from year 1, so its Year minus 1 is the completed years; a missing birth date
        /// counts as 18, i.e. adult. Age is taken on the current day, not on the payroll period.
        /// </summary>
        private decimal ObtenerBaseMinimaDCP()
        {
            decimal baseCotizacionMinimaDiaria = 0;
            int edadTrabajador = 18;
            if (Trabajador.FechaNacimiento.HasValue)
                edadTrabajador = (DateTime.Today.AddTicks(-Trabajador.FechaNacimiento.Value.Ticks).Year) - 1;
            if (edadTrabajador >= 18)
            {
                baseCotizacionMinimaDiaria = this.BasesCotizacion.LimiteMinimoDiarioBatMayores18;
            }
            else
            { 
                baseCotizacionMinimaDiaria = this.BasesCotizacion.LimiteMinimoDiarioBatMenores18;
            }
            return baseCotizacionMinimaDiaria;
        }

    /// <summary>
    /// Returns 0 when the tariff is not an artists' tariff. A daily base outside every configured
    /// band falls back to the group's daily maximum.
    /// </summary>
    public override decimal ObtenerBaseCotizacionDiaria(decimal baseDiaria)
    {
      decimal baseCotizacionDiaria = 0;
      GrupoTarifaRegimenArtistas tarifa = this.Tarifa as GrupoTarifaRegimenArtistas;
      if (tarifa != null)
      {
        // Bands are inclusive at both ends, and when bands overlap the first match in
        // LimitesArtistas order wins.
        LimiteRegimenArtistas limiteRegimenArtistas = tarifa.LimitesArtistas.Where(x => x.DesdeRetribucion <= baseDiaria && x.HastaRetribucion >= baseDiaria).FirstOrDefault();
        if (limiteRegimenArtistas != null)
          baseCotizacionDiaria = limiteRegimenArtistas.CotizacionDiaria;
        else if (this.LimiteGrupoTarifa.MaximoDia.HasValue)
          baseCotizacionDiaria = this.LimiteGrupoTarifa.MaximoDia.Value;
      }
      return baseCotizacionDiaria;
    }

    /// <summary>
    /// Each allowance type is limited by its own daily exempt amount from BasesCotizacion through
    /// the base-class overload. Each result is stored because CalcularImporteNoExentoCotizacion
    /// reads the stored values back.
    /// </summary>
    public override decimal CalcularImporteExentoCotizacion()
    {
        //Dietas exentas
        this.ImporteExentoPernoctacionEspanya = this.CalcularImporteExentoCotizacion(this.DietasPernoctacionEspanya, this.BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaEspaña);
        this.ImporteExentoNoPernoctacionEspanya = this.CalcularImporteExentoCotizacion(this.DietasNoPerNoctacionEspanya, this.BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaEspaña);
        this.ImporteExentoPernoctacionExtranjero = this.CalcularImporteExentoCotizacion(this.DietaPernoctacionExtranjero, this.BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaExtranjero);
        this.ImporteExentoNoPernoctacionExtranjero = this.CalcularImporteExentoCotizacion(this.DietaSinPernoctacionExtranjero, this.BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaExtranjero);

        //Kilometraje exento 
        decimal importeDiarioExentoKilometraje = 0;
        // The mileage exemption follows the tax agency of the ficha's work centre: none configured
        // or AEAT uses the state amount, and the four regional agencies use their own. Any other
        // value leaves 0 as the daily exempt amount.
        if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf == null)
            importeDiarioExentoKilometraje = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
        if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf != null)
        {
            if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.AEAT)
                importeDiarioExentoKilometraje = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
            else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Alava)
                importeDiarioExentoKilometraje = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionAlava;
            else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                importeDiarioExentoKilometraje = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionVizcaya;
            else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Navarra)
                importeDiarioExentoKilometraje = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionNavarra;
            else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                importeDiarioExentoKilometraje = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionGuipuzcoa;
        }
        this.ImporteExentoKilometraje = this.CalcularImporteExentoCotizacion(this.Kilometraje, importeDiarioExentoKilometraje);

        return this.ImporteExentoPernoctacionEspanya + this.ImporteExentoNoPernoctacionEspanya 
            + this.ImporteExentoPernoctacionExtranjero + this.ImporteExentoNoPernoctacionExtranjero 
            + this.ImporteExentoKilometraje;
    }

    /// <summary>
    /// Depends on the exempt amounts stored by CalcularImporteExentoCotizacion; if all five are
    /// still 0 it computes them first, so the two calls can come in either order. When the true
    /// exempt total is 0, this recomputation repeats on each call.
    /// </summary>
    public override decimal CalcularImporteNoExentoCotizacion()
    {
        if (this.ImporteExentoPernoctacionEspanya + this.ImporteExentoNoPernoctacionEspanya
           + this.ImporteExentoPernoctacionExtranjero + this.ImporteExentoNoPernoctacionExtranjero + this.ImporteExentoKilometraje == 0)
        {
            CalcularImporteExentoCotizacion();
        }
        // Each non-exempt part is derived from the gross allowance and its own stored exempt part.
        this.ImporteNoExentoPernoctacionEspanya = this.CalcularImporteNoExentoCotizacion(this.DietasPernoctacionEspanya, this.ImporteExentoPernoctacionEspanya);
        this.ImporteNoExentoNoPernoctacionEspanya = this.CalcularImporteNoExentoCotizacion(this.DietasNoPerNoctacionEspanya, this.ImporteExentoNoPernoctacionEspanya);
        this.ImporteNoExentoPernoctacionExtranjero = this.CalcularImporteNoExentoCotizacion(this.DietaPernoctacionExtranjero, this.ImporteExentoPernoctacionExtranjero);
        this.ImporteNoExentoNoPernoctacionExtranjero = this.CalcularImporteNoExentoCotizacion(this.DietaSinPernoctacionExtranjero, this.ImporteExentoNoPernoctacionExtranjero);
        this.ImporteNoExentoKilometraje = this.CalcularImporteNoExentoCotizacion(this.Kilometraje, this.ImporteExentoKilometraje);

        return this.ImporteNoExentoPernoctacionEspanya + this.ImporteNoExentoNoPernoctacionEspanya
            + this.ImporteNoExentoPernoctacionExtranjero + this.ImporteNoExentoNoPernoctacionExtranjero + this.ImporteNoExentoKilometraje;
    }
  }
}
