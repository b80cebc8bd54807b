/*
 * Adapts the artists-regime payroll calculation to part-time contracts by changing the limits that
 * the inherited calculation reads. The CC and CP monthly minimums are rebuilt from an hourly
 * minimum times HorasCotizadas. The six base-minimum amounts (ordinary, unpaid leave and
 * absentismo, each for CC and CP) are scaled down by the contract's part-time coefficient. Each
 * override starts from the base-class value or the tariff data.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class CalculoNominaRegimenArtistasTParcial : CalculoNominaRegimenArtistas
    {
        #region Metodos Públicos:

        /// <summary>
        /// Hands every argument to the base constructor and adds no check of its own, so any ficha
        /// is accepted here.
        /// </summary>
        protected internal CalculoNominaRegimenArtistasTParcial(CommonCotizacion porcentajeCotizacion,
            IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService,
                fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
        }

        /// <summary>
        /// Returns MinimoHora times HorasCotizadas, passed through Redondear; for example 8.50 per
        /// hour over 80 hours gives 680.00. The result is 0 when the group has no hourly minimum or
        /// diasCotizadosAlta is 0 or negative.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            var minimoTotalCC = 0m;

            if (LimiteGrupoTarifa.MinimoHora != null && diasCotizadosAlta > 0)
            {
                minimoTotalCC = LimiteGrupoTarifa.MinimoHora.Value * HorasCotizadas;
            }
            return minimoTotalCC.Redondear();
        }

        /// <summary>
        /// Uses the same gate as the CC version, LimiteGrupoTarifa.MinimoHora, but the hourly
        /// figure comes from Tarifa.ObtenerMinimoHoraMensualDeMinimos(). So the CP minimum is 0
        /// whenever the group lacks MinimoHora, whatever the tariff holds.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            var minimoTotalCP = 0m;

            if (LimiteGrupoTarifa.MinimoHora != null && diasCotizadosAlta > 0)
            {
                minimoTotalCP = Tarifa.ObtenerMinimoHoraMensualDeMinimos() * HorasCotizadas;
            }
            return minimoTotalCP.Redondear();
        }

        #endregion Metodos Públicos:

        #region Propiedades Protegidas:

        /// <summary>
        /// Scales the inherited CC minimum by the part-time coefficient after TruncateDecimal(0),
        /// divided by 10 and then by 100, i.e. by 1000 overall. For example, a base of 1200.00 with
        /// coefficient 625 gives 1200 × 625 / 1000 = 750.00.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaCC
        {
            get
            {
                decimal importeCotizadoBaseMinimaCC = base.ImporteCotizadoBaseMinimaCC;

                // A null coefficient, or one of zero or below, leaves the base value untouched
                // rather than zeroing it.
                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        // No rounding is applied, so the result can carry more decimals than the
                        // base amount: 1234.56 with 333 gives 411.10848.
                        importeCotizadoBaseMinimaCC =
                            importeCotizadoBaseMinimaCC
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCC;
            }
        }

        /// <summary>
        /// Applies the same /1000 coefficient scaling to the inherited unpaid-leave CC minimum.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC
        {
            get
            {
                decimal importeCotizadoBaseMinimaCC = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        importeCotizadoBaseMinimaCC =
                            importeCotizadoBaseMinimaCC
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCC;
            }
        }

        /// <summary>
        /// Applies the same scaling to the absentismo CC minimum; with coefficient 500, a base of
        /// 900.00 becomes 450.00.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaAbsentismoCC
        {
            get
            {
                decimal importeCotizadoBaseMinimaCC = base.ImporteCotizadoBaseMinimaAbsentismoCC;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        importeCotizadoBaseMinimaCC =
                            importeCotizadoBaseMinimaCC
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCC;
            }
        }

        /// <summary>
        /// This is the CP counterpart of the CC scaling, with the same null and non-positive guard
        /// and the same factor.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaCP
        {
            get
            {
                decimal importeCotizadoBaseMinimaCP = base.ImporteCotizadoBaseMinimaCP;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        importeCotizadoBaseMinimaCP =
                            importeCotizadoBaseMinimaCP
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCP;
            }
        }

        /// <summary>
        /// Scales the inherited unpaid-leave CP minimum by the same coefficient factor.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP
        {
            get
            {
                decimal importeCotizadoBaseMinimaCP = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        importeCotizadoBaseMinimaCP =
                            importeCotizadoBaseMinimaCP
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCP;
            }
        }

        /// <summary>
        /// This is the last of the six scaled minimums; it returns the absentismo CP amount
        /// unchanged when no positive coefficient is set.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaAbsentismoCP
        {
            get
            {
                decimal importeCotizadoBaseMinimaCP = base.ImporteCotizadoBaseMinimaAbsentismoCP;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        importeCotizadoBaseMinimaCP =
                            importeCotizadoBaseMinimaCP
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCP;
            }
        }
        #endregion
    }
}
