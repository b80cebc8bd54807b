/*
 * Adapts the sea-regime payroll calculation to part-time contracts by overriding the limits that
 * the inherited calculation reads. The CC and CP monthly minimums become an hourly minimum times
 * HorasCotizadas. The six base-minimum amounts (ordinary, unpaid leave and absentismo, for CC and
 * CP) are reduced by the contract's part-time coefficient. Each override starts from the
 * base-class value or the tariff data.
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
    public class CalculoNominaRegimenMarTParcial : CalculoNominaRegimenMar
    {
        #region Metodos Públicos:

        /// <summary>
        /// Forwards all arguments to the CalculoNominaRegimenMar constructor without validating the
        /// ficha.
        /// </summary>
        protected internal CalculoNominaRegimenMarTParcial(CotizacionRegimenMar porcentajeCotizacion,
            IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService,
                fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
        }

        /// <summary>
        /// Computes MinimoHora times HorasCotizadas and rounds with Redondear; for example 9.00 per
        /// hour over 60 hours gives 540.00. The result stays 0 if no hourly minimum is set or
        /// diasCotizadosAlta is not positive.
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
        /// The gate still tests LimiteGrupoTarifa.MinimoHora, while the rate multiplied comes from
        /// Tarifa.ObtenerMinimoHoraMensualDeMinimos(). So a group without MinimoHora gives a CP
        /// minimum of 0 regardless of the tariff.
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
        /// Multiplies the inherited CC minimum by the coefficient after TruncateDecimal(0), then
        /// divides by 10 and by 100, a factor of coefficient/1000. For example, a base of 1000.00
        /// with coefficient 750 gives 750.00.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaCC
        {
            get
            {
                decimal importeCotizadoBaseMinimaCC = base.ImporteCotizadoBaseMinimaCC;

                // When the coefficient is null, zero or negative, the base amount passes through
                // unscaled.
                if (Ficha.DatosContrato.CoeficienteTiempoParcial != null)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        // Multiplication happens before both divisions and nothing is rounded, so
                        // extra decimals can appear: 1234.56 with 333 gives 411.10848.
                        importeCotizadoBaseMinimaCC =
                            importeCotizadoBaseMinimaCC
                            * Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal(0) / new decimal(10) / 100;
                    }
                }

                return importeCotizadoBaseMinimaCC;
            }
        }

        /// <summary>
        /// Applies the same coefficient scaling to the inherited unpaid-leave CC minimum.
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
        /// Applies the same scaling to the absentismo CC minimum; coefficient 400 turns 1000.00
        /// into 400.00.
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
        /// This is the CP counterpart of the CC scaling, with an identical guard and /1000 factor.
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
        /// Scales the inherited unpaid-leave CP minimum by the same factor.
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
        /// This is the final scaled minimum, for absentismo CP; it is unchanged when no positive
        /// coefficient is present.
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
