/*
 * Internal contract for extra-pay work on a CalculoNominaBase: yes-or-no checks on whether a case
 * applies, full and pending amounts, and day counts for the pay period. The three With methods
 * each return an IPagaExtraCalculator, so a fixed amount, a distribution and a calculation key can
 * be chained before the calculation calls.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    internal interface IPagaExtraCalculator
    {
        /// <summary>
        /// Both flags default to false when omitted.
        /// </summary>
        ImportePagaExtra CalcularImporte(CalculoNominaBase calculoNomina, bool esCalculoFiniquito = false, bool esImporteAnual = false);
        ImportePendientePagaExtra CalcularImportePendiente(CalculoNominaBase calculo, decimal importeTotal, DateTime? FechaInicioAnticipo = null);
        bool Aplica(CalculoNominaBase calculoNomina);

        bool AplicaImporteFiniquito(CalculoNominaBase calculoNomina);

        bool AplicaImporteProrrataImporteDistribuida(CalculoNominaBase calculoNomina);

        IPagaExtraCalculator WithImporteFijo(ImportePagaExtraTrabajador importe);

        IPagaExtraCalculator WithDistribucionPagaExtra(DistribucionPagasExtra distribucionPagaExtra);
        /// <summary>
        /// The key is nullable, so null can be passed.
        /// </summary>
        IPagaExtraCalculator WithClaveCalculo(ClaveCalculo? claveCalculo);

        decimal DiasDelPeriodoDeLaPaga(CalculoNominaBase calculo, bool esCalculoProrrateo = false, bool esEmbargo = false);

        decimal CalcularDiasPendienteDePago(CalculoNominaBase calculo, DateTime? fechaInicioAnticipo = null);
        decimal ObtenerDiasCotizadosParaLaPaga(CalculoNominaBase calculoNomina, bool esProrrata = false);
    }
}
