/*
 * Calculates payroll contributions for workers under the agrarian regime, on top of
 * CalculoNominaBase. Much of the behaviour switches on whether the worker's record (Ficha)
 * contributes by actual workdays, and on a workday threshold fixed in the constructor. In that
 * mode, the minimum and maximum bases are built per day below the threshold and per month at or
 * above it. The Normalizar* methods clamp each contribution base to those limits, then add the
 * sick-leave, minimum-base and ERE parts.
 * AplicarReduccionAportacionEmpresarialContingenciasComunes first sets the two reduction
 * percentage properties and then computes the employer reduction amounts, which
 * CalcularYAnyadirBonificacionReduccion turns into bonus lines on the Sueldo.
 * CalcularImporteNoExentoCotizacion reads the exempt amounts that CalcularImporteExentoCotizacion
 * stores, and triggers that method itself when all of them are still zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Calculo nomina Regimen Agrario.
    /// </summary>
    public class CalculoNominaRegimenAgrario : CalculoNominaBase
    {
        /// <summary>
        /// Agrarian contribution table given to the constructor. It supplies the rates, limits,
        /// minimum and maximum quotas and reduction percentages read throughout this class.
        /// </summary>
        public CotizacionRegimenAgrario BasesCotizacion { get; set; }
        /// <summary>
        /// Backing field for the reduction percentage on days in alta. It holds the value last set
        /// by AplicarReduccionAportacionEmpresarialContingenciasComunes.
        /// </summary>
        private decimal porcentajeReduccionBCCEmpresaAlta;

        /// <summary>
        /// The setter rounds with Redondear before storing, so every later read returns the rounded
        /// value.
        /// </summary>
        public decimal PorcentajeReduccionBCCEmpresaAlta
        {
            get { return porcentajeReduccionBCCEmpresaAlta; }
            set
            {
                porcentajeReduccionBCCEmpresaAlta = value.Redondear();
            }
        }

        /// <summary>
        /// Backing field for the reduction percentage applied to sick-leave (IT) days.
        /// </summary>
        private decimal porcentajeReduccionBCCEmpresaIT;

        /// <summary>
        /// The setter rounds on assignment, as PorcentajeReduccionBCCEmpresaAlta does.
        /// </summary>
        public decimal PorcentajeReduccionBCCEmpresaIT
        {
            get { return porcentajeReduccionBCCEmpresaIT; }
            set
            {
                porcentajeReduccionBCCEmpresaIT = value.Redondear();
            }
        }

        /// <summary>
        /// Backing field that only holds the value computed by the last read of DiasBaja.
        /// </summary>
        private decimal diasBaja;

        /// <summary>
        /// Recomputed on every read as DiasBajaCotizadosIT plus DiasAjustadosEnBaja. For example, 5
        /// IT days plus 2 adjusted days give 7.
        /// </summary>
        public decimal DiasBaja
        {
            get
            {
                diasBaja = this.DiasBajaCotizadosIT + this.DiasAjustadosEnBaja;
                return diasBaja;
            }
        }

        /// <summary>
        /// True when the base class already applies the 30-day rule, or when the record does not
        /// contribute by actual workdays. A monthly-contribution worker therefore always gets the
        /// 30-day adjustment.
        /// </summary>
        public override bool AplicaNormaAjusteA30Dias
        {
            get
            {
                return base.AplicaNormaAjusteA30Dias || !this.EsCotizacionPorJornadasReales;
            }
        }

        /// <summary>
        /// Read straight from the Ficha on each access, so a record must be set before any
        /// calculation that branches on it. It is virtual, so a derived class can override the
        /// mode.
        /// </summary>
        public virtual bool EsCotizacionPorJornadasReales
        {
            get { return this.Ficha.EsCotizacionPorJornadasReales; }
        }

        /// <summary>
        /// Divisor used to prorate monthly amounts. It keeps the base value only for workday
        /// contribution with fewer days than NUM_MAX_JORNADAS_REALES_COTIZACION; every other case
        /// uses 30.
        /// </summary>
        public override decimal DiasMesBases
        {
            get
            {
                if ((this.EsCotizacionPorJornadasReales && this.DiasCotizados < NUM_MAX_JORNADAS_REALES_COTIZACION))
                {
                    return base.DiasMesBases;
                }
                else
                {
                    // For example, a workday-contribution worker with 25 contributed days, above
                    // the threshold of 22, gets 30 here, as does any monthly-contribution worker.
                    return 30M;
                }
            }
        }
        /// <summary>
        /// Workday threshold: below it, limits are built per day from the daily values; at or above
        /// it, the monthly values apply. It starts at 22, and the constructor sets it to 23 for
        /// periods that start before 2019.
        /// </summary>
        public int NUM_MAX_JORNADAS_REALES_COTIZACION = 22;

        /// <summary>
        /// Gates both the common-contingency reduction and the IT reduction. It is virtual, so a
        /// derived class can return false to skip them.
        /// </summary>
        public virtual bool AplicaReduccion { get { return true; } }

        /// <summary>
        /// Devuelve el porcentaje de cotización en contingencias comunes para la empresa, sin incluir los porcentajes adicionales
        /// (cotización adicional por solidaridad por jubilación)
        /// </summary>
        public decimal PorcentajeContingenciasComunesEmpresaSinPorcentajesAdicionales
        {
            get
            {
                // Starts from the employer percentage calculated by
                // PorcentajeContingenciasComunesEmpresa, which already includes the solidarity
                // surcharge when that surcharge applies.
                Decimal cotizacionempresa = this.PorcentajeContingenciasComunesEmpresa;

                // Removes that same surcharge again, so the reduction formulas work on the rate
                // without it.
                if (AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                    cotizacionempresa -= this.BasesCotizacion.EspecialSolidaridadEmpresa;

                cotizacionempresa = cotizacionempresa > 0 ? cotizacionempresa : cotizacionempresa;
                return cotizacionempresa;
            }
        }

        /// <summary>
        /// For cotización group 1 the base-class percentage is used unchanged. Every other group
        /// builds the rate from the agrarian table.
        /// </summary>
        public override decimal PorcentajeContingenciasComunesEmpresa
        {
            get
            {
                if (this.LimiteGrupoTarifa.GrupoCotizacion == 1)
                {
                    return base.PorcentajeContingenciasComunesEmpresa;
                }
                else
                {
                    // Begins with the table's employer common-contingency rate for groups other
                    // than 1.
                    var cotizacionempresa = this.BasesCotizacion.CotizacionContingenciasComunesEmpresa;

                    // When only the contingencies other than IT apply, the table's rate for those
                    // is subtracted from the employer rate.
                    if (AplicaContingenciasComunesExceptoIT())
                    {
                        cotizacionempresa -= this.BasesCotizacion.CotizacionContingenciasComunesExceptoITEmpresa;
                    }

                    // Adds the solidarity surcharge for retirement when it applies.
                    // PorcentajeContingenciasComunesEmpresaSinPorcentajesAdicionales subtracts it
                    // back out.
                    if (AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                        cotizacionempresa += this.BasesCotizacion.EspecialSolidaridadEmpresa;
                    // For the short-contract case, the rate is raised by the table's percentage
                    // increment. For example, a rate of 20 with an increment of 10 becomes 20 ×
                    // 1.10 = 22.
                    if (this.AplicaTrabajadorCotizacionEmpresaContingenciasComunesAdicionalHasta30122021())
                    {
                        cotizacionempresa = cotizacionempresa * (1 + (this.BasesCotizacion.IncrementoCotizacionContingeciasComunesContratosMenosSieteDias / 100));
                    }

                    // Only this branch is rounded here; the group 1 value is returned as the base
                    // class gives it.
                    return cotizacionempresa.Redondear();
                }
            }
        }

        /// <summary>
        /// Stores the agrarian table both in the base class and in BasesCotizacion, then fixes the
        /// workday threshold from the period's start year.
        /// </summary>
        protected internal CalculoNominaRegimenAgrario(CotizacionRegimenAgrario porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(fechaInicio, fechaFin, trabajador, contrato, ficha, porcentajeCotizacion, centro, repositoryFactory, conceptosCalculadosService)
        {
            this.BasesCotizacion = porcentajeCotizacion;


            // Periods that start before 2019 use 23 as the threshold; later ones keep the default
            // of 22.
            if (fechaInicio.Year < 2019)
            {
                NUM_MAX_JORNADAS_REALES_COTIZACION = 23;
            }
        }

        /// <summary>
        /// Raises a daily regulatory base to the daily minimum. Below the threshold, that minimum
        /// is the minimum for one day. At or above it, the minimum is the monthly minimum spread
        /// over the contributed days.
        /// </summary>
        public override decimal NormalizarBRDCC(decimal brdcc)
        {
            // The minimum for one day. In workday mode below the threshold this is MinimoDia × 1.
            Decimal brdccMinimoMes = this.ObtenerMinimoMesCalculadoCC(1);

            // For example, a monthly minimum of 1000 over 25 contributed days gives a floor of 40
            // per day.
            if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION)
                brdccMinimoMes = this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados) / this.DiasCotizados;

            // Only a lower bound is applied to this base; NormalizarBRDCP also applies an upper
            // one.
            if (brdcc < brdccMinimoMes)
                brdcc = brdccMinimoMes;

            return brdcc;
        }

        /// <summary>
        /// Like NormalizarBRDCC, but it clamps the daily base between a minimum and a maximum, both
        /// per day. The optional totaldiasCotizados argument is not read here.
        /// </summary>
        public override decimal NormalizarBRDCP(decimal brdcp, decimal? totaldiasCotizados = null)
        {
            Decimal brdcpMinimoMes = this.ObtenerMinimoMesCalculadoCP(1);
            Decimal brdcpMaximoMes = this.ObtenerMaximoMesCalculadoCP(1);

            // At or above the threshold, both limits become monthly amounts divided by the
            // contributed days. For example, a maximum of 3000 over 25 days gives 120 per day.
            if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION)
            {
                brdcpMinimoMes = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizados) / this.DiasCotizados;
                brdcpMaximoMes = this.ObtenerMaximoMesCalculadoCP(this.DiasCotizados) / this.DiasCotizados;
            }

            if (brdcp < brdcpMinimoMes)
                brdcp = brdcpMinimoMes;
            // The maximum is checked after the minimum, so if the limits cross, the maximum
            // decides.
            if (brdcp > brdcpMaximoMes)
                brdcp = brdcpMaximoMes;

            return brdcp;
        }

        /// <summary>
        /// Workday mode builds the monthly common-contingency base in several steps. It clamps the
        /// base to the limits for days in alta, adds the IT, minimum-base and ERE parts, then tops
        /// the total up to the monthly minimum at or above the threshold. Other modes defer to the
        /// base class.
        /// </summary>
        public override decimal NormalizarBCC(decimal bcc, bool calcularSolidaridad = true)
        {
            Decimal resultado = default(Decimal);

            if (this.EsCotizacionPorJornadasReales)
            {
                // Limits for the days in alta only. IT and ERE days are added separately below.
                Decimal minimoFichasDelMes = this.ObtenerMinimoMesCalculadoCC(this.DiasCotizadosAlta);
                Decimal maximoFichasDelMes = this.ObtenerMaximoMesCalculadoCC(this.DiasCotizadosAlta);

                // The solidarity excess tiers are computed from the unclamped base and the
                // alta-days maximum. This must happen before clamping, or the excess above the
                // maximum would be lost.
                if (calcularSolidaridad)
                    this.AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(bcc, maximoFichasDelMes);

                // Clamps the alta-days base to the alta-days limits.
                resultado = Normalizar(bcc, minimoFichasDelMes, maximoFichasDelMes);

                // The IT base for all sick-leave days is added on top of the clamped base when
                // there is an IT calculation.
                if (CalculoPrestacionesIT != null)
                {
                    resultado = resultado + this.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }

                // These amounts are added after the clamp, so the alta-days limits do not bound
                // them.
                resultado = resultado + this.ImporteCotizadoBaseMinimaCC + this.BCCDiasEre;

                // The monthly minimum for the total contributed days is the floor for the combined
                // base.
                Decimal minimo = this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados);
                // The provisional total also counts the IT base for days in alta, and is compared
                // against the minimum.
                Decimal bccProvisional = resultado;

                if (CalculoPrestacionesIT != null)
                {
                    bccProvisional += this.CalculoPrestacionesIT.BCCIncapacidadTemporalPorDiasEnAlta;
                }

                Boolean normalizado = false;

                // The top-up applies only at or above the workday threshold. For example, with no
                // IT calculation, a total of 900 against a minimum of 1000 is raised by 100, to
                // 1000.
                if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION && bccProvisional < minimo)
                {
                    resultado += minimo - bccProvisional;

                    normalizado = true;
                }

                // For a replacement worker (relevista), the base of the substituted worker
                // replaces the result when it is higher. The lifted comparison is false when that
                // value is null.
                if (this.AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if (this.BCCTrabajadorSustituido > resultado && this.BCCTrabajadorSustituido != null)
                        resultado = this.BCCTrabajadorSustituido.Value;
                }

                // Runs only when the top-up was applied. It takes the IT amount for days in alta
                // off the result.
                if (CalculoPrestacionesIT != null && normalizado)
                {
                    resultado -= this.CalculoPrestacionesIT.BCCIncapacidadTemporalPorDiasEnAlta;
                }
            }
            else
            {
                // Monthly contribution: the generic normalisation from CalculoNominaBase.
                resultado = base.NormalizarBCC(bcc);
            }

            return resultado;
        }

        /// <summary>
        /// Professional-contingency counterpart of NormalizarBCC. It takes the same steps with the
        /// CP limits and the BCP sick-leave, minimum-base and ERE amounts, but computes no
        /// solidarity tiers.
        /// </summary>
        public override decimal NormalizarBCP(decimal bcp)
        {
            Decimal resultado = default(Decimal);

            // The workday branch mirrors NormalizarBCC; only the CP minimum and maximum methods
            // and the BCP amounts differ.
            if (this.EsCotizacionPorJornadasReales)
            {
                Decimal minimoFichasDelMes = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizadosAlta);
                Decimal maximoFichasDelMes = this.ObtenerMaximoMesCalculadoCP(this.DiasCotizadosAlta);

                resultado = Normalizar(bcp, minimoFichasDelMes, maximoFichasDelMes);

                if (CalculoPrestacionesIT != null)
                {
                    resultado = resultado + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                resultado = resultado + this.ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;

                Decimal minimo = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizados);
                Decimal bccProvisional = resultado;
                Boolean normalizado = false;

                if (CalculoPrestacionesIT != null)
                {
                    bccProvisional += this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }

                // Tops up to the monthly CP minimum only at or above the threshold. The local
                // variable holds the CP provisional total despite its name.
                if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION && bccProvisional < minimo)
                {
                    resultado += minimo - bccProvisional;
                    normalizado = true;
                }

                if (this.AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if (this.BCPTrabajadorSustituido > resultado && this.BCPTrabajadorSustituido != null)
                        resultado = this.BCPTrabajadorSustituido.Value;
                }

                if (CalculoPrestacionesIT != null && normalizado)
                {
                    resultado -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }
            }
            else
            {
                // Monthly contribution uses the base-class normalisation.
                resultado = base.NormalizarBCP(bcp);
            }

            return resultado;

        }

        /// <summary>
        /// Unemployment base. In workday mode it follows the NormalizarBCP steps, but the alta-days
        /// limits are first scaled by the contract's unemployment multi-employment percentage, and
        /// the clamp starts from the BCP property.
        /// </summary>
        protected override decimal NormalizarBaseDesempleo(decimal bcp)
        {
            Decimal resultado = default(Decimal);

            if (this.EsCotizacionPorJornadasReales)
            {
                Decimal minimoFichasDelMes = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizadosAlta);
                Decimal maximoFichasDelMes = this.ObtenerMaximoMesCalculadoCP(this.DiasCotizadosAlta);
                // For example, with a percentage of 50, a minimum of 1000 and a maximum of 4000
                // become 500 and 2000.
                minimoFichasDelMes = minimoFichasDelMes * this.Ficha.DatosContrato.DesempleoPluriempleo / 100;
                maximoFichasDelMes = maximoFichasDelMes * this.Ficha.DatosContrato.DesempleoPluriempleo / 100;

                resultado = Normalizar(this.BCP, minimoFichasDelMes, maximoFichasDelMes);

                if (CalculoPrestacionesIT != null)
                {
                    resultado = resultado + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                resultado = resultado + this.ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;

                Decimal minimo = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizados);
                Decimal bccProvisional = resultado;
                Boolean normalizado = false;

                if (CalculoPrestacionesIT != null)
                {
                    bccProvisional = bccProvisional + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }

                if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION && bccProvisional < minimo)
                {
                    resultado += minimo - bccProvisional;
                    normalizado = true;
                }

                if (this.AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if (this.BCPTrabajadorSustituido > resultado && this.BCPTrabajadorSustituido != null)
                        resultado = this.BCPTrabajadorSustituido.Value;
                }

                if (CalculoPrestacionesIT != null && normalizado)
                {
                    resultado -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }
            }
            else
            {
                // Monthly contribution uses the base-class normalisation, passing the BCP
                // property.
                resultado = base.NormalizarBaseDesempleo(this.BCP);
            }

            return resultado;
        }

        /// <summary>
        /// Vocational-training base. It takes the same steps as NormalizarBaseDesempleo, but the
        /// limits are scaled by the contract's training multi-employment percentage.
        /// </summary>
        protected override decimal NormalizarBaseFormacionProfesional(decimal bcp)
        {
            Decimal resultado = default(Decimal);

            if (this.EsCotizacionPorJornadasReales)
            {
                Decimal minimoFichasDelMes = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizadosAlta);
                Decimal maximoFichasDelMes = this.ObtenerMaximoMesCalculadoCP(this.DiasCotizadosAlta);
                // The scaling applies only to the alta-days limits. The monthly minimum used for
                // the later top-up is not scaled.
                minimoFichasDelMes = minimoFichasDelMes * this.Ficha.DatosContrato.FormacionProfesionalPluriempleo / 100;
                maximoFichasDelMes = maximoFichasDelMes * this.Ficha.DatosContrato.FormacionProfesionalPluriempleo / 100;

                resultado = Normalizar(this.BCP, minimoFichasDelMes, maximoFichasDelMes);

                if (CalculoPrestacionesIT != null)
                {
                    resultado = resultado + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                resultado = resultado + this.ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;

                Decimal minimo = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizados);
                Decimal bccProvisional = resultado;
                Boolean normalizado = false;

                if (CalculoPrestacionesIT != null)
                {
                    bccProvisional += this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }

                if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION && bccProvisional < minimo)
                {
                    resultado += minimo - bccProvisional;
                    normalizado = true;
                }

                if (this.AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if (this.BCPTrabajadorSustituido > resultado && this.BCPTrabajadorSustituido != null)
                        resultado = this.BCPTrabajadorSustituido.Value;
                }

                if (CalculoPrestacionesIT != null && normalizado)
                {
                    resultado -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }
            }
            else
            {
                resultado = base.NormalizarBaseFormacionProfesional(this.BCP);
            }

            return resultado;
        }

        /// <summary>
        /// FOGASA base. It takes the same steps as NormalizarBaseDesempleo, with the limits scaled
        /// by the contract's FOGASA multi-employment percentage.
        /// </summary>
        protected override decimal NormalizarBaseFogasa(decimal bcp)
        {
            Decimal resultado = default(Decimal);

            if (this.EsCotizacionPorJornadasReales)
            {
                Decimal minimoFichasDelMes = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizadosAlta);
                Decimal maximoFichasDelMes = this.ObtenerMaximoMesCalculadoCP(this.DiasCotizadosAlta);
                // The minimum and maximum are scaled by the same percentage, so the range keeps
                // its proportions.
                minimoFichasDelMes = minimoFichasDelMes * this.Ficha.DatosContrato.FOGASAPluriempleo / 100;
                maximoFichasDelMes = maximoFichasDelMes * this.Ficha.DatosContrato.FOGASAPluriempleo / 100;

                resultado = Normalizar(this.BCP, minimoFichasDelMes, maximoFichasDelMes);

                if (CalculoPrestacionesIT != null)
                {
                    resultado = resultado + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                resultado = resultado + this.ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;

                Decimal minimo = this.ObtenerMinimoMesCalculadoCP(this.DiasCotizados);
                Decimal bccProvisional = resultado;
                Boolean normalizado = false;

                if (CalculoPrestacionesIT != null)
                {
                    bccProvisional = bccProvisional + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }

                if (this.DiasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION && bccProvisional < minimo)
                {
                    resultado += minimo - bccProvisional;
                    normalizado = true;
                }

                if (this.AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if (this.BCPTrabajadorSustituido > resultado && this.BCPTrabajadorSustituido != null)
                        resultado = this.BCPTrabajadorSustituido.Value;
                }

                if (CalculoPrestacionesIT != null && normalizado)
                {
                    resultado -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                }
            }
            else
            {
                resultado = base.NormalizarBaseFogasa(this.BCP);
            }

            return resultado;
        }

        /// <summary>
        /// Minimum common-contingency base for a number of days. Workday mode uses MinimoDia × days
        /// below the threshold and the flat MinimoMes at or above it. Monthly mode prorates
        /// MinimoMes. A missing limit leaves 0, and the result is rounded.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            decimal minimoFichasDelMes = 0;

            if (EsCotizacionPorJornadasReales)
            {
                // For example, with MinimoDia 40 and 10 days the minimum is 400. From the
                // threshold on, it is the whole MinimoMes however many days there are.
                if (diasCotizadosAlta < NUM_MAX_JORNADAS_REALES_COTIZACION)
                {
                    if (this.LimiteGrupoTarifa.MinimoDia.HasValue)
                        minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoDia.Value * diasCotizadosAlta;
                }
                else if (this.LimiteGrupoTarifa.MinimoMes.HasValue)
                    minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoMes.Value;
            }
            else if (this.LimiteGrupoTarifa.MinimoMes.HasValue)
            {
                // A full calendar month gets the whole MinimoMes. Otherwise MinimoMes is divided
                // by DiasMesBases and multiplied by the days, so 900 over 30 for 10 days gives
                // 300.
                if (DiasMes == diasCotizadosAlta)
                    minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoMes.Value;
                // El minimo mes se puede dar en cualquier mes de 28 31 30 días
                else
                    minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoMes.Value / this.DiasMesBases * diasCotizadosAlta;
            }
            return minimoFichasDelMes.Redondear();
        }

        /// <summary>
        /// CP counterpart of ObtenerMinimoMesCalculadoCC, built from the same MinimoDia and
        /// MinimoMes values of LimiteGrupoTarifa.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            decimal minimoFichasDelMes = 0;
            if (EsCotizacionPorJornadasReales)
            {
                if (diasCotizadosAlta < NUM_MAX_JORNADAS_REALES_COTIZACION)
                {
                    if (this.LimiteGrupoTarifa.MinimoDia.HasValue)
                        minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoDia.Value * diasCotizadosAlta;
                }
                else if (this.LimiteGrupoTarifa.MinimoMes.HasValue)
                    minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoMes.Value;
            }
            else if (this.LimiteGrupoTarifa.MinimoMes.HasValue)
            {
                if (DiasMes == diasCotizadosAlta)
                    minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoMes.Value;
                // El minimo mes se puede dar en cualquier mes de 28 31 30 días
                else
                    minimoFichasDelMes = this.LimiteGrupoTarifa.MinimoMes.Value / this.DiasMesBases * diasCotizadosAlta;
            }
            return minimoFichasDelMes.Redondear();
        }

        /// <summary>
        /// Maximum common-contingency base for a number of days. Below the threshold in workday
        /// mode it is MaximoDia × days, capped at MaximoMes. Otherwise it is MaximoMes, prorated by
        /// DiasMesBases in monthly mode for a partial month. A missing limit leaves 0.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            decimal maximoFichasDelMes = 0;
            if (EsCotizacionPorJornadasReales)
            {
                if (diasCotizadosAlta < NUM_MAX_JORNADAS_REALES_COTIZACION)
                {
                    // Dias Máximo Cotización
                    if (this.LimiteGrupoTarifa.MaximoDia.HasValue)
                    {
                        // For example, MaximoDia 150 × 20 days = 3000. With a MaximoMes of 2800
                        // the cap below reduces it to 2800.
                        maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoDia.Value * diasCotizadosAlta;

                        if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
                        {
                            // El máximo mensual es un límite absoluto de la cotización.
                            if (maximoFichasDelMes > this.LimiteGrupoTarifa.MaximoMes.Value)
                                maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoMes.Value;
                        }
                    }
                }
                else if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
                    maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoMes.Value;
            }
            else if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
            {
                // A partial month is prorated: a MaximoMes of 3000 for 15 days with DiasMesBases
                // 30 gives 1500.
                if (this.DiasMes == diasCotizadosAlta)
                    maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoMes.Value;
                else
                    maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoMes.Value / this.DiasMesBases * diasCotizadosAlta;
            }
            return maximoFichasDelMes.Redondear();
        }

        /// <summary>
        /// CP maximum. Below the threshold in workday mode it uses the daily maximum, capped at
        /// MaximoMes, as the CC version does. Elsewhere the monthly figure is the agrarian table's
        /// LimiteMaximoMensualBAT, and 0 is returned when that is not positive.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            decimal maximoFichasDelMes = 0;
            if (EsCotizacionPorJornadasReales)
            {
                // Days below the threshold in workday mode use the daily maximum, not the table's
                // monthly limit.
                if (diasCotizadosAlta < NUM_MAX_JORNADAS_REALES_COTIZACION)
                {
                    // Dias Máximo Cotización
                    if (this.LimiteGrupoTarifa.MaximoDia.HasValue)
                    {
                        maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoDia.Value * diasCotizadosAlta;

                        if (this.LimiteGrupoTarifa.MaximoMes.HasValue)
                        {
                            // El máximo mensual es un límite absoluto de la cotización.
                            if (maximoFichasDelMes > this.LimiteGrupoTarifa.MaximoMes.Value)
                                maximoFichasDelMes = this.LimiteGrupoTarifa.MaximoMes.Value;
                        }
                    }
                }
                else if (this.BasesCotizacion.LimiteMaximoMensualBAT > 0)
                    maximoFichasDelMes = this.BasesCotizacion.LimiteMaximoMensualBAT;
            }
            else if (this.BasesCotizacion.LimiteMaximoMensualBAT > 0)
            {
                if (this.DiasMes == diasCotizadosAlta)
                    maximoFichasDelMes = this.PorcentajesCotizacion.LimiteMaximoMensualBAT;
                else
                    maximoFichasDelMes = this.BasesCotizacion.LimiteMaximoMensualBAT / this.DiasMesBases * diasCotizadosAlta;
            }
            return maximoFichasDelMes.Redondear();
        }

        /// <summary>
        /// Vacation limits use the ordinary CC minimum for the same number of days.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCCVacaciones(decimal diasCotizadosAlta)
        {
            return ObtenerMinimoMesCalculadoCC(diasCotizadosAlta);
        }

        /// <summary>
        /// Vacation limits use the ordinary CC maximum for the same number of days.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCCVacaciones(decimal diasCotizadosAlta)
        {
            return ObtenerMaximoMesCalculadoCC(diasCotizadosAlta);
        }

        public override decimal ObtenerMinimoMesCalculadoCPVacaciones(decimal diasCotizadosAlta, int? diasMes = null)
        {
            return ObtenerMinimoMesCalculadoCC(diasCotizadosAlta);
        }

        /// <summary>
        /// Vacation CP maximum delegates to the ordinary CP maximum.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCPVacaciones(decimal diasCotizadosAlta)
        {
            return ObtenerMaximoMesCalculadoCP(diasCotizadosAlta);
        }

        /// <summary>
        /// Adds the agrarian reductions as bonus lines after the base-class bonuses. A positive
        /// common-contingency reduction becomes one line. For a Nomina or Atraso with an IT
        /// calculation, a positive IT reduction becomes a second line.
        /// </summary>
        protected override void CalcularYAnyadirBonificacionReduccion(Sueldo sueldo)
        {
            // Base-class bonuses are added first, and the agrarian lines follow them.
            base.CalcularYAnyadirBonificacionReduccion(sueldo);

            // This call also sets the two reduction percentage properties as a side effect.
            var importe = this.AplicarReduccionAportacionEmpresarialContingenciasComunes(sueldo);

            if (importe > 0)
            {
                var concepto = this.ConceptosCalculadosService
                    .ObtenerConceptoSalarial(ConceptosNominaEnum.ReduccionCotRegAgrario);

                // Builds a worker bonus only to carry the concept's code, description, amount and
                // validity dates into the payroll bonus.
                var bonificacionTrabajador = TrabajadorFactory.CreateBonificacion();
                bonificacionTrabajador.WithBonificacionNew(new Bonificacion());
                // The contract's FechaAlta must have a value, because reading Value on a null
                // nullable throws InvalidOperationException. FechaBaja may stay null.
                bonificacionTrabajador.FechaConcesion = this.Ficha.DatosContrato.FechaAlta.Value;
                bonificacionTrabajador.FechaVencimiento = this.Ficha.DatosContrato.FechaBaja;
                bonificacionTrabajador.Bonificacion.Descripcion = concepto.Descripcion;
                bonificacionTrabajador.Bonificacion.Codigo = concepto.Codigo;
                bonificacionTrabajador.Importe = importe.Redondear();

                // The factory receives the rounded amount, the concept's text and code, and the
                // start and end dates that the worker bonus resolves against this calculation.
                var bonificacion = NominasFactory.CrearBonificacion(bonificacionTrabajador.Importe, bonificacionTrabajador.Bonificacion.Descripcion,
                    bonificacionTrabajador.Bonificacion.Codigo,
                    bonificacionTrabajador.FechaInicio(this),
                    bonificacionTrabajador.FechaFin(this), 0, 0, 0, false);

                // The bonus is attached against the payroll's tramos. A null from the factory is
                // skipped.
                if (bonificacion != null)
                    sueldo.AnyadirBonificacion(bonificacion, this.Nomina.Tramos);
            }

            // The IT reduction line is considered only when there is a sick-leave calculation.
            if (CalculoPrestacionesIT != null)
            {
                // Only a Nomina or an Atraso can receive the IT line; a settlement receipt never
                // gets one.
                if ((sueldo as Nomina != null || sueldo as Atraso != null))
                {
                    // The IT reduction is computed on the professional-contingency IT base, as
                    // AplicarReduccionBaseIncapacidadTemporalContingenciasProfesionales shows.
                    var importeIT = this.AplicarReduccionBaseIncapacidadTemporalContingenciasProfesionales(sueldo);
                    if (importeIT > 0)
                    {
                        var conceptoIT = this.ConceptosCalculadosService
                            .ObtenerConceptoSalarial(ConceptosNominaEnum.ReduccionCotRegAgrarioIT);

                        var bonificacionTrabajadorIT = TrabajadorFactory.CreateBonificacion();
                        bonificacionTrabajadorIT.WithBonificacionNew(new Bonificacion());
                        bonificacionTrabajadorIT.FechaConcesion = this.Ficha.DatosContrato.FechaAlta.Value;
                        bonificacionTrabajadorIT.FechaVencimiento = this.Ficha.DatosContrato.FechaBaja;
                        bonificacionTrabajadorIT.Bonificacion.Descripcion = conceptoIT.Descripcion;
                        bonificacionTrabajadorIT.Bonificacion.Codigo = conceptoIT.Codigo;
                        bonificacionTrabajadorIT.Importe = importeIT.Redondear();

                        var bonificacionIT = NominasFactory.CrearBonificacion(bonificacionTrabajadorIT.Importe, bonificacionTrabajadorIT.Bonificacion.Descripcion,
                        bonificacionTrabajadorIT.Bonificacion.Codigo,
                        bonificacionTrabajadorIT.FechaInicio(this),
                        bonificacionTrabajadorIT.FechaFin(this), 0, 0, 0, false);

                        // The cast picks the concrete type's AnyadirBonificacion, and both types
                        // use this.Nomina.Tramos.
                        if (bonificacionIT != null)
                        {
                            if (sueldo as Nomina != null)
                            {
                                (sueldo as Nomina).AnyadirBonificacion(bonificacionIT, this.Nomina.Tramos);
                            }
                            else if (sueldo as Atraso != null) (sueldo as Atraso).AnyadirBonificacion(bonificacionIT, this.Nomina.Tramos);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accrued days. In workday mode they come from the practical workday calendar minus
        /// accrued sick-leave days, floored at 0. Otherwise the distribution, workday-calculation
        /// and calendar-days branches each produce a count that goes to the base class.
        /// </summary>
        public override decimal ObtenerDiasDevengados(decimal dias_Activos)
        {
            if (EsCotizacionPorJornadasReales)
            {
                // Workday mode needs both Centro and Ficha, and throws NullReferenceException with
                // the missing name when either is null.
                if (this.Centro == null)
                {
                    throw new NullReferenceException("Centro");
                }

                if (this.Ficha == null)
                {
                    throw new NullReferenceException("Ficha");
                }
                decimal diasMes = 0;

                // Without a practical workday calendar with positive TotalDias, payroll cannot be
                // computed, and a translated InvalidOperationException is thrown.
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {   //No hay definido el número de días de jornadas reales.
                    throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // The empty list excludes no weekday, so every calendar day counts. Days accrued
                // in sick leave are subtracted.
                diasMes = DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin, VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>()) - DiasBajaDevengados;

                // For example, 10 workdays minus 12 accrued sick days gives -2, which returns 0.
                if (diasMes < 0)
                    return 0;

                // A 31-day result with a contract tarifa is replaced by DiasMesBases. That is 30
                // unless the worker is below the workday threshold.
                if (diasMes == 31 && Ficha != null && Ficha.DatosContrato != null && Ficha.DatosContrato.Tarifa != null)
                {
                    diasMes = this.DiasMesBases;
                }
                return diasMes;
            }

            decimal dias = 0;

            // Outside workday mode, a working-time distribution takes precedence over the workday
            // calendar.
            if (AplicaCalculoImporteMensualDistribucionJornada())
                dias = this.ObtenerDiasConDistribucionJornada(FechaInicio, FechaFin);
            else if (EsCalculoCotizacionJornadasReales)
            {
                if (VariacionDiasJornadasRealesPracticas != null && VariacionDiasJornadasRealesPracticas.Dias != null)
                    dias = Ficha.DiasAltaEnElPeriodoConJornadaRealPracticas(FechaInicio, FechaFin, VariacionDiasJornadasRealesPracticas.Dias);
            }
            else
            {
                // Plain case: the calendar days in alta in the period, counted according to
                // TipoCalculoNomina.
                dias = Ficha.DiasAltaEnElPeriodo(FechaInicio, FechaFin, TipoCalculoNomina);

                // The 30-day adjustment applies only to monthly payroll that covers a complete
                // calendar month.
                if (AplicaNormaAjusteA30Dias && TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
                {
                    // The period must start on day 1 and end on the last day of its month.
                    if (FechaInicio.Day == 1 && FechaFin.Day == FechaFin.EndOfMonth().Day)
                    {
                        // Adds 30 minus the month's length. February with 28 days gains 2, and a
                        // 31-day month loses 1, so a full month always counts 30.
                        dias = dias + (30 - FechaInicio.EndOfMonth().Day);
                    }
                }
            }

            // The result of every branch except workday mode goes through the base-class
            // calculation.
            return base.ObtenerDiasDevengados(dias);
        }

        /// <summary>
        /// Workday mode counts calendar workdays in the given range, excluding Saturday and Sunday.
        /// It throws when no workday calendar is defined.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            if (EsCotizacionPorJornadasReales)
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {   //No hay definido el número de días de jornadas reales.
                    throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // The calendar days and the contract limit the count; the list names the weekdays
                // to leave out.
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, VariacionDiasJornadasRealesPracticas.Dias,
                    this.Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Saturday, DayOfWeek.Sunday });
            }

            return base.ObtenerNumeroDiasDevengadosLunesAViernes(fechaInicio, fechaFin);
        }

        /// <summary>
        /// Same as the Monday-to-Friday count, but only Sunday is excluded.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            if (EsCotizacionPorJornadasReales)
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {   //No hay definido el número de días de jornadas reales.
                    throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // Saturday is counted here, unlike in ObtenerNumeroDiasDevengadosLunesAViernes.
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, VariacionDiasJornadasRealesPracticas.Dias,
                    this.Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Sunday });
            }

            return base.ObtenerNumeroDiasDevengadosLunesASabado(fechaInicio, fechaFin);
        }

        /// <summary>
        /// Days worked. In workday mode this is every workday in the payroll period, with no
        /// weekday excluded. Other modes defer to the base class.
        /// </summary>
        protected override decimal ObtenerDiasTrabajados()
        {
            if (EsCotizacionPorJornadasReales)
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {   //No hay definido el número de días de jornadas reales.
                    throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                // The helper returns an int, which is cast to decimal to match the override's
                // signature.
                return (decimal)DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin, VariacionDiasJornadasRealesPracticas.Dias,
                    this.Ficha.DatosContrato, new List<DayOfWeek>());
            }

            return base.ObtenerDiasTrabajados();
        }

        /// <summary>
        /// Sets the three excess tiers for the solidarity surcharge. With several records in the
        /// month, the bases and alta days of earlier records are accumulated. Tiers are computed on
        /// the total, and amounts already deducted in earlier payrolls are subtracted. This keeps
        /// the excess from being charged twice.
        /// </summary>
        public override void AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(decimal bcc, decimal maximo)
        {
            // The accumulation is used only when EsCalculoCotizacionJornadasReales holds;
            // otherwise the base class sets the tiers.
            if (EsCalculoCotizacionJornadasReales)
            {
                decimal bccCalculoExcesoBCC = bcc;
                decimal maximoCalculoExcesoBCC = maximo;
                // Accumulators start from this record's own base, maximum and alta days.
                decimal diasCotizadosAltaCalculoExcesoBCC = this.DiasCotizadosAlta;
                decimal EXCESO_CAST = 0;
                decimal EXCESO_CAST1 = 0;
                decimal EXCESO_CAST2 = 0;
                //Si es la ultima ficha tomamos todas las bases del mes cm para ver el exceso
                IList<decimal> excesos = new List<decimal>() { 0m, 0m, 0m };
                // With a single record in the month, the tiers come straight from this base. With
                // several records but no payrolls yet, the tiers stay at zero.
                if (this.FichasDelMes.Count > 1)
                {
                    if (NominasDelMes != null && NominasDelMes.Count > 0)
                    {
                        // Only payrolls of records with a lower Numero, that is earlier records,
                        // are added.
                        foreach (Nomina nominaDelMes in NominasDelMes.Where(x => x.Ficha.Numero < this.Ficha.Numero))
                        {
                            bccCalculoExcesoBCC += nominaDelMes.GetImporteBrutoContingenciasComunes();
                            diasCotizadosAltaCalculoExcesoBCC += nominaDelMes.DiasCotizadosAlta;
                            // The maximum is recalculated for the running total of alta days.
                            // After the loop it reflects every accumulated day; for example, 10 +
                            // 15 days gives the maximum for 25.
                            maximoCalculoExcesoBCC = this.ObtenerMaximoMesCalculadoCC(diasCotizadosAltaCalculoExcesoBCC);
                            // Adds up what earlier payrolls already deducted under each CAST
                            // concept code. Each sum is later subtracted from the matching tier.
                            EXCESO_CAST += nominaDelMes.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST1.GetIntValue().ToString()).Sum(x => x.Importe);
                            EXCESO_CAST1 += nominaDelMes.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST2.GetIntValue().ToString()).Sum(x => x.Importe);
                            EXCESO_CAST2 += nominaDelMes.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST3.GetIntValue().ToString()).Sum(x => x.Importe);
                        }

                        IList<decimal> excesosAcumuladosFichasDelMes = new List<decimal>();
                        // Tiers on the accumulated base and maximum; these are the values that go
                        // into the properties.
                        excesosAcumuladosFichasDelMes = CalcularTramosExcesoBCCAdicionalSolidaridad(bccCalculoExcesoBCC, maximoCalculoExcesoBCC);
                        CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);

                        if (excesosAcumuladosFichasDelMes != null && excesosAcumuladosFichasDelMes.Count > 0)
                        {
                            // Each tier is the accumulated excess minus what was already deducted.
                            // For example, a tier-1 excess of 300 with 120 already deducted leaves
                            // 180.
                            excesos[0] = excesosAcumuladosFichasDelMes[0] - EXCESO_CAST;
                            excesos[1] = excesosAcumuladosFichasDelMes[1] - EXCESO_CAST1;
                            excesos[2] = excesosAcumuladosFichasDelMes[2] - EXCESO_CAST2;

                        }


                    }
                }
                else excesos = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);

                // The results are stored on the calculation and stay there for later readers.
                this.ExcesoBCCTramo1 = excesos[0];
                this.ExcesoBCCTramo2 = excesos[1];
                this.ExcesoBCCTramo3 = excesos[2];
            }
            else { base.AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(bcc, maximo); }
        }

        /// <summary>
        /// Works out the employer common-contingency reduction amount and sets both reduction
        /// percentage properties. The bases and days come from the Nomina, Atraso or settlement
        /// vacations. They are unified with earlier payrolls when UnificarBases holds and
        /// normalised per day. A group-1 or graduated percentage is chosen, and the resulting
        /// amounts are bounded by the quota limits.
        /// </summary>
        protected decimal AplicarReduccionAportacionEmpresarialContingenciasComunes(Sueldo sueldo)
        {
            decimal importeReduccion = 0;
            decimal importeReduccionIT = 0;

            // Priority order: a Nomina uses the base for days in alta. Otherwise, settlement
            // vacations of at least one day use their normalised CC amount, an Atraso uses its own
            // alta base, and anything else gets 0.
            Decimal BCC = sueldo as Nomina != null ? this.BCCDiasAlta :
                          this.CalculoFiniquito != null && CalculoFiniquito.VacacionesNoDisfrutadas >= 1 ? CalculoFiniquito.ImporteVacacionesNormalizadoCC.Redondear() :
                          sueldo as Atraso != null ? sueldo.BCCEnAlta.Safe() :
                          0;
            
            Decimal BCCIT = 0;
            Decimal diasBajaIT = 0;
            Decimal diasCotizados = 0;
            Decimal diasCotizadosAlta = 0;
            // The ERE amount comes only for a Nomina or Atraso. It is added alongside the per-day
            // normalised bases in the comparisons below.
            Decimal BCCERE = sueldo as Nomina != null ? BRDCCEre.Safe() :
                              sueldo as Atraso != null ? BRDCCEre.Safe() :
                              0;
            // The ERE days base also counts only for a Nomina or Atraso.
            Decimal BCCDiasEreCalculo = sueldo as Nomina != null || sueldo as Atraso != null ? this.BCCDiasEre :
                                        0;

            // The IT base is the sick-leave base when positive, otherwise the maternity or
            // paternity base.
            if (this.CalculoPrestacionesIT != null && (sueldo as Nomina != null || sueldo as Atraso != null))
            {
                BCCIT = this.CalculoPrestacionesIT.BCCIncapacidadTemporal > 0 ?
                    this.CalculoPrestacionesIT.BCCIncapacidadTemporal :
                    this.CalculoPrestacionesIT.BCCMaternidadPaternidad;

                // An Atraso replaces that with its own IT base.
                BCCIT = sueldo as Atraso != null ? sueldo.BCCIncapacidadTemporal.Safe() : BCCIT;

                diasBajaIT = this.DiasBaja;
            }

            // A Nomina or Atraso uses the contributed days. Settlement vacations use
            // VacacionesNoDisfrutadas after RedondearCeiling when that is at least 1.
            diasCotizados = sueldo as Nomina != null || sueldo as Atraso != null ? DiasCotizados :
                            CalculoFiniquito != null && CalculoFiniquito.VacacionesNoDisfrutadas.RedondearCeiling() >= 1 ? CalculoFiniquito.VacacionesNoDisfrutadas.RedondearCeiling() :
                            0;

            diasCotizadosAlta = sueldo as Nomina != null || sueldo as Atraso != null ? DiasCotizadosAlta :
                                CalculoFiniquito != null && CalculoFiniquito.VacacionesNoDisfrutadas.RedondearCeiling() >= 1 ? CalculoFiniquito.VacacionesNoDisfrutadas.RedondearCeiling() :
                                0;

            // When earlier records of the month are unified with this one, their bases, IT days,
            // contributed days and ERE bases are added in.
            if (UnificarBases() && this.NominasDelMes.Count > 0)
            {
                BCC += this.NominasDelMes.Sum(x => x.BCCEnAlta).Safe();
                BCCIT += this.NominasDelMes.Sum(x => x.BCCIncapacidadTemporal).Safe();

                // Sick-leave days from the earlier payrolls' tramos of the listed types. Whole
                // tramos count DiasCotizados; partial tramos whose partial type is listed count
                // DiasCotizadosParcialTrabajado.
                diasBajaIT += this.NominasDelMes
                            .SelectMany(x => x.Tramos)
                            .Where(x => (x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo ||
                                        x.TipoTramo == TipoTramoEnum.Maternidad ||
                                        x.TipoTramo == TipoTramoEnum.AccidenteLaboral ||
                                        x.TipoTramo == TipoTramoEnum.EnfermedadEmpresa ||
                                        x.TipoTramo == TipoTramoEnum.EnfermedadINSS ||
                                        x.TipoTramo == TipoTramoEnum.EnfermedadINSS75 ||
                                        x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto ||
                                        x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto) && !x.TipoTramoParcial.HasValue)
                            .Sum(x => x.DiasCotizados)
                            .Safe() +
                            this.NominasDelMes
                            .SelectMany(x => x.Tramos)
                            .Where(x => x.TipoTramoParcial.HasValue && (x.TipoTramoParcial == TipoTramoEnum.RiesgoEmbarazo ||
                                        x.TipoTramoParcial == TipoTramoEnum.Maternidad ||
                                        x.TipoTramoParcial == TipoTramoEnum.AccidenteLaboral ||
                                        x.TipoTramoParcial == TipoTramoEnum.EnfermedadEmpresa ||
                                        x.TipoTramoParcial == TipoTramoEnum.EnfermedadINSS ||
                                        x.TipoTramoParcial == TipoTramoEnum.EnfermedadINSS75 ||
                                        x.TipoTramoParcial == TipoTramoEnum.EnfermedadPagoDirecto ||
                                        x.TipoTramoParcial == TipoTramoEnum.AccidentePagoDirecto))
                            .Sum(x => x.DiasCotizadosParcialTrabajado)
                            .Safe();
                // The day totals are unified too, so the per-day averages below cover the whole
                // month.
                diasCotizados += this.NominasDelMes.Sum(x => x.DiasCotizados);
                diasCotizadosAlta += this.NominasDelMes.Sum(x => x.DiasCotizadosAlta);
                BCCDiasEreCalculo += this.NominasDelMes.Sum(x => x.BCCERE).Safe();
            }

            // Per-day bases. For example, 1500 over 25 alta days gives 60; with zero days the
            // divisor becomes 1, and the base itself is used.
            decimal BCCNormalizada = BCC / this.TransformToDivisor(diasCotizadosAlta);
            decimal BCCITNormalizada = BCCIT / this.TransformToDivisor(diasBajaIT);

            // Nothing is set when AplicaReduccion is false or there is no table, so the properties
            // keep their previous values.
            if (this.AplicaReduccion && this.BasesCotizacion != null)
            {
                // Group 1 uses the table's flat group-1 percentage, for days in alta and, when
                // there is an IT calculation, for IT days.
                if (this.LimiteGrupoTarifa.GrupoCotizacion == 1)
                {
                    this.PorcentajeReduccionBCCEmpresaAlta = this.BasesCotizacion.PorcentajeReduccionContingenciasComunesGrupo1;
                    if (this.CalculoPrestacionesIT != null)
                    {
                        this.PorcentajeReduccionBCCEmpresaIT = this.BasesCotizacion.PorcentajeReduccionContingenciasComunesGrupo1;
                    }
                }
                else
                {
                    // Flat percentage when the daily total is at or below the monthly base per
                    // day, or, below the workday threshold, at or below the daily base. When this
                    // test fails its first clause is false, so the first clause of the else-if
                    // holds and that branch runs.
                    if ((BCCNormalizada + BCCITNormalizada + BCCERE <= this.GetBaseCotizacionBaseMensual() / this.DiasMesBases) || (EsCotizacionPorJornadasReales && diasCotizados < NUM_MAX_JORNADAS_REALES_COTIZACION && (BCCNormalizada + BCCITNormalizada + BCCERE <= this.GetBaseCotizacionBaseDiaria())))
                    {
                        // Flat percentage for groups 2 to 11.
                        this.PorcentajeReduccionBCCEmpresaAlta = GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual();
                    }
                    else if ((BCCNormalizada + BCCITNormalizada + BCCERE > this.GetBaseCotizacionBaseMensual() / this.DiasMesBases) || (EsCotizacionPorJornadasReales && diasCotizados < NUM_MAX_JORNADAS_REALES_COTIZACION && (BCCNormalizada + BCCITNormalizada + BCCERE > this.GetBaseCotizacionBaseDiaria())))
                    {
                        // Below the workday threshold, the percentage grows with the daily base's
                        // excess over the daily base amount. For example, with a flat rate of 10,
                        // a daily base of 60 against 50, a coefficient of 2 and a general
                        // reduction of 5: 10 × (1 + 10/60 × 2 × 5/10) ≈ 11.67.
                        if (EsCotizacionPorJornadasReales && diasCotizados < NUM_MAX_JORNADAS_REALES_COTIZACION)
                        {
                            this.PorcentajeReduccionBCCEmpresaAlta = GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual() *
                                (1 + (BCCNormalizada - this.GetBaseCotizacionBaseDiaria()) / this.TransformToDivisor(BCCNormalizada) *
                                this.GetBasesCotizacionCoeficienteCotizacionMensual() *
                                (this.GetBasesCotizacionReduccionGeneralCotizacionMensual() / this.TransformToDivisor(this.GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual())));
                        }
                        else
                        {
                            // Picks the day count that scales the monthly base in the graduated
                            // formula.
                            decimal diasCotizadosAltaProvisional = diasCotizadosAlta;
                            // From the threshold on, workday mode uses DiasMesBases, which is 30
                            // in that case.
                            if (EsCotizacionPorJornadasReales && diasCotizados >= NUM_MAX_JORNADAS_REALES_COTIZACION)
                            {
                                diasCotizadosAltaProvisional = DiasMesBases;
                            }
                            else if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario && this.EsCotizacionPorJornadasReales)
                            {
                                // Daily payroll in workday mode uses the contributed days, plus
                                // the earlier payrolls' days when the bases are unified.
                                diasCotizadosAltaProvisional = DiasCotizados + (UnificarBases() ? this.NominasDelMes.Sum(x => x.DiasCotizados) : 0);
                            }
                            else
                            {
                                // A complete calendar month counts as DiasMesBases. For example,
                                // all 28 days of February in alta give 30 when DiasMesBases is 30;
                                // otherwise the alta days stay.
                                diasCotizadosAltaProvisional = (decimal)DateTime.DaysInMonth(this.FechaInicio.Year, this.FechaInicio.Month) == diasCotizadosAlta ? DiasMesBases : diasCotizadosAlta;
                            }
                            diasCotizadosAlta = diasCotizadosAltaProvisional;


                            // Workday mode includes the IT base in both the excess and the total.
                            // The monthly branch below leaves it out.
                            if (EsCotizacionPorJornadasReales)
                            {
                                this.PorcentajeReduccionBCCEmpresaAlta = GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual() *
                                (1 + (BCC + BCCIT + BCCDiasEreCalculo - (this.GetBaseCotizacionBaseMensual() / this.DiasMesBases * this.TransformToDivisor(diasCotizadosAlta))) / this.TransformToDivisor(BCC + BCCIT + BCCDiasEreCalculo) *
                                this.GetBasesCotizacionCoeficienteCotizacionMensual() *
                                (this.GetBasesCotizacionReduccionGeneralCotizacionMensual() / this.TransformToDivisor(this.GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual())));
                            }
                            else
                            {
                                this.PorcentajeReduccionBCCEmpresaAlta = GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual() *
                                (1 + (BCC + BCCDiasEreCalculo - (this.GetBaseCotizacionBaseMensual() / this.DiasMesBases * this.TransformToDivisor(diasCotizadosAlta))) / this.TransformToDivisor(BCC + BCCDiasEreCalculo) *
                                this.GetBasesCotizacionCoeficienteCotizacionMensual() *
                                (this.GetBasesCotizacionReduccionGeneralCotizacionMensual() / this.TransformToDivisor(this.GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual())));
                            }
                        }

                        // INCREMENTO DE REDUCCIÓN POR COTIZACIÓN ADICIONAL SOLIDARIDAD POR JUBILACIÓN
                        if (FechaInicio.Year >= 2022)
                        {
                            // The year counted for the yearly increment. For a settlement, it is
                            // the year in which the unused vacation days end.
                            int anyo = 0;
                            if (!(sueldo as Nomina != null))
                            {
                                if (CalculoFiniquito != null && CalculoFiniquito.VacacionesNoDisfrutadas >= 1)
                                    anyo = this.FechaFin.AddDays((double)CalculoFiniquito.VacacionesNoDisfrutadas.RedondearCeiling()).Year;
                                else
                                    anyo = this.FechaInicio.Year;
                            }
                            else
                                anyo = this.FechaInicio.Year;

                            // The percentage moves a tenth of its gap to 8.1 for each year after
                            // 2021. For example, 5 in 2023 becomes 5 + (3.1 / 10) × 2 = 5.62,
                            // which is then rounded.
                            this.PorcentajeReduccionBCCEmpresaAlta = (this.PorcentajeReduccionBCCEmpresaAlta +
                                                                      ((8.1M - this.PorcentajeReduccionBCCEmpresaAlta) / 10.0M) * (anyo - 2021)).Redondear();
                        }
                        // FIN INCREMENTO DE REDUCCIÓN POR COTIZACIÓN ADICIONAL SOLIDARIDAD POR JUBILACIÓN
                    }

                    // IT days in groups 2 to 11 use the table's flat IT percentage, but only for a
                    // Nomina or an Atraso.
                    if (this.CalculoPrestacionesIT != null)
                    {
                        if ((sueldo as Nomina != null || sueldo as Atraso != null))
                            this.PorcentajeReduccionBCCEmpresaIT = this.BasesCotizacion.PorcentajeReduccionITContingenciasComunesGrupo2a11;
                    }
                }
            }

            // The alta reduction is computed when the calculation has alta days, or for a
            // settlement receipt with vacation days. It is normalised against the quota limits,
            // using the unified days when there are no IT days.
            if (this.DiasCotizadosAlta > 0 || (sueldo as ReciboFiniquito != null && diasCotizadosAlta > 0))
                importeReduccion = this.NormalizarImporteReducidoCuotaAportacionEmpresarialContingenciaComunes(BCC + BCCDiasEreCalculo, BCC + BCCIT + BCCDiasEreCalculo, this.PorcentajeReduccionBCCEmpresaAlta.Redondear(), diasBajaIT == 0 || (sueldo as ReciboFiniquito != null && diasCotizadosAlta > 0) ? diasCotizadosAlta : this.DiasCotizadosAlta, normalizar: true);

            // The IT reduction uses the IT days and is not normalised against the minimum or
            // maximum quotas.
            if (this.CalculoPrestacionesIT != null)
            {
                if ((sueldo as Nomina != null || sueldo as Atraso != null))
                    importeReduccionIT = this.NormalizarImporteReducidoCuotaAportacionEmpresarialContingenciaComunes(BCCIT, BCCIT + BCC + BCCDiasEreCalculo, this.PorcentajeReduccionBCCEmpresaIT.Redondear(), diasBajaIT, normalizar: false);
            }

            // Returns the sum of the alta and IT reductions; the caller turns it into a single
            // bonus line.
            return importeReduccion + importeReduccionIT;
        }

        /// <summary>
        /// From 2022 on, returns a fixed general reduction; earlier years read it from the agrarian
        /// table.
        /// </summary>
        private decimal GetBasesCotizacionReduccionGeneralCotizacionMensual()
        {
            decimal porcentaje = 0;
            if (FechaInicio.Year >= 2022)
                porcentaje = 6.15M;
            else
                porcentaje = this.BasesCotizacion.ReduccionGeneral;

            return porcentaje;
        }

        /// <summary>
        /// From 2022 on, returns a fixed coefficient; earlier years read it from the table.
        /// </summary>
        private decimal GetBasesCotizacionCoeficienteCotizacionMensual()
        {
            decimal porcentaje = 0;
            if (FechaInicio.Year >= 2022)
                porcentaje = 2.52M;
            else
                porcentaje = this.BasesCotizacion.Coeficiente;

            return porcentaje;
        }

        /// <summary>
        /// From 2022 on, returns a fixed daily base amount; earlier years read it from the table
        /// record.
        /// </summary>
        private decimal GetBaseCotizacionBaseDiaria()
        {
            decimal baseCotizacion = 0;
            if (FechaInicio.Year >= 2022)
                baseCotizacion = 42.90M;
            else
                baseCotizacion = this.BasesCotizacion.BaseMensual;

            return baseCotizacion;
        }

        /// <summary>
        /// From 2022 on, returns a fixed monthly base; earlier years read the table's BaseMensual.
        /// </summary>
        private decimal GetBaseCotizacionBaseMensual()
        {
            decimal baseCotizacion = 0;
            if (FechaInicio.Year >= 2022)
                baseCotizacion = 986.7M;
            else
                baseCotizacion = this.BasesCotizacion.BaseMensual;

            return baseCotizacion;
        }

        /// <summary>
        /// From 2022 on, returns a fixed flat percentage for groups 2 to 11; earlier years read it
        /// from the table.
        /// </summary>
        private decimal GetPorcentajeReduccionContingenciasComunesGrupo2a11CotizacionMensual()
        {
            decimal porcentaje = 0;
            if (FechaInicio.Year >= 2022)
                porcentaje = 7.36M;
            else
                porcentaje = this.BasesCotizacion.PorcentajeReduccionContingenciasComunesGrupo2a11;

            return porcentaje;
        }

        /// <summary>
        /// Reduction on the professional-contingency IT base. It returns 0 unless reductions apply
        /// and unemployment contribution applies.
        /// </summary>
        private decimal AplicarReduccionBaseIncapacidadTemporalContingenciasProfesionales(Sueldo sueldo)
        {
            decimal importeReduccion = 0;


            if (this.AplicaReduccion && this.AplicaCotizacionDesempleo())
            {
                var unificarBases = this.UnificarBases();
                // Adds the earlier payrolls' IT bases when the bases are unified.
                var BCCIT = this.BCPIncapacidadTemporal + (unificarBases ? this.NominasDelMes.Sum(x => x.BCPIncapacidadTemporal).Safe() : 0);

                // An Atraso uses its own IT base instead of the calculated one.
                BCCIT = sueldo as Atraso != null ? sueldo.BCPIncapacidadTemporal.Safe() : BCCIT;

                var cotizacionEmpresa = Contrato.PorcentajeDesempleoEmpresa(this.PorcentajesCotizacion, this.Ficha);

                cotizacionEmpresa = this.AplicarPorcentajeDesempleoEmpresa(cotizacionEmpresa);

                // For example, an IT base of 800 with a ReduccionDesempleo of 2 gives 16, rounded.
                importeReduccion = (BCCIT * this.BasesCotizacion.ReduccionDesempleo / 100).Redondear();
            }

            return importeReduccion;
        }

        /// <summary>
        /// Devuelve si, en el caso de tener 2 fichas (partes de alta) en nómina, estas se deben unificar para el cálculo de cotizaciones (en el caso de ser una misma cotización)
        /// </summary>
        /// <returns></returns>
        private bool UnificarBases()
        {
            // Unification needs more than one record in the month, every record contributing by
            // workdays, and this calculation in workday mode as well.
            bool unificarBases = this.FichasDelMes.Count() > 1 && this.FichasDelMes.All(x => x.EsCotizacionPorJornadasReales) ? this.EsCotizacionPorJornadasReales : false;

            if (unificarBases == true)
            {
                // Walks each consecutive pair of records. The loop stops as soon as one pair
                // breaks the chain.
                for (int i = 0; i < this.FichasDelMes.Count && unificarBases; i++)
                {
                    if (unificarBases && i + 1 < this.FichasDelMes.Count)
                    {
                        if (this.FichasDelMes[i].DatosContrato.FechaBaja.HasValue)
                        {
                            if (this.FichasDelMes[i + 1].DatosContrato.FechaAlta.HasValue)
                            {
                                // Both records of a pair must use the same calculation type.
                                if (this.FichasDelMes[i].GetTipoCalculo() != this.FichasDelMes[i + 1].GetTipoCalculo())
                                    unificarBases = false;

                                // The next alta must fall on the day after the previous baja. A
                                // baja on the 15th followed by an alta on the 16th keeps the bases
                                // unified; an alta on the 17th does not. A pair missing either
                                // date does not break the chain.
                                if (this.FichasDelMes[i].DatosContrato.FechaBaja.Value.AddDays(1).EndOfDay() != this.FichasDelMes[i + 1].DatosContrato.FechaAlta.Value.EndOfDay())
                                    unificarBases = false;
                            }
                        }
                    }
                }
            }

            // Called repeatedly during a calculation, and each call recomputes the result from
            // FichasDelMes.
            return unificarBases;
        }

        /// <summary>
        /// Turns a base and a reduced percentage into the employer quota. With normalizar set, the
        /// quota is bounded by the table's minimum or maximum employer quota for the days. Unified
        /// bases then have the bonus amounts of earlier payrolls subtracted, and the result never
        /// exceeds the unreduced quota.
        /// </summary>
        protected decimal NormalizarImporteReducidoCuotaAportacionEmpresarialContingenciaComunes(decimal bcc, decimal bccTotal, decimal porcentajeReducido, decimal diasCotizados, bool normalizar)
        {

            // Full quota at the employer rate without the solidarity surcharge. For example, a
            // base of 1000 at 20 gives 200.
            decimal importeCotizacionSinReducir = (bcc * PorcentajeContingenciasComunesEmpresaSinPorcentajesAdicionales / 100).Redondear();
            // The same base at the reduced percentage: 1000 at 10 gives 100.
            decimal importeCotizacionReducido = (bcc * porcentajeReducido / 100).Redondear();

            // Only the alta reduction is normalised; the IT call passes false.
            if (normalizar)
            {
                decimal cotizacionEmpresa = 0;

                // The minimum quota: the monthly figure for a full DiasMesBases month, otherwise
                // the rounded daily share times the days. For example, 300 over 30 days for 10
                // days gives 100.
                var minimo = this.DiasMesBases == diasCotizados ? this.BasesCotizacion.CuotaEmpresaMinimaMensual : (this.BasesCotizacion.CuotaEmpresaMinimaMensual / this.TransformToDivisor(this.DiasMesBases)).Redondear() * diasCotizados;
                // Group 1 subtracts the maximum employer quota, per workday below the threshold or
                // monthly otherwise. Monthly contribution subtracts the prorated minimum.
                if (this.BasesCotizacion != null && this.LimiteGrupoTarifa.GrupoCotizacion == 1)
                {
                    if (this.EsCotizacionPorJornadasReales)
                    {
                        if (diasCotizados < NUM_MAX_JORNADAS_REALES_COTIZACION)
                        {
                            cotizacionEmpresa = importeCotizacionSinReducir - (this.BasesCotizacion.CuotaEmpresaMaximaPorJornada * diasCotizados);
                        }
                        else
                        {
                            cotizacionEmpresa = importeCotizacionSinReducir - this.BasesCotizacion.CuotaEmpresaMaximaMensual;
                        }
                    }
                    else
                    {
                        cotizacionEmpresa = importeCotizacionSinReducir - minimo;
                    }
                }
                // Other groups subtract the minimum employer quota. For example, 200 − 12 × 10
                // workdays = 80.
                if (this.BasesCotizacion != null && this.LimiteGrupoTarifa.GrupoCotizacion != 1)
                {
                    if (this.EsCotizacionPorJornadasReales)
                    {
                        if (diasCotizados < NUM_MAX_JORNADAS_REALES_COTIZACION)
                        {
                            cotizacionEmpresa = importeCotizacionSinReducir - (this.BasesCotizacion.CuotaEmpresaMinimaPorJornada * diasCotizados);
                        }
                        else
                        {
                            cotizacionEmpresa = importeCotizacionSinReducir - this.BasesCotizacion.CuotaEmpresaMinimaMensual;
                        }
                    }
                    else
                    {
                        cotizacionEmpresa = importeCotizacionSinReducir - minimo;
                    }
                }


                // Group 1 keeps the larger of the reduced quota and the bounded one. Other groups
                // keep the smaller, so 100 and 80 give 80.
                if (this.BasesCotizacion != null && this.LimiteGrupoTarifa.GrupoCotizacion == 1)
                {
                    if (cotizacionEmpresa > importeCotizacionReducido)
                        importeCotizacionReducido = cotizacionEmpresa;
                }
                else
                {
                    if (importeCotizacionReducido > cotizacionEmpresa)
                        importeCotizacionReducido = cotizacionEmpresa;
                }
                // A negative result falls back to the base times the reduced percentage, without
                // any bounding.
                if (importeCotizacionReducido < 0)
                    importeCotizacionReducido = (bcc * porcentajeReducido / 100).Redondear();
            }

            // With unified bases, bonus amounts already granted in earlier payrolls of the month
            // are subtracted, so they are not granted again.
            if (this.UnificarBases())
            {
                decimal importeBonificaicon657 = 0;

                // The normalised alta call subtracts bonus lines with code 654; the IT call
                // subtracts code 657.
                if (normalizar)
                    importeBonificaicon657 = this.NominasDelMes.SelectMany(x => x.Bonificaciones).Where(x => x.Codigo == 654).Sum(x => x.Importe);
                else
                    importeBonificaicon657 = this.NominasDelMes.SelectMany(x => x.Bonificaciones).Where(x => x.Codigo == 657).Sum(x => x.Importe);
                importeCotizacionReducido -= importeBonificaicon657;
            }

            // The final cap keeps the reduced quota from exceeding the unreduced one.
            if (importeCotizacionReducido > importeCotizacionSinReducir)
                importeCotizacionReducido = importeCotizacionSinReducir;

            return importeCotizacionReducido;
        }


        /// <summary>
        /// Replaces zero with 1. Dividing a decimal by zero throws DivideByZeroException, and with
        /// 1 the numerator comes back unchanged.
        /// </summary>
        private decimal TransformToDivisor(decimal num)
        {
            return num == 0 ? 1 : num;
        }

        /// <summary>
        /// Computes the exempt share of each allowance type and of mileage from the table's daily
        /// or per-unit exempt amounts. Each share is stored in its property, and the sum is
        /// returned.
        /// </summary>
        public override decimal CalcularImporteExentoCotizacion()
        {
            this.ImporteExentoPernoctacionEspanya = CalcularImporteExentoCotizacion(this.DietasPernoctacionEspanya, this.BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaEspaña);
            this.ImporteExentoNoPernoctacionEspanya = CalcularImporteExentoCotizacion(this.DietasNoPerNoctacionEspanya, this.BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaEspaña);
            this.ImporteExentoPernoctacionExtranjero = CalcularImporteExentoCotizacion(this.DietaPernoctacionExtranjero, this.BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaExtranjero);
            this.ImporteExentoNoPernoctacionExtranjero = CalcularImporteExentoCotizacion(this.DietaSinPernoctacionExtranjero, this.BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaExtranjero);
            decimal importeExentoKilometrajeForal = 0;

            // A work centre without a tax agency uses the state mileage amount.
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf == null)
            {
                importeExentoKilometrajeForal = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
            }

            // Each listed agency picks its own mileage amount. An agency value not listed here
            // leaves 0, so no mileage is exempt.
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf != null)
            {
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.AEAT)
                    importeExentoKilometrajeForal = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Alava)
                    importeExentoKilometrajeForal = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionAlava;
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    importeExentoKilometrajeForal = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionVizcaya;
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Navarra)
                    importeExentoKilometrajeForal = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionNavarra;
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    importeExentoKilometrajeForal = this.BasesCotizacion.ImporteKilometrajeExentoCotizacionGuipuzcoa;
            }
            // The mileage exemption uses the amount chosen above.
            this.ImporteExentoKilometraje = CalcularImporteExentoCotizacion(this.Kilometraje, importeExentoKilometrajeForal);

            // Total exempt amount; CalcularImporteNoExentoCotizacion reads the individual
            // properties.
            return this.ImporteExentoPernoctacionEspanya + this.ImporteExentoNoPernoctacionEspanya + this.ImporteExentoPernoctacionExtranjero + this.ImporteExentoNoPernoctacionExtranjero + this.ImporteExentoKilometraje;
        }

        /// <summary>
        /// Non-exempt part of each allowance and of mileage, computed from the stored exempt
        /// amounts. It therefore depends on CalcularImporteExentoCotizacion having run first.
        /// </summary>
        public override decimal CalcularImporteNoExentoCotizacion()
        {
            // When every exempt amount is still zero, they are computed first. This also runs
            // again when the exempt amounts are legitimately zero.
            if ((this.ImporteExentoPernoctacionEspanya + this.ImporteExentoNoPernoctacionEspanya + this.ImporteExentoPernoctacionExtranjero + this.ImporteExentoNoPernoctacionExtranjero + this.ImporteExentoKilometraje) == 0)
            {
                this.CalcularImporteExentoCotizacion();
            }

            // Each non-exempt amount pairs an allowance total with its own exempt share.
            this.ImporteNoExentoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(this.DietasPernoctacionEspanya, this.ImporteExentoPernoctacionEspanya);
            this.ImporteNoExentoNoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(this.DietasNoPerNoctacionEspanya, this.ImporteExentoNoPernoctacionEspanya);
            this.ImporteNoExentoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(this.DietaPernoctacionExtranjero, this.ImporteExentoPernoctacionExtranjero);
            this.ImporteNoExentoNoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(this.DietaSinPernoctacionExtranjero, this.ImporteExentoNoPernoctacionExtranjero);
            this.ImporteNoExentoKilometraje = CalcularImporteNoExentoCotizacion(this.Kilometraje, this.ImporteExentoKilometraje);

            // Total non-exempt amount, summed from the five properties just set.
            return this.ImporteNoExentoPernoctacionEspanya + this.ImporteNoExentoNoPernoctacionEspanya + this.ImporteNoExentoPernoctacionExtranjero + this.ImporteNoExentoNoPernoctacionExtranjero + this.ImporteNoExentoKilometraje;
        }
    }
}
