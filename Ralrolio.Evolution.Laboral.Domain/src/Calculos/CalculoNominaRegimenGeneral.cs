/*
 * Computes general-regime payroll contribution figures on top of CalculoNominaBase: FLC quotas,
 * common-contingency percentages adjusted by regime coefficients, exempt and non-exempt diet and
 * mileage amounts, the contribution base when AplicaCleroDiocesano holds, and two bonuses added to
 * a Sueldo. Every figure reads the CotizacionRegimenGeneral stored in BasesCotizacion at
 * construction. The two percentage getters cache their first result in private fields, and
 * AnyadirBonificacionCotizacionFuncionarios compares those adjusted values with the unadjusted
 * base percentages. CalcularImporteExentoCotizacion stores per-category exempt amounts that
 * CalcularImporteNoExentoCotizacion then reads, computing them itself first when they still sum to
 * zero.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    using System;

    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

    public class CalculoNominaRegimenGeneral : CalculoNominaBase
    {
        #region declaraciones

        /// <summary>
        /// Cache for PorcentajeContingenciasComunesEmpresa, filled on the first read and never
        /// cleared, so later changes to BasesCotizacion or the centre flags are not seen by this
        /// instance.
        /// </summary>
        private decimal? porcentajeContingenciasComunesEmpresa;
        /// <summary>
        /// Cache for PorcentajeContigenciasComunesTrabajador, with the same fill-once lifetime as
        /// the employer cache.
        /// </summary>
        private decimal? porcentajeContigenciasComunesTrabajador;

        #endregion

        #region <Propiedades>

        /// <summary>
        /// Regime-specific rates and coefficients, set by the constructor to the argument also
        /// handed to the base constructor and kept here with its concrete type so the members below
        /// can read the general-regime fields.
        /// </summary>
        public CotizacionRegimenGeneral BasesCotizacion { get; set; }

        public override decimal CuotaFLC
        {
            get
            {
                // Any of the three FLC payment flags takes precedence over FPHIB; the FLC
                // percentage is divided by 100, so with BCPTotal 1500 and a rate of 0.35 the quota
                // is 1500 × 0.0035 = 5.25.
                if (this.Centro.FLCPagoAnual || this.Centro.FLCPagoMensual || this.Centro.FLCPagoSemestral)
                {
                    return Math.Round(this.BCPTotal * (this.BasesCotizacion.PorcentajeCotizacionEmpresaModeloFLC / 100), 2);
                }

                // Reached only when no FLC flag is set; with neither FLC nor FPHIB the quota is
                // zero.
                if (this.Centro.FPHIB)
                {
                    return Math.Round(this.BCPTotal * this.BasesCotizacion.PorcentajeCotizacionEmpresaModeloFPHIB, 2);
                }

                return 0m;
            }
        }

        public override decimal CuotaFLCVacacionesNoDisfrutadas
        {
            get
            {
                // Without a CalculoFiniquito the result is zero; otherwise the same
                // FLC-before-FPHIB precedence as CuotaFLC is applied to
                // ImporteVacacionesNormalizadoCP instead of BCPTotal, e.g. 800 × 0.35 / 100 =
                // 2.80.
                if (this.CalculoFiniquito != null)
                {
                    if (this.Centro.FLCPagoAnual || this.Centro.FLCPagoMensual || this.Centro.FLCPagoSemestral)
                    {
                        return Math.Round(this.CalculoFiniquito.ImporteVacacionesNormalizadoCP * (this.BasesCotizacion.PorcentajeCotizacionEmpresaModeloFLC / 100), 2);
                    }

                    if (this.CalculoFiniquito != null && this.Centro.FPHIB)
                    {
                        return Math.Round(this.CalculoFiniquito.ImporteVacacionesNormalizadoCP * this.BasesCotizacion.PorcentajeCotizacionEmpresaModeloFPHIB, 2);
                    }
                }

                return 0;
            }
        }

        public override decimal PorcentajeContingenciasComunesEmpresa
        {
            get
            {
                // Returns the cached value, so the adjustments below run once per instance.
                if (this.porcentajeContingenciasComunesEmpresa.HasValue)
                {
                    return this.porcentajeContingenciasComunesEmpresa.Value;
                }

                // Both unadjusted base percentages are read because each reduction below is
                // applied to their sum, not to the employer share alone.
                var porcentajeContingencias = base.PorcentajeContingenciasComunesEmpresa;
                var porcentajeCT = base.PorcentajeContigenciasComunesTrabajador;
                // Only the first matching condition applies, and the third combines both
                // coefficients. With base percentages 23.60 and 4.70 and a coefficient of 0.1, the
                // employer share becomes 23.60 − 0.1 × 28.30 = 20.77.
                if (this.AplicaCoeficienteReductorMUNPALExclusionIT())
                {
                    porcentajeContingencias -= this.BasesCotizacion.CoeficienteEmpresasExcluidasContingenciaITEmpresa * (porcentajeContingencias + porcentajeCT);
                }
                else if (this.AplicaCoeficienteReductorMUNPALFuncionariosAdministracionLocalIntegradosRegimenGeneral())
                {
                    porcentajeContingencias -= this.BasesCotizacion.CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralEmpresa * (porcentajeContingencias + porcentajeCT);
                }
                else if (this.AplicaCoeficienteReductorMUNPALAyuntamientosIncluidosApartadoDos())
                {
                    porcentajeContingencias -= (this.BasesCotizacion.CoeficienteEmpresasExcluidasContingenciaITEmpresa + this.BasesCotizacion.CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralEmpresa) * (porcentajeContingencias + porcentajeCT);
                }

                // The additional firefighter rate is added after the reduction, so it is never
                // scaled by the coefficients above.
                if (this.AplicaCotizacionAdicionalPorJubilacionBomberos())
                {
                    porcentajeContingencias += this.BasesCotizacion.CotizacionAdicionalJubilacionBomberosEmpresa;
                }

                // This reduction is proportional to the already adjusted value and uses the sum of
                // the employer and worker reducing coefficients; with a combined 0.5, 20.77
                // becomes 10.385.
                if (this.AplicaCleroDiocesano())
                {
                    porcentajeContingencias -= porcentajeContingencias * (this.BasesCotizacion.CoeficienteReductorEmpresa + this.BasesCotizacion.CoeficienteReductorTrabajador);
                }

                // Stored before returning so every later read, including the bonus calculation,
                // sees this same value.
                this.porcentajeContingenciasComunesEmpresa = porcentajeContingencias;
                return this.porcentajeContingenciasComunesEmpresa.Value;
            }
        }

        public override decimal PorcentajeContigenciasComunesTrabajador
        {
            get
            {
                if (this.porcentajeContigenciasComunesTrabajador.HasValue)
                {
                    return this.porcentajeContigenciasComunesTrabajador.Value;
                }

                // Mirrors the employer getter with the worker coefficients; the reductions still
                // apply to the sum of both base percentages, e.g. 4.70 − 0.1 × 28.30 = 1.87, and
                // the final step uses the same combined coefficients as the employer side.
                var porcentajeCT = base.PorcentajeContigenciasComunesTrabajador;
                var porcentajeContingencias = base.PorcentajeContingenciasComunesEmpresa;
                if (this.AplicaCoeficienteReductorMUNPALExclusionIT())
                {
                    porcentajeCT -= this.BasesCotizacion.CoeficienteEmpresasExcluidasContingenciaITTrabajador * (porcentajeCT + porcentajeContingencias);
                }
                else if (this.AplicaCoeficienteReductorMUNPALFuncionariosAdministracionLocalIntegradosRegimenGeneral())
                {
                    porcentajeCT -= this.BasesCotizacion.CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralTrabajador * (porcentajeCT + porcentajeContingencias);
                }
                else if (this.AplicaCoeficienteReductorMUNPALAyuntamientosIncluidosApartadoDos())
                {
                    porcentajeCT -= (this.BasesCotizacion.CoeficienteEmpresasExcluidasContingenciaITTrabajador + this.BasesCotizacion.CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralTrabajador) * (porcentajeCT + porcentajeContingencias);
                }

                if (this.AplicaCotizacionAdicionalPorJubilacionBomberos())
                {
                    porcentajeCT += this.BasesCotizacion.CotizacionAdicionalJubilacionBomberosTrabajador;
                }

                if (this.AplicaCleroDiocesano())
                {
                    porcentajeCT -= porcentajeCT * (this.BasesCotizacion.CoeficienteReductorEmpresa + this.BasesCotizacion.CoeficienteReductorTrabajador);
                }

                this.porcentajeContigenciasComunesTrabajador = porcentajeCT;
                return this.porcentajeContigenciasComunesTrabajador.Value;
            }
        }

        #endregion

        #region <Métodos>

        /// <summary>
        /// Forwards everything to the base and keeps the cotización object typed in BasesCotizacion
        /// for the members above.
        /// </summary>
        protected internal CalculoNominaRegimenGeneral(
            CotizacionRegimenGeneral porcentajeCotizacion,
            IConceptosCalculadosService conceptosCalculadosService,
            IRepositoryFactory repositoryFactory,
            DateTime fechaInicio,
            DateTime fechaFin,
            Trabajador trabajador,
            Contrato contrato,
            Ficha ficha,
            Centro centro)
                : base(fechaInicio, fechaFin, trabajador, contrato, ficha, porcentajeCotizacion, centro, repositoryFactory, conceptosCalculadosService)
        {
            this.BasesCotizacion = porcentajeCotizacion;
        }

        /// <summary>
        /// Método para calcular el importe exento a partir de los porcentajes exentos
        /// </summary>
        /// <returns>Importe Exento</returns>
        public override decimal CalcularImporteExentoCotizacion()
        {
            // Each of the four diet categories is limited by its own daily exempt amount through
            // the inherited overload; results are stored on properties so
            // CalcularImporteNoExentoCotizacion can reuse them.
            this.ImporteExentoPernoctacionEspanya = this.CalcularImporteExentoCotizacion(this.DietasPernoctacionEspanya, this.BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaEspaña);
            this.ImporteExentoNoPernoctacionEspanya = this.CalcularImporteExentoCotizacion(this.DietasNoPerNoctacionEspanya, this.BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaEspaña);
            this.ImporteExentoPernoctacionExtranjero = this.CalcularImporteExentoCotizacion(this.DietaPernoctacionExtranjero, this.BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaExtranjero);
            this.ImporteExentoNoPernoctacionExtranjero = this.CalcularImporteExentoCotizacion(this.DietaSinPernoctacionExtranjero, this.BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaExtranjero);

            var exento = default(decimal);

            // A missing tax agency falls back to the state mileage rate, the same one used for
            // AEAT.
            if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf == null)
            {
                exento = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
            }

            // Each regional agency has its own mileage rate; an enum value not listed here leaves
            // exento at zero, so no mileage is exempt.
            if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf != null)
            {
                if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.AEAT)
                {
                    exento = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
                }
                else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Alava)
                {
                    exento = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionAlava;
                }
                else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                {
                    exento = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionVizcaya;
                }
                else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Navarra)
                {
                    exento = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionNavarra;
                }
                else if (this.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                {
                    exento = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionGuipuzcoa;
                }
            }

            // The chosen rate limits the mileage amount through the same inherited overload as the
            // diets.
            this.ImporteExentoKilometraje = this.CalcularImporteExentoCotizacion(this.Kilometraje, exento);

            // The result is the sum of the five stored exempt amounts.
            return this.ImporteExentoPernoctacionEspanya +
                    this.ImporteExentoNoPernoctacionEspanya +
                    this.ImporteExentoPernoctacionExtranjero +
                    this.ImporteExentoNoPernoctacionExtranjero +
                    this.ImporteExentoKilometraje;
        }

        /// <summary>
        /// Método para calcular el importe no exento de dieta
        /// </summary>
        /// <returns>Devuelve la parte no exenta de la dieta</returns>
        public override decimal CalcularImporteNoExentoCotizacion()
        {
            // An all-zero total is taken to mean the exempt amounts were never computed, so they
            // are computed now; when they genuinely sum to zero this just recomputes the same
            // zeros.
            if ((this.ImporteExentoPernoctacionEspanya + this.ImporteExentoNoPernoctacionEspanya + this.ImporteExentoPernoctacionExtranjero + this.ImporteExentoNoPernoctacionExtranjero + this.ImporteExentoKilometraje) == 0)
            {
                this.CalcularImporteExentoCotizacion();
            }

            // Each non-exempt part is derived from the category's gross amount and the exempt
            // amount stored above, over the same five categories.
            this.ImporteNoExentoPernoctacionEspanya = this.CalcularImporteNoExentoCotizacion(this.DietasPernoctacionEspanya, this.ImporteExentoPernoctacionEspanya);
            this.ImporteNoExentoNoPernoctacionEspanya = this.CalcularImporteNoExentoCotizacion(this.DietasNoPerNoctacionEspanya, this.ImporteExentoNoPernoctacionEspanya);
            this.ImporteNoExentoPernoctacionExtranjero = this.CalcularImporteNoExentoCotizacion(this.DietaPernoctacionExtranjero, this.ImporteExentoPernoctacionExtranjero);
            this.ImporteNoExentoNoPernoctacionExtranjero = this.CalcularImporteNoExentoCotizacion(this.DietaSinPernoctacionExtranjero, this.ImporteExentoNoPernoctacionExtranjero);
            this.ImporteNoExentoKilometraje = this.CalcularImporteNoExentoCotizacion(this.Kilometraje, this.ImporteExentoKilometraje);
            return this.ImporteNoExentoPernoctacionEspanya +
                    this.ImporteNoExentoNoPernoctacionEspanya +
                    this.ImporteNoExentoPernoctacionExtranjero +
                    this.ImporteNoExentoNoPernoctacionExtranjero +
                    this.ImporteNoExentoKilometraje;
        }

       /// <summary>
        /// Método para normalizar una BCC
        /// </summary>
        /// <param name="bcc">BCC a normalizar</param>
        /// <param name="calcularSolidaridad">Indica si se debe recalcular la cuota de solidaridad en el caso de que se supere el par mat</param>
        /// <returns>BCC normalizada</returns>
        public override decimal NormalizarBCC(decimal bcc, bool calcularSolidaridad = true)
        {
            // When AplicaCleroDiocesano holds, the bcc argument and calcularSolidaridad are
            // ignored and the base is prorated from BaseCotizacionTrabajador, e.g. 1200 / 30 × 15
            // = 600 for 15 accrued days in a 30-day month.
            if (this.AplicaCleroDiocesano())
            {
                var bccModificada = this.BasesCotizacion.BaseCotizacionTrabajador / this.DiasMes * this.DiasDevengados;
                // A relief worker replacing a retiree keeps BCCTrabajadorSustituido when it is
                // present and higher than the prorated value.
                if (this.AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if (this.BCCTrabajadorSustituido.HasValue && this.BCCTrabajadorSustituido > bccModificada)
                    {
                        bccModificada = this.BCCTrabajadorSustituido.Value;
                    }
                }

                return bccModificada;
            }

            // Every other case uses the inherited normalization unchanged.
            return base.NormalizarBCC(bcc, calcularSolidaridad);
        }

        /// <summary>
        /// Añadir bonificacion de cotizacion adicional por jubilacion de bomberos
        /// </summary>
        /// <param name="sueldo">Sueldo</param>
        /// <param name="bccEmpresa">Importe BCC a cotizar por la empresa</param>
        /// <param name="bccTrabajador">Importe BCC a cotizar por el Trabajador</param>
        public override void AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(Sueldo sueldo, decimal bccEmpresa, decimal bccTrabajador, Concepto conceptoEmpresa, Concepto conceptoTrabajador)
        {
            // Nothing is added unless at least one of the two concepts exists; each side's amount
            // is computed only when its own concept is present.
            if (conceptoEmpresa != null || conceptoTrabajador != null)
            {
                var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.CotizacionAdicionalJubilacionBomberos);
                var bonificacionCotizacionAdicional = TrabajadorFactory.CreateBonificacion();
                bonificacionCotizacionAdicional.WithBonificacionNew(new Bonificacion());
                // FechaAlta.Value throws InvalidOperationException if the contract has no start
                // date.
                bonificacionCotizacionAdicional.FechaConcesion = this.Ficha.DatosContrato.FechaAlta.Value;
                bonificacionCotizacionAdicional.Bonificacion.Descripcion = conceptoSalarial.Descripcion;
                bonificacionCotizacionAdicional.Bonificacion.Codigo = conceptoSalarial.Codigo;
                // Rates are percentages: a BCC of 2000 at a rate of 1.5 gives 30.00 after
                // Redondear.
                var importeEmpresa = conceptoEmpresa != null ? (bccEmpresa * this.BasesCotizacion.CotizacionAdicionalJubilacionBomberosEmpresa / 100).Redondear() : 0;
                var importeTrabajador = conceptoTrabajador != null ? (bccTrabajador * this.BasesCotizacion.CotizacionAdicionalJubilacionBomberosTrabajador / 100).Redondear() : 0;
                bonificacionCotizacionAdicional.Importe = importeEmpresa + importeTrabajador;

                // The payroll bonus takes bccEmpresa as its base even when only the worker concept
                // is present, and its dates come from the entity's FechaInicio and FechaFin for
                // this calculation.
                var bonificacionNominaCotizacionAdicional = NominasFactory.CrearBonificacion(
                    1,
                    bccEmpresa,
                    bonificacionCotizacionAdicional.Importe,
                    bonificacionCotizacionAdicional.Bonificacion.Descripcion,
                    bonificacionCotizacionAdicional.Bonificacion.Codigo,
                    bonificacionCotizacionAdicional.FechaInicio(this, null),
                    bonificacionCotizacionAdicional.FechaFin(this, null),
                    0,
                    0,
                    0,
                    TipoBonificacionEnum.Otra);

                // When the factory returns null, no bonus line is added; otherwise it is added
                // together with the payroll's Tramos.
                if (bonificacionNominaCotizacionAdicional != null)
                {
                    sueldo.AnyadirBonificacion(bonificacionNominaCotizacionAdicional, this.Nomina.Tramos);
                }
            }
        }

        /// <summary>
        /// Añadir bonificacion por cotización en Funcionarios con Prácticas (código 700)
        /// </summary>
        /// <param name="sueldo">Sueldo</param>
        /// <param name="bccEmpresa">Importe BCC a cotizar por la empresa</param>
        /// <param name="bccTrabajador">Importe BCC a cotizar por el Trabajador</param>
        public override void AnyadirBonificacionCotizacionFuncionarios(Sueldo sueldo, decimal bccEmpresa, decimal bccTrabajador, Concepto conceptoEmpresa, Concepto conceptoTrabajador)
        {
            if (conceptoEmpresa != null || conceptoTrabajador != null)
            {
                var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.CotizacionFuncionarios);
                var bonificacionCotizacion = TrabajadorFactory.CreateBonificacion();
                bonificacionCotizacion.WithBonificacionNew(new Bonificacion());
                bonificacionCotizacion.FechaConcesion = this.Ficha.DatosContrato.FechaAlta.Value;
                bonificacionCotizacion.Bonificacion.Descripcion = conceptoSalarial.Descripcion;
                bonificacionCotizacion.Bonificacion.Codigo = conceptoSalarial.Codigo;
                var importeEmpresa = default(decimal);
                if (conceptoEmpresa != null)
                {
                    // The bonus equals the reduction made by the overridden percentage: with
                    // bccEmpresa 2000, base 23.60 and overridden 20.77, (47200 − 41540) / 100 =
                    // 56.60. It is negative when the firefighter addition lifts the overridden
                    // percentage above the base.
                    importeEmpresa = (((bccEmpresa * base.PorcentajeContingenciasComunesEmpresa) - (bccEmpresa * this.PorcentajeContingenciasComunesEmpresa)) / 100).Redondear();
                }

                var importeTrabajador = default(decimal);
                if (conceptoTrabajador != null)
                {
                    // Same difference on the worker side, using the base and overridden worker
                    // percentages.
                    importeTrabajador = (((bccTrabajador * base.PorcentajeContigenciasComunesTrabajador) - (bccTrabajador * this.PorcentajeContigenciasComunesTrabajador)) / 100).Redondear();
                }

                bonificacionCotizacion.Importe = importeEmpresa + importeTrabajador;

                var bonificacionNominaCotizacion = NominasFactory.CrearBonificacion(
                    1,
                    bccEmpresa,
                    bonificacionCotizacion.Importe,
                    bonificacionCotizacion.Bonificacion.Descripcion,
                    bonificacionCotizacion.Bonificacion.Codigo,
                    bonificacionCotizacion.FechaInicio(this, null),
                    bonificacionCotizacion.FechaFin(this, null),
                    0,
                    0,
                    0,
                    TipoBonificacionEnum.Otra);

                if (bonificacionNominaCotizacion != null)
                {
                    sueldo.AnyadirBonificacion(bonificacionNominaCotizacion, this.Nomina.Tramos);
                }
            }
        }

        #endregion
    }
}
