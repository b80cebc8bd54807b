/*
 * Adjusts the general-regime calculation for part-time contracts. Monthly minimum bases come from
 * an hourly minimum times HorasCotizadas instead of a monthly amount. The daily BRDCP is clamped
 * between that minimum spread over the contributed days and the monthly maximum. Each base-minimum
 * amount reported by the parent is scaled by the contract's CoeficienteTiempoParcial, while
 * everything else, including the cached contingency percentages, is inherited unchanged.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using System;

    public class CalculoNominaRegimenGeneralTParcial : CalculoNominaRegimenGeneral
    {
        #region <Constructor>

        /// <summary>
        /// Takes repositoryFactory before conceptosCalculadosService, the reverse of the parent
        /// constructor, and only forwards the arguments.
        /// </summary>
        protected internal CalculoNominaRegimenGeneralTParcial(
            CotizacionRegimenGeneral porcentajeCotizacion,
            IRepositoryFactory repositoryFactory,
            IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio,
            DateTime fechaFin,
            Trabajador trabajador,
            Contrato contrato,
            Ficha ficha,
            Centro centro)
                : base(porcentajeCotizacion, conceptosCalculadosService, repositoryFactory, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
        }

        #endregion

        #region <Métodos>

        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            var minimoMensualCalculado = default(decimal);
            // Zero when no hourly minimum is configured or no days were contributed; otherwise
            // hourly minimum times hours, e.g. 7.50 × 80 = 600.
            if (this.LimiteGrupoTarifa.MinimoHora.HasValue && diasCotizadosAlta > 0m)
            {
                minimoMensualCalculado = this.LimiteGrupoTarifa.MinimoHora.Value * this.HorasCotizadas;
            }

            return minimoMensualCalculado.Redondear();
        }

        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            var minimoMensualCalculado = default(decimal);
            // The check still reads LimiteGrupoTarifa.MinimoHora, but the amount uses the tariff's
            // hourly value from ObtenerMinimoHoraMensualDeMinimos.
            if (this.LimiteGrupoTarifa.MinimoHora.HasValue && diasCotizadosAlta > 0m)
            {
                minimoMensualCalculado = this.Tarifa.ObtenerMinimoHoraMensualDeMinimos() * this.HorasCotizadas;
            }

            return minimoMensualCalculado.Redondear();
        }

        /// <summary>
        /// Método para normalizar la BRDCP, pone la base mínima y máxima en todos los casos para Régimen General
        /// </summary>
        /// <param name="brdcp">Importe de la BRDCP a normalizar</param>
        /// <returns>BRDCP normalizada</returns>
        public override decimal NormalizarBRDCP(decimal brdcp, decimal? totaldiasCotizados = null)
        {
            // Passing 1 only satisfies the day check; the monthly minimum is then divided by
            // totaldiasCotizados when given, else by DiasCotizadosAlta, e.g. 600 / 20 = 30 per
            // day.
            var bmin = this.ObtenerMinimoMesCalculadoCP(1) / (totaldiasCotizados != null? totaldiasCotizados.Value : this.DiasCotizadosAlta);
            if (brdcp < bmin)
            {
                brdcp = bmin;
            }

            // The maximum is used as returned, not divided by days; because the upper clamp runs
            // last, it wins when the minimum exceeds it.
            var bmax = this.ObtenerMaximoMesCalculadoCP(1);
            if (brdcp > bmax)
            {
                brdcp = bmax;
            }

            return brdcp;
        }

        public override decimal ImporteCotizadoBaseMinimaCC
        {
            get
            {
                var impCotiz = base.ImporteCotizadoBaseMinimaCC;
                // A missing or non-positive coefficient leaves the parent amount unchanged;
                // otherwise the result of TruncateDecimal(0) is divided by 1000, so a coefficient
                // of 500 scales 900 to 450.
                if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        impCotiz *= this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / 10 / 100;
                    }
                }

                return impCotiz;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC
        {
            get
            {
                var impCotiz = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC;
                // Same coefficient scaling as ImporteCotizadoBaseMinimaCC, applied to the
                // unpaid-leave amount.
                if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        impCotiz *= this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / 10 / 100;
                    }
                }

                return impCotiz;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaAbsentismoCC
        {
            get
            {
                var impCotiz = base.ImporteCotizadoBaseMinimaAbsentismoCC;
                // Same coefficient scaling, applied to the absence amount for CC.
                if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        impCotiz *= this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / 10 / 100;
                    }
                }

                return impCotiz;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaCP
        {
            get
            {
                var impCotiz = base.ImporteCotizadoBaseMinimaCP;
                // Same coefficient scaling, applied to the CP minimum-base amount.
                if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        impCotiz *= this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / 10 / 100;
                    }
                }

                return impCotiz;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP
        {
            get
            {
                var impCotiz = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP;
                // Same coefficient scaling, applied to the CP unpaid-leave amount.
                if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        impCotiz *= this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / 10 / 100;
                    }
                }

                return impCotiz;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaAbsentismoCP
        {
            get
            {
                var impCotiz = base.ImporteCotizadoBaseMinimaAbsentismoCP;
                // Same coefficient scaling, applied to the CP absence amount.
                if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        impCotiz *= this.Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / 10 / 100;
                    }
                }

                return impCotiz;
            }
        }

        #endregion
    }
}
