using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Part-time household variant. It counts accrued days with the contract's working-day
    /// distribution and scales the minimum bases by the part-time coefficient.
    /// </summary>
    public class CalculoNominaRegimenEmpleadosHogarTParcial : CalculoNominaRegimenEmpleadosHogar
    {
        protected internal CalculoNominaRegimenEmpleadosHogarTParcial(CommonCotizacion porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro) : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
        }

        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            // Saturdays and Sundays are excluded from the count. The calendar used is the one for
            // fechaInicio's year; if the centre has none for that year, null is passed to the
            // helper.
            return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornada(fechaInicio, fechaFin, Centro.DatosCalendarios.Where(c => c.Ejercicio == fechaInicio.Year).FirstOrDefault(), Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Saturday, DayOfWeek.Sunday });
        }

        /// <summary>
        /// Obtiene el número de días diferentes de lunes, martes, miércoles, jueves y viernes durante un periodo de fechas teniendo que ser la fecha fin menor o igual a la fecha de fin de nómina.
        /// En este caso se tendrá en cuenta que los trabajadores a tiempo parcial con jornada reducida, solamente podrán realizar horas extras en la jornada asignada al trabajador lunes a viernes.
        /// Los domingos se computarán siempre que se realicen. Los sábados se computarán siempre que se realicen fuera de la jornada aplicable a ese día.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            // Only Sundays are excluded here, so Saturdays count under the contract's
            // distribution.
            return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornada(fechaInicio, fechaFin, Centro.DatosCalendarios.Where(c => c.Ejercicio == fechaInicio.Year).FirstOrDefault(), Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Sunday });
        }

        /// <summary>
        /// Obtiene el mínimo mensual de cotización por BCC calculado (proporcional) cuando el contrato es a tiempo parcial
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            decimal minimoMesCalculado;
            minimoMesCalculado = ObtenerBaseCotizacionMensual(BCC, diasCotizadosAlta);
            // The banded result, already prorated by days, is prorated again over a fixed 30. For
            // example, a 300 result over 15 days becomes 150 after rounding.
            minimoMesCalculado = (minimoMesCalculado / 30) * diasCotizadosAlta;
            minimoMesCalculado = minimoMesCalculado.Redondear();
            return minimoMesCalculado;
        }

        /// <summary>
        /// Obtiene el mínimo mensual de cotización por BCP calculado (proporcional) cuando el contrato es a tiempo parcial
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            decimal minimoMesCalculado;
            minimoMesCalculado = ObtenerBaseCotizacionMensual(BCP, diasCotizadosAlta);
            // This follows the same double proration over 30 as the CC minimum.
            minimoMesCalculado = (minimoMesCalculado / 30) * diasCotizadosAlta;
            minimoMesCalculado = minimoMesCalculado.Redondear();
            return minimoMesCalculado;
        }

        /// <summary>
        /// Obtiene el máximo mensual de cotización por BCC calculado (proporcional) cuando el contrato es a tiempo parcial
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            decimal minimoMesCalculado;
            minimoMesCalculado = ObtenerBaseCotizacionMensual(BCC, diasCotizadosAlta);
            // The maximum uses the same formula as the minimum, so for part-time contracts both
            // limits are equal.
            minimoMesCalculado = (minimoMesCalculado / 30) * diasCotizadosAlta;
            minimoMesCalculado = minimoMesCalculado.Redondear();
            return minimoMesCalculado;
        }

        /// <summary>
        /// Obtiene el máximo mensual de cotización por BCP calculado (proporcional) cuando el contrato es a tiempo parcial
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            decimal minimoMesCalculado;
            minimoMesCalculado = ObtenerBaseCotizacionMensual(BCP, diasCotizadosAlta);
            // This follows the same formula as the CC maximum.
            minimoMesCalculado = (minimoMesCalculado / 30) * diasCotizadosAlta;
            minimoMesCalculado = minimoMesCalculado.Redondear();
            return minimoMesCalculado;
        }

        public override decimal ImporteCotizadoBaseMinimaCC
        {
            get
            {
                // The full-time minimum from the base class is scaled by the part-time
                // coefficient. When the coefficient is missing or not positive, the full amount is
                // kept.
                decimal baseMinimaCC = base.ImporteCotizadoBaseMinimaCC;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        //el valor de 0.061041516 está en base 100 con lo que hay que añadir 2 decimales más por el cálculo que se realiza
                        baseMinimaCC = baseMinimaCC * ((Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal() / 10) / 100);
                    }
                }

                return baseMinimaCC;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC
        {
            get
            {
                // This applies the same coefficient scaling, here to the unpaid-leave minimum.
                decimal baseMinimaCC = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        //el valor de 0.061041516 está en base 100 con lo que hay que añadir 2 decimales más por el cálculo que se realiza
                        baseMinimaCC = baseMinimaCC * ((Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal() / 10) / 100);
                    }
                }

                return baseMinimaCC;
            }
        }

        public override decimal ImporteCotizadoBaseMinimaAbsentismoCC
        {
            get
            {
                // This applies the same coefficient scaling, here to the absenteeism minimum.
                decimal baseMinimaCC = base.ImporteCotizadoBaseMinimaAbsentismoCC;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        //el valor de 0.061041516 está en base 100 con lo que hay que añadir 2 decimales más por el cálculo que se realiza
                        baseMinimaCC = baseMinimaCC * ((Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal() / 10) / 100);
                    }
                }

                return baseMinimaCC;
            }
        }

        /// <summary>
        /// Obtiene el importe en base a DíasBaseCotización  (31 días un mes) * BCCMínimaDiaria
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaCP
        {
            get
            {
                // The CP minimum uses the same coefficient divided by 1000. A missing or
                // non-positive coefficient leaves it unchanged.
                decimal baseMinimaCP = base.ImporteCotizadoBaseMinimaCP;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        //el valor de 0.061041516 está en base 100 con lo que hay que añadir 2 decimales más por el cálculo que se realiza
                        baseMinimaCP = baseMinimaCP * ((Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal() / 10) / 100);
                    }
                }

                return baseMinimaCP;
            }
        }

        /// <summary>
        /// Obtiene el importe en base a DíasBaseCotización  (31 días un mes) * BCPMínimaDiaria
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP
        {
            get
            {
                // This applies the same coefficient scaling, here to the unpaid-leave CP minimum.
                decimal baseMinimaCP = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        //el valor de 0.061041516 está en base 100 con lo que hay que añadir 2 decimales más por el cálculo que se realiza
                        baseMinimaCP = baseMinimaCP * ((Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal() / 10) / 100);
                    }
                }

                return baseMinimaCP;
            }
        }

        /// <summary>
        /// Obtiene el importe en base a DíasBaseCotización  (31 días un mes) * BCPMínimaDiaria
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaAbsentismoCP
        {
            get
            {
                // This applies the same coefficient scaling, here to the absenteeism CP minimum.
                decimal baseMinimaCP = base.ImporteCotizadoBaseMinimaAbsentismoCP;

                if (Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0)
                    {
                        //el valor de 0.061041516 está en base 100 con lo que hay que añadir 2 decimales más por el cálculo que se realiza
                        baseMinimaCP = baseMinimaCP * ((Ficha.DatosContrato.CoeficienteTiempoParcial.Value.TruncateDecimal() / 10) / 100);
                    }
                }

                return baseMinimaCP;
            }
        }
    }
}
