/*
 * Picks the severance calculation strategy for a contract from its termination data, read from
 * DatosContrato.DatosBaja. ObternerCalculoIndemnizacion chooses between a days-worked calculation
 * and a percentage calculation based on FormaCalculoIndemnizacion.
 * ObtenerCalculadorIndemnizacionPorDias chooses a days-per-year calculator based on
 * SelDiasPorAnyo. Both methods throw instead of returning null when the data does not match a
 * known case, with localized messages.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.CalculosIndemnizacion;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.CalculosIndemnizacion.IndeminizacionPorDiasCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    public class CalculoIndemnizacionFactory
    {
        /// <summary>
        /// Obtiene el tipo de cálculo de indemnización
        /// </summary>
        /// <param name="datosContrato">Datos del contrato</param>
        /// <returns>Tipo de cálculo para la indemnización</returns>
        public static ICalculoIndemnizacion ObternerCalculoIndemnizacion(DatosContrato datosContrato)
        {
            // A null contract fails immediately, and the exception names the parameter.
            if (datosContrato == null)
            {
                throw new ArgumentNullException("datosContrato");
            }

            var datosBaja = datosContrato.DatosBaja;

            // The two supported forms are tested in turn, and any other FormaCalculoIndemnizacion
            // value falls through to the exception below.
            if (datosBaja.FormaCalculoIndemnizacion == FormasCalculoIndemnizacion.PorDiasTrabajados)
            {
                return new CalculoIndemnizacionPorDiasTrabajados(datosContrato);
            }

            if (datosBaja.FormaCalculoIndemnizacion == FormasCalculoIndemnizacion.PorPorcentaje)
            {
                return new CalculoIndeminizacionPorPorcentaje(datosContrato);
            }


            // The message text is looked up by label key through
            // ResourceProviderFactory.TranslateLabel, so the user sees a translated error.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoImplementacionFormaCalculoDatosBajaFiniquito"));
        }

        /// <summary>
        /// Obtiene la forma de cálculo de acuerdo al tipo de días asignados
        /// </summary>
        /// <param name="datosContrato">Datos del contrato</param>
        /// <returns>Tipo de cálculo para la indemnización</returns>
        internal static IIndeminizacionPorDiasCalculator ObtenerCalculadorIndemnizacionPorDias(DatosContrato datosContrato)
        {
            if (datosContrato == null)
            {
                throw new ArgumentNullException("datosContrato");
            }

            var datosBaja = datosContrato.DatosBaja;

            // This method, unlike the one above, checks the termination data itself and reports it
            // as "datosBaja".
            if (datosBaja == null)
            {
                throw new ArgumentNullException("datosBaja");
            }

            // SelDiasPorAnyo is nullable, and null means no option was selected, so the method
            // throws rather than choosing a default calculator.
            if (!datosBaja.SelDiasPorAnyo.HasValue)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("SeleccionarTipoNumDiasXAnyoIndemnizacion"));
            }

            // For example, DespidoImprocedente yields Indemnizacion45Mas33DiasPorAnyoCalculator,
            // while FinContratoFijoObra yields the shared IndemnizacionXDiasPorAnyoCalculator.
            switch (datosBaja.SelDiasPorAnyo.Value)
            {
                case DiasPorAnyo.DespidoImprocedenteFomentoEmpleo:
                    return new Indemnizacion33DiasPorAnyoCalculator(datosContrato);

                case DiasPorAnyo.DespidoImprocedente:
                    return new Indemnizacion45Mas33DiasPorAnyoCalculator(datosContrato);

                // The seven labels below all share one calculator.
                case DiasPorAnyo.ModificacionSustancialCondicionesTrabajo:
                case DiasPorAnyo.DespidoCausasTecnologicasFuerzaMayor:
                case DiasPorAnyo.FinContratoFijoObra:
                case DiasPorAnyo.FinContratoTemporalEmpresasReinsercion:
                case DiasPorAnyo.FinContratoDuracionDeterminada:
                case DiasPorAnyo.JubilacionEmpresario30Dias:
                case DiasPorAnyo.EscogerDiasPorAnyo:
                    return new IndemnizacionXDiasPorAnyoCalculator(datosContrato);

                // Any enum value not listed above, including one added later, throws here.
                default:
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorIndemnizacionXDiasTrabajadosTipoBajaFiniquito"));
            }
        }
    }
}
