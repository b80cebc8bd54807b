/*
 * Decides whether an arrears run needs the IT base calculation, copies payslip data and arrears
 * amounts into the calculation object that each arrears line carries, and computes the BCC and BCP
 * bases in alta for an arrears amount. AplicaCalculoBaseIT takes the worker's IT variation that is
 * still open in the payslip and builds a reference period with ObtenerPeriodoBRDIncidencia. It
 * then looks for overlapping amounts in the current arrears, in earlier arrears tranches and in
 * other stored arrears records. GetBCCAlta and GetBCPAlta run identical steps on the CC and CP
 * fields of the same calculation. RellenarDatosCalculo writes into atraso.Calculo, so that object
 * must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Dto = Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Entities = Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Datos atraso implementation class
    /// </summary>
    public partial class DatosAtrasoService : ComplementariaService<Domain.Entities.Nominas.DatosAtraso, Dto.Nominas.DatosAtrasoDto>, IDatosAtrasoService
    {
        /// <summary>
        /// Devuelve si hay que aplicar el cálculo de base IT en el datosAtraso
        /// - Existe variación de IT con baja sin finalizar
        /// - Aplica cálculo de 4 días extra en las prestaciones IT
        /// - Diferencia entre la prestación del mes anterior a la incidencia la prestación del periodo del primer mes de atraso
        /// </summary>
        /// <param name="datosAtraso"></param>
        /// <returns></returns>
        private bool AplicaCalculoBaseIT(Dto.Nominas.DatosAtrasoDto datosAtraso, Nomina nomina, IList<Tramo> tramosAtrasosAnteriores, Domain.Calculos.CalculoNominaBase calculo)
        {
            // Starts false and becomes true only when an IT variation with a start date exists and
            // at least one of the three overlap checks below finds a match.
            bool retorno = false;

            // Only the first matching variation is used; a leave whose alta falls before the
            // payslip starts is finished and left out. A variation without FechaBajaInicial
            // never passes the check below, so the result is false.
            var variacionIT = nomina.Ficha.Variaciones.OfType<Domain.Entities.Trabajadores.Variaciones.VariacionPeriodoIT>()
                .Where(x => x.FechaBajaInicial < nomina.FechaFin && (!x.FechaAlta.HasValue || x.FechaAlta >= nomina.FechaInicio))
                .FirstOrDefault();

            if (variacionIT != null && variacionIT.FechaBajaInicial.HasValue)
            {
                DateTime inicioMesAnterioALaIncidencia;
                DateTime finMesAnteriorALaIncidencia;
                // The month count comes from the calculation, and ObtenerPeriodoBRDIncidencia
                // turns the leave start into a start and end date through out parameters; all
                // three overlap checks use that range.
                int numMesesIT = GetNumMesesAnterioresIT(calculo);
                ObtenerPeriodoBRDIncidencia(variacionIT.FechaBajaInicial.Value, numMesesIT, nomina.Ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia);

                // Starts empty so that the Count check below is false whenever the search of
                // stored records is skipped.
                var atrasosAnteriores = new List<Domain.Entities.Nominas.Atraso>();

                /*Calcular si hay atrasos a cuenta de ese cálculo*/
                if (datosAtraso.Ejercicio > inicioMesAnterioALaIncidencia.Year
                    || datosAtraso.Ejercicio > finMesAnteriorALaIncidencia.Year)
                {
                    // Runs only when the arrears year is later than the year of either end of the
                    // period, for example arrears for year N against a period in year N-1. It
                    // excludes the record being processed by Id and keeps lines whose dates
                    // overlap the period, where touching at a boundary counts as overlap.
                    atrasosAnteriores = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosAtraso>()
                        .Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id
                        && (x.Ejercicio == inicioMesAnterioALaIncidencia.Year || x.Ejercicio == finMesAnteriorALaIncidencia.Year)
                        && x.Id != datosAtraso.Id)
                        .SelectMany(x => x.Atrasos)
                        .Where(x =>
                            x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia
                            )
                        .ToList();
                }

                /*Calcular si hubo otra sobre el periodo de devengo (Baja repetida)*/
                if (datosAtraso.Atrasos.Any(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia && x.BrutoCotizableAtraso > 0)
                || tramosAtrasosAnteriores.Any(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia)
                || atrasosAnteriores.Count() > 0)
                    retorno = true;
            }

            // False when there is no variation, no start date, or no overlap in any of the three
            // sources.
            return retorno;
        }

        /// <summary>
        /// Amounts and the BCC/BCP bases come from the arrears line, while worker, company and
        /// contract data come from the payslip. FechaCreacion comes from the arrears
        /// PeriodoDevengo, and the liquidation type is fixed to Atrasos.
        /// </summary>
        private static void RellenarDatosCalculo(Dto.Nominas.DatosAtrasoDto datosAtraso, Dto.Nominas.AtrasoDto atraso, Nomina nomina)
        {
            atraso.Calculo.BrutoCotizableAtraso = atraso.BrutoCotizableAtraso;
            atraso.Calculo.ImporteProrrataAtraso = atraso.ImporteProrrataAtraso;
            atraso.Calculo.HorasExtraAtraso = atraso.HorasExtraAtraso;
            atraso.Calculo.HorasExtraEstructuralesAtraso = atraso.HorasExtraEstructuralesAtraso;
            atraso.Calculo.RetribucionEspecieAtraso = atraso.RetribucionEspecieAtraso;
            atraso.Calculo.BrutoNoCotizableAtraso = atraso.BrutoNoCotizableAtraso;
            atraso.Calculo.FechaInicio = nomina.FechaInicio;
            atraso.Calculo.FechaFin = nomina.FechaFin;
            atraso.Calculo.FechaCreacion = datosAtraso.PeriodoDevengo;

            atraso.Calculo.NifNie = nomina.NifNie;
            atraso.Calculo.Antiguedad = nomina.Antiguedad;
            atraso.Calculo.Tarifa = nomina.Tarifa;
            atraso.Calculo.Ficha = nomina.Ficha;
            atraso.Calculo.Trabajador = nomina.Trabajador;
            atraso.Calculo.Empresa = nomina.Empresa;
            atraso.Calculo.CodigoCentro = nomina.CodigoCentro;
            atraso.Calculo.EmpresaLaboral = nomina.EmpresaLaboral;
            atraso.Calculo.NumeroAfiliacionSeguridadSocialEmpresa = nomina.NumeroAfiliacionSeguridadSocialEmpresa;
            atraso.Calculo.Centro = nomina.Centro;

            atraso.Calculo.EsTrabajadorDirectivo = nomina.EsTrabajadorDirectivo;
            atraso.Calculo.EsTrabajadorFormacion = nomina.EsTrabajadorFormacion;
            atraso.Calculo.EsTrabajadorClero = nomina.EsTrabajadorClero;
            atraso.Calculo.TieneIncapacidadTemporal = nomina.TieneIncapacidadTemporal;
            atraso.Calculo.TieneHorasFormacion = nomina.TieneHorasFormacion;

            atraso.Calculo.TipoLiquidacion = TipoLiquidacionEnum.Atrasos;
            atraso.Calculo.NumeroAfiliacionSeguridadSocialTrabajador = nomina.NumeroAfiliacionSeguridadSocialTrabajador;
            atraso.Calculo.BCCEnAlta = atraso.BCCAlta;
            atraso.Calculo.BCPEnAlta = atraso.BCPAlta;
            atraso.Calculo.DomicilioTrabajador = nomina.DomicilioTrabajador;
            atraso.Calculo.CodigoPostalTrabajador = nomina.CodigoPostalTrabajador;
            atraso.Calculo.LocalidadTrabajador = nomina.LocalidadTrabajador;
            atraso.Calculo.Matricula = nomina.Matricula;
            atraso.Calculo.Categoria = nomina.Categoria;
            atraso.Calculo.PuestoTrabajo = nomina.PuestoTrabajo;
            atraso.Calculo.Alta = nomina.Alta;
            atraso.Calculo.NumHoras = nomina.NumHoras;

            // The IT bases are written both here and again into DatosCalculoNomina below, so both
            // places hold the same values.
            atraso.Calculo.BCCIncapacidadTemporal = atraso.BCCIT;
            atraso.Calculo.BCPIncapacidadTemporal = atraso.BCPIT;

            // A new object replaces any existing one, so only the fields assigned below carry over
            // to the arrears calculation.
            atraso.Calculo.DatosCalculoNomina = new DatosCalculoNomina();
            atraso.Calculo.DatosCalculoNomina.DiasCotizadosAlta = nomina.DatosCalculoNomina.DiasCotizadosAlta;
            atraso.Calculo.DatosCalculoNomina.DiasCotizados = nomina.DatosCalculoNomina.DiasCotizados;
            atraso.Calculo.DatosCalculoNomina.HorasDevengadas = nomina.DatosCalculoNomina.HorasDevengadas;

            atraso.Calculo.DatosCalculoNomina.BCCIncapacidadTemporal = atraso.BCCIT;
            atraso.Calculo.DatosCalculoNomina.BCPIncapacidadTemporal = atraso.BCPIT;

            atraso.Calculo.DatosCalculoNomina.FichaActiva = nomina.Ficha;
            // Stamped with the local time of the run, not with a payslip date.
            atraso.Calculo.DatosCalculoNomina.FechaCalculo = DateTime.Now;
            atraso.Calculo.DatosCalculoNomina.FechaInicio = nomina.DatosCalculoNomina.FechaInicio;
            atraso.Calculo.DatosCalculoNomina.FechaFin = nomina.DatosCalculoNomina.FechaFin;
            // FechaAlta and Tarifa are read through .Value, so an empty value in the contract
            // throws InvalidOperationException here.
            atraso.Calculo.DatosCalculoNomina.FechaAlta = nomina.Ficha.DatosContrato.FechaAlta.Value;
            atraso.Calculo.DatosCalculoNomina.FechaBaja = nomina.Ficha.DatosContrato.FechaBaja;
            atraso.Calculo.DatosCalculoNomina.Contrato = nomina.Ficha.DatosContrato.Contrato.ToString();
            atraso.Calculo.DatosCalculoNomina.Tarifa = nomina.Ficha.DatosContrato.Tarifa.Value;
            atraso.Calculo.DatosCalculoNomina.BaseHorasExtraNormales = atraso.HorasExtraAtraso;
            atraso.Calculo.DatosCalculoNomina.BaseHorasExtraEstructurales = atraso.HorasExtraEstructuralesAtraso;
        }

        /// <summary>
        /// Returns 0 when brutoAtraso is zero or negative. If DiasCotizadosAlta is negative,
        /// normalisation is skipped, and the IT and ERE subtractions then start from 0. A result
        /// that is not positive after those subtractions is returned unchanged.
        /// </summary>
        private decimal GetBCCAlta(Domain.Calculos.CalculoNominaBase calculo, decimal brutoAtraso, decimal brutoCotizableAnterior)
        {
            decimal BCCAlta = 0;
            if (brutoAtraso > 0)
            {
                if (calculo.DiasCotizadosAlta >= 0)
                {
                    BCCAlta = calculo.NormalizarBCC(brutoAtraso + brutoCotizableAnterior);
                }
                //Restar el importe de las prestaciones IT (no la proporción)
                if (calculo.CalculoPrestacionesIT != null)
                {
                    BCCAlta = BCCAlta - calculo.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }

                //Restar el importe de ERE del BCC
                BCCAlta = BCCAlta - calculo.BCCDiasEre;

                // Keeps only the part of the base that the arrears adds above the previous base or
                // the monthly minimum. Take arrears 100 and previous 1000, with normalisation
                // returning 1100 and no IT or ERE. A minimum of 1200 returns the full 100. A
                // minimum of 1050 returns 1100 - 1050 = 50. A minimum of 900 returns 1100 - 1000 =
                // 100.
                if (BCCAlta > 0)
                {
                    if (calculo.MinimoMesCalculadoCC >= BCCAlta)
                        BCCAlta = brutoAtraso;
                    else if (calculo.MinimoMesCalculadoCC >= brutoCotizableAnterior && calculo.MinimoMesCalculadoCC < BCCAlta)
                        BCCAlta = BCCAlta - calculo.MinimoMesCalculadoCC;
                    else
                        BCCAlta = BCCAlta >= brutoCotizableAnterior ? BCCAlta - brutoCotizableAnterior : 0;
                }
            }
            return BCCAlta;
        }
        /// <summary>
        /// Same steps as GetBCCAlta, using NormalizarBCP, the BCP IT amount, BCPDiasEre and
        /// MinimoMesCalculadoCP. The result can therefore differ from the BCC value only through
        /// those CP inputs.
        /// </summary>
        private decimal GetBCPAlta(Domain.Calculos.CalculoNominaBase calculo, decimal brutoAtraso, decimal brutoCotizableAnterior)
        {
            decimal BCPAlta = 0;
            if (brutoAtraso > 0)
            {
                // Normalisation is applied to the sum of the arrears and the previous base, not to
                // the arrears alone, so any limit applies to the combined monthly figure.
                if (calculo.DiasCotizadosAlta >= 0)
                {
                    BCPAlta = calculo.NormalizarBCP(brutoAtraso + brutoCotizableAnterior);
                }
                //Restar el importe de las prestaciones IT (no la proporción)
                if (calculo.CalculoPrestacionesIT != null)
                {
                    BCPAlta = BCPAlta - calculo.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                //Restar el importe de ERE del BCP
                BCPAlta = BCPAlta - calculo.BCPDiasEre;

                if (BCPAlta > 0)
                {
                    // With arrears 100, previous 1000 and a normalised base of 1100, a CP minimum
                    // of 1100 or more returns 100, a minimum of 1080 returns 20, and a minimum
                    // below 1000 returns 100. A base below the previous amount yields 0.
                    if (calculo.MinimoMesCalculadoCP >= BCPAlta)
                        BCPAlta = brutoAtraso;
                    else if (calculo.MinimoMesCalculadoCP >= brutoCotizableAnterior && calculo.MinimoMesCalculadoCP < BCPAlta)
                        BCPAlta = BCPAlta - calculo.MinimoMesCalculadoCP;
                    else
                        BCPAlta = BCPAlta >= brutoCotizableAnterior ? BCPAlta - brutoCotizableAnterior : 0;
                }
            }
            // Can still be negative when the IT or ERE subtractions exceed the normalised base,
            // because the clamping above only runs for positive values.
            return BCPAlta;
        }
    }
}
