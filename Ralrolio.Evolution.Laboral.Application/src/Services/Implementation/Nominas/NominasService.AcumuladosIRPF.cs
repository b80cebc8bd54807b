using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using FileHelpers;
using System.Xml.Serialization;
using System.Data;
using Ralrolio.Core.Infraestructure;


#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService 
    {
		
		/// <summary>
		/// Retribuciones percibidas hasta el mes pasado según datos acumulados de la ficha del trabajador
		/// más las retribuciones simuladas en la nomina actual sin tener en cuenta las pagas extras
		/// </summary>
		/// <param name="nominaSim"></param>
		/// <param name="anyadirAcumuladoSimuladoPagaExtra"></param>
		/// <returns></returns>
		private static decimal GetRetribucionesSimuladasNominaPaga(NominaDto nominaSim, bool anyadirAcumuladoSimuladoPagaExtra)
        {
            // The result starts from the simulated payslip's pay subject to IRPF.
            decimal impAcum;
            decimal importes;
            importes = nominaSim.BaseIrpf;
            // A concept with code 54 must exist, and only a positive difference between code 428
            // deductions and code 54 accruals is added. For example, deductions of 300 and
            // accruals of 100 add 200, while accruals of 400 add 0 and never subtract.
            impAcum = (nominaSim.ConceptosSalariales.Any(c => c.Codigo == 54.ToString())) &&
                ((nominaSim.ConceptosSalariales.Where(c => c.Codigo == 428.ToString()).ToList().Sum(x => x.Deduccion) - nominaSim.ConceptosSalariales.Where(c => c.Codigo == 54.ToString()).ToList().Sum(x => x.Devengo)) > 0) ?
                nominaSim.ConceptosSalariales.Where(c => c.Codigo == 428.ToString()).ToList().Sum(x => x.Deduccion) -
                nominaSim.ConceptosSalariales.Where(c => c.Codigo == 54.ToString()).ToList().Sum(x => x.Devengo) :
                0;
            // Paga extra pay is added only when the flag is set and RecibosPagaExtra is
            // not null. A finiquito always adds its own BaseIrpf plus both the Importe and the
            // Deduccion of its code 428 concepts. A null finiquito adds 0.
            importes = importes + impAcum + ((nominaSim.RecibosPagaExtra != null && anyadirAcumuladoSimuladoPagaExtra) ? nominaSim.RecibosPagaExtra.Select(x => x.BaseIrpf).Sum() : 0) +
                ((nominaSim.ReciboFiniquito != null) ? nominaSim.ReciboFiniquito.BaseIrpf + nominaSim.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo == 428.ToString()).ToList().Sum(x => x.Importe) + nominaSim.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo == 428.ToString()).ToList().Sum(x => x.Deduccion) : 0);
            return importes;
        }
		/// <summary>
		/// Agrega a los datos del calculo de Irpf que se están usando, los importes aculados de la ficha en cada mes
		/// </summary>
		/// <param name="datosCalculoIRPF"></param>
		/// <param name="acumulado"></param>
		private static void ContabilizarAcumuladoFromNomina(DatosParaCalculoIRPF datosCalculoIRPF, AcumuladoIRPF acumulado)
        {
            // A null record leaves the calculation data unchanged.
            if (acumulado != null)
            {
                // The same monthly total goes into the month slot and into the running total.
                // RetribucionesAnteriores keeps growing with each call, so each month's
                // accumulated record must be passed only once.
                datosCalculoIRPF.SetRetribucionMensual(acumulado.Mes, GetRetribucionesNominaPaga(acumulado));
                datosCalculoIRPF.RetribucionesAnteriores += GetRetribucionesNominaPaga(acumulado);
                // Any null component counts as 0, so a partly filled record still adds its known
                // amounts.
                datosCalculoIRPF.RetencionesAnteriores += (acumulado.Retenciones.HasValue ? acumulado.Retenciones.Value : 0) +
                    (acumulado.PagasExtraRetencionesDinerarias.HasValue ? acumulado.PagasExtraRetencionesDinerarias.Value : 0) +
                    (acumulado.ILTRetencionesDinerarias.HasValue ? acumulado.ILTRetencionesDinerarias.Value : 0) +
                    (acumulado.IngresoACuentaEnEspecie.HasValue ? acumulado.IngresoACuentaEnEspecie.Value : 0) +
                    (acumulado.ILTIngresosACuentaRepercutidos.HasValue ? acumulado.ILTIngresosACuentaRepercutidos.Value : 0);
                datosCalculoIRPF.CotizacionesAnteriores += (acumulado.DescuentosSeguridadSocial.HasValue ? acumulado.DescuentosSeguridadSocial.Value : 0) +
                    (acumulado.AportacionEmpresaPlanesPensiones.HasValue ? acumulado.AportacionEmpresaPlanesPensiones.Value : 0) +
                    (acumulado.AportaconEmpresaMutuaPreSoc.HasValue ? acumulado.AportaconEmpresaMutuaPreSoc.Value : 0) +
                    (acumulado.DerechosPasivosMutualidad.HasValue ? acumulado.DerechosPasivosMutualidad.Value : 0);
            }
        }
		/// <summary>
		/// Retribuciones percibidas en un mes de pagas extras.
		/// </summary>
		/// <param name="acumulado"></param>
		/// <returns></returns>
		private static decimal GetRetribucionesNominaPaga(AcumuladoIRPF acumulado)
        {
            // This sums the six pay components of the record, and a null component counts as 0. It
            // never returns null; a record with every component null gives 0.
            return (acumulado.Retribuciones.HasValue ? acumulado.Retribuciones.Value : 0) +
                    (acumulado.PagasExtraPercepcionesDinerarias.HasValue ? acumulado.PagasExtraPercepcionesDinerarias.Value : 0) +
                    (acumulado.ILTPercepcionesDinerarias.HasValue ? acumulado.ILTPercepcionesDinerarias.Value : 0) +
                    (acumulado.ILTValoracionPercepcionesEnEspecie.HasValue ? acumulado.ILTValoracionPercepcionesEnEspecie.Value : 0) +
                    (acumulado.ValoracionEnEspecie.HasValue ? acumulado.ValoracionEnEspecie.Value : 0) +
                    (acumulado.IngresoACuentaEnEspecieNoRepercutido.HasValue ? acumulado.IngresoACuentaEnEspecieNoRepercutido.Value : 0);
        }
		/// <summary>
		/// Agrega a los datos del calculo de Irpf que se están usando, los importes aculados de la ficha en cada mes o paga extra
		/// </summary>
		/// <param name="datosCalculoIRPF"></param>
		/// <param name="acumulado"></param>
		private static void ContabilizarAcumuladoFromPagaExtra(DatosParaCalculoIRPF datosCalculoIRPF, AcumuladoIRPF acumulado)
        {
            // A null record leaves the calculation data unchanged.
            if (acumulado != null)
            {
                // Only the paga extra accrual and withholding are taken. The ordinary, ILT and
                // in-kind components of the record are ignored here.
                datosCalculoIRPF.SetRetribucionMensual(acumulado.Mes, acumulado.PagasExtraPercepcionesDinerarias.HasValue ? acumulado.PagasExtraPercepcionesDinerarias.Value : 0);
                datosCalculoIRPF.RetribucionesAnteriores += acumulado.PagasExtraPercepcionesDinerarias.HasValue ? acumulado.PagasExtraPercepcionesDinerarias.Value : 0;
                datosCalculoIRPF.RetencionesAnteriores += acumulado.PagasExtraRetencionesDinerarias.HasValue ? acumulado.PagasExtraRetencionesDinerarias.Value : 0;
            }
        }
		/// <summary>
        /// En el cálculo simulado de Irpf en ficha es necesario evaluar primero el mes inicial y final entre los que tendria que estar acotado el cálculo
        /// Debe tenerse en cuenta el histórico de prorrogas del trabajador asi como su fecha de alta, de antiguedad y de baja.
        /// </summary>
        /// <param name="ultimaFicha"></param>
        /// <param name="periodo"></param>
        /// <param name="trabajador"></param>
        /// <param name="datosCalculoIRPF"></param>
        /// <param name="mesInicial"></param>
        /// <param name="mesFinal"></param>
        /// <param name="nominasCalculadas"></param>
        private static void EvaluarMesInicial_MesFinalCalculoSimuladoIRPF(Ficha ultimaFicha, DateTime periodo, Trabajador trabajador, 
            DatosParaCalculoIRPF datosCalculoIRPF, ref int mesInicial, ref int mesFinal, IEnumerable<Nomina> nominasCalculadas)
        {
            //Calculo del mes inicial del calculo
            if (!(datosCalculoIRPF.RetribucionesAnteriores > 0 && nominasCalculadas != null && nominasCalculadas.Count() > 0))
            {
                // The start month is recalculated only when there is no prior pay or there are no
                // calculated payslips. Otherwise the caller's mesInicial is kept. The seniority
                // date takes precedence over the hire date, and either one counts only if it falls
                // in the same year as the period.
                if (ultimaFicha.DatosContrato.FechaAntiguedad.HasValue && ultimaFicha.DatosContrato.FechaAntiguedad.Value.Year == periodo.Year)
                {
                    mesInicial = ultimaFicha.DatosContrato.FechaAntiguedad.Value.Month;
                }
                else
                {
                    if (ultimaFicha.DatosContrato.FechaAlta.HasValue && ultimaFicha.DatosContrato.FechaAlta.Value.Year == periodo.Year)
                    {
                        mesInicial = ultimaFicha.DatosContrato.FechaAlta.Value.Month;
                    }
                }
            }

            // When CalculoPorcentajeSinFechaVcto is set, contract expiry and extensions never
            // limit the end month. Only the termination date below can still change it.
            if (!ultimaFicha.DatosIrpf.CalculoPorcentajeSinFechaVcto)
            {
                //Calculo del mes final
                if (ultimaFicha.DatosContrato.FechaPrimerVencimientoContrato.HasValue && ultimaFicha.DatosContrato.FechaPrimerVencimientoContrato.Value.Year == periodo.Year &&
                    ultimaFicha.DatosContrato.FechaPrimerVencimientoContrato > ultimaFicha.DatosContrato.FechaAlta)
                {
                    mesFinal = ultimaFicha.DatosContrato.FechaPrimerVencimientoContrato.Value.Month;
                }

                if (ultimaFicha.DatosContrato.HistoricoDeProrrogas != null && ultimaFicha.DatosContrato.HistoricoDeProrrogas.Count > 0)
                {
                    // Only the extension with the latest expiry date counts. Extensions without an
                    // expiry date are ignored.
                    ProrrogaContrato ultimaPror = ultimaFicha.DatosContrato.HistoricoDeProrrogas.Where(x => x.Vencimiento.HasValue).OrderByDescending(x => x.Vencimiento.Value).FirstOrDefault();
                    if (ultimaPror != null)
                    {
                        if (ultimaPror.Vencimiento.HasValue && ultimaPror.Vencimiento.Value.Year >= periodo.Year && ultimaPror.Vencimiento > ultimaFicha.DatosContrato.FechaAlta)
                        {
                            // An expiry in the period year sets its month as the end month. An
                            // expiry in a later year extends the calculation to December. An
                            // earlier year leaves mesFinal as it was, including any value from the
                            // first expiry.
                            if (ultimaPror.Vencimiento.Value.Year == periodo.Year)
                            {
                                mesFinal = ultimaPror.Vencimiento.Value.Month;
                            }
                            if (ultimaPror.Vencimiento.Value.Year > periodo.Year)
                                mesFinal = 12;
                        }
                    }
                }
            }

            //Comprobar que el trabajador no se ha dado de baja
            if (ultimaFicha.DatosContrato.FechaBaja != null && ultimaFicha.DatosContrato.FechaBaja.Value.Year == periodo.Year)
            {
                mesFinal = ultimaFicha.DatosContrato.FechaBaja.Value.Month;
            }
        }
	}
}
