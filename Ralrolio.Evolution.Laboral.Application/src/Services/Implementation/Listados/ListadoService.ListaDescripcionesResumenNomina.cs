/*
 * Builds the row labels and the per-worker totals of a company payroll summary listing. Two label
 * methods append fixed rows to listado.ListaCSEmpresa. Each row is a ConceptoDetalleNomina built
 * from a label, 0 and an empty string: one method adds day, hour and week counts, the other adds
 * amounts, bases and costs. Neither method clears the list, so rows land after whatever it already
 * holds, in the order of the Add calls. AddImportesBrutosDescuentoNetoToTrabajador reads lists of
 * amounts for one worker and date range through CalculoImportesCostesNominaHelper and
 * this.RepositoryFactory. It sums them into gross, deductions and net and writes those totals to
 * the ListadoTrabajadoresResumenNominaDto it receives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using AutoMapper;  
using DevExpress.XtraReports.UI;
using FileHelpers;
  
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
	public partial class ListadoService : IListadoService, ITransientDependency, IDbContextScoped
    {
		


		#region Listado Detalle Nomina Empresa

		/// <summary>
		/// Metodo encargado de definir los campos del Detallado de nominas que tiene la empresa
		/// </summary>
		/// <param name="listado"></param>
		private void CrearListaDescripcionesImporteResumenNomina(ListadoDetalleNominaDto listado)
		{
			// Every row in this method gets the same 0 and empty string, so the label text is the
			// only thing that tells the 27 rows apart.
			var descripcionDiasCotizados = new ConceptoDetalleNomina(
				  "Días cotizados"
				, 0
				, string.Empty
				);

			// Devengados sits right after Cotizados, both here and in the Add order below, so the
			// two day counts show as neighbouring rows.
			var descripcionDiasDevengados = new ConceptoDetalleNomina(
				  "Días devengados"
				, 0
				, string.Empty);

			// The two working-day rows differ only in their label, L-V against L-S, and they are
			// appended one after the other.
			var descDiasTrabajadosLV = new ConceptoDetalleNomina(
				  "Días trabajados L-V"
				, 0
				, string.Empty);

			var descDiasTrabajadosLS = new ConceptoDetalleNomina(
				  "Días trabajados L-S"
				, 0
				, string.Empty);

			// The sanción, abstención and strike rows follow, and each is built the same way with
			// no value of its own.
			var descDiasSancion = new ConceptoDetalleNomina(
				  "Días sanción"
				, 0
				, string.Empty);

			var descDiasAbstencion = new ConceptoDetalleNomina(
				  "Días abstención"
				, 0
				, string.Empty);

			var descDiasHuelgaParcial = new ConceptoDetalleNomina(
				  "Días huelga parcial"
				, 0
				, string.Empty);

			var descDiasHuelgaTotal = new ConceptoDetalleNomina(
				  "Días huelga total"
				, 0
				, string.Empty);

			// The two vacation rows separate days enjoyed in the period from days not enjoyed, and
			// they are appended as a pair.
			var descDiasVacDisfPeriodo = new ConceptoDetalleNomina(
				  "Días vacaciones disfrutadas periodo"
				, 0
				, string.Empty);

			var descDiasVacNoDisf = new ConceptoDetalleNomina(
				  "Días vacaciones no disfrutadas"
				, 0
				, string.Empty);

			var descDiasAsuntosPropios = new ConceptoDetalleNomina(
				  "Días asuntos propios"
				, 0
				, string.Empty);

			// The regulación de empleo row comes between asuntos propios and permiso no retribuido
			// in the list order.
			var descDiasExpedienteRegulacionEmpleo = new ConceptoDetalleNomina(
				  "Días expediente regulación empleo"
				, 0
				, string.Empty);

			var descDiasPermisoNoRetribuido = new ConceptoDetalleNomina(
				  "Días permiso no retribuido"
				, 0
				, string.Empty);

			var descDiasJornadasReales = new ConceptoDetalleNomina(
				  "Días jornadas reales"
				, 0
				, string.Empty);

			// Inactividad is the last of the 15 day-count rows; the rows after it count hours.
			var descDiasInactividad = new ConceptoDetalleNomina(
				  "Días inactividad"
				, 0
				, string.Empty);

			// The 11 hour rows start here with cotizadas and devengadas, mirroring the first two
			// day rows.
			var descHorasCotizadas = new ConceptoDetalleNomina(
				  "Horas cotizadas"
				, 0
				, string.Empty);

			var descHorasDevengadas = new ConceptoDetalleNomina(
				  "Horas devengadas"
				, 0
				, string.Empty);

			// The four extra-hour rows cross two kinds, normales and estructurales, with two tipos
			// each, so they come as N1, N2, E1, E2.
			var descHorasExtraN1 = new ConceptoDetalleNomina(
				  "Horas extra normales tipo 1"
				, 0
				, string.Empty);

			var descHorasExtraN2 = new ConceptoDetalleNomina(
				  "Horas extra normales tipo 2"
				, 0
				, string.Empty);

			var descHorasExtraE1 = new ConceptoDetalleNomina(
				  "Horas extra estructurales tipo 1"
				, 0
				, string.Empty);

			var descHorasExtraE2 = new ConceptoDetalleNomina(
				  "Horas extra estructurales tipo 2"
				, 0
				, string.Empty);

			var descHorasNocturnasFestivas = new ConceptoDetalleNomina(
				  "Horas nocturnas festivas"
				, 0
				, string.Empty);

			// The training hours are split into presencial and a distancia, and the two rows are
			// appended together.
			var descHorasFormacionPres = new ConceptoDetalleNomina(
				  "Horas formación presencial"
				, 0
				, string.Empty);

			var descHorasFormacionADist = new ConceptoDetalleNomina(
				  "Horas formación a distancia"
				, 0
				, string.Empty);

			var descHorasComplementarias = new ConceptoDetalleNomina(
				  "Horas complementarias"
				, 0
				, string.Empty);

			var descHorasTutoria = new ConceptoDetalleNomina(
				  "Horas de tutoria"
				, 0
				, string.Empty);

			// The week count is the only row that is neither days nor hours, and it is appended
			// last.
			var descNumeroSemanas = new ConceptoDetalleNomina(
				  "Número semanas"
				, 0
				, string.Empty);

			// Add appends to ListaCSEmpresa without clearing it, so a second call on the same
			// listado appends all 27 rows again after the first set.
			listado.ListaCSEmpresa.Add(descripcionDiasCotizados);
			listado.ListaCSEmpresa.Add(descripcionDiasDevengados);

			// The blank lines between calls only group the rows in the source; the list itself has
			// no separators or headings.
			listado.ListaCSEmpresa.Add(descDiasTrabajadosLV);
			listado.ListaCSEmpresa.Add(descDiasTrabajadosLS);

			listado.ListaCSEmpresa.Add(descDiasSancion);

			listado.ListaCSEmpresa.Add(descDiasAbstencion);

			listado.ListaCSEmpresa.Add(descDiasHuelgaParcial);
			listado.ListaCSEmpresa.Add(descDiasHuelgaTotal);

			listado.ListaCSEmpresa.Add(descDiasVacDisfPeriodo);
			listado.ListaCSEmpresa.Add(descDiasVacNoDisf);

			listado.ListaCSEmpresa.Add(descDiasAsuntosPropios);

			listado.ListaCSEmpresa.Add(descDiasExpedienteRegulacionEmpleo);

			listado.ListaCSEmpresa.Add(descDiasPermisoNoRetribuido);

			listado.ListaCSEmpresa.Add(descDiasJornadasReales);

			listado.ListaCSEmpresa.Add(descDiasInactividad);

			// Hour rows begin here, right after the 15 day rows, so the hour block starts at
			// position 16 counted from where this method began adding.
			listado.ListaCSEmpresa.Add(descHorasCotizadas);
			listado.ListaCSEmpresa.Add(descHorasDevengadas);

			listado.ListaCSEmpresa.Add(descHorasExtraN1);
			listado.ListaCSEmpresa.Add(descHorasExtraN2);

			listado.ListaCSEmpresa.Add(descHorasExtraE1);
			listado.ListaCSEmpresa.Add(descHorasExtraE2);

			listado.ListaCSEmpresa.Add(descHorasNocturnasFestivas);

			listado.ListaCSEmpresa.Add(descHorasFormacionPres);
			listado.ListaCSEmpresa.Add(descHorasFormacionADist);

			listado.ListaCSEmpresa.Add(descHorasComplementarias);

			listado.ListaCSEmpresa.Add(descHorasTutoria);

			// This method has now appended exactly 27 rows: a listado that came in with 5 rows now
			// holds 32.
			listado.ListaCSEmpresa.Add(descNumeroSemanas);
		}

		/// <summary>
		/// Metodo encargado de definir los campos de la situación vital del resumen de nóminas
		/// </summary>
		/// <param name="listado"></param>
		private void CrearListaDescripcionesResumenNomina(ListadoDetalleNominaDto listado)
		{
			// Same pattern as the method above: 31 rows, each built with its label, 0 and an empty
			// string.
			var descTotalBruto = new ConceptoDetalleNomina(
				  "Total Bruto"
				, 0
				, string.Empty);

			// The four SS deduction rows split the deduction by source: nómina, finiquito, atrasos
			// and liquidaciones.
			var descDescSSNomina = new ConceptoDetalleNomina(
				  "Desc. SS. Nómina"
				, 0
				, string.Empty);

			var descDescSSFiniquito = new ConceptoDetalleNomina(
				  "Desc. SS. Finiquito"
				, 0
				, string.Empty);

			var descDescSSAtrasos = new ConceptoDetalleNomina(
				  "Desc. SS. Atrasos"
				, 0
				, string.Empty);

			var descDescSSLiquidaciones = new ConceptoDetalleNomina(
				  "Desc. SS. Liquidaciones"
				, 0
				, string.Empty);

			// The first nine rows carry the same names as the totals
			// AddImportesBrutosDescuentoNetoToTrabajador computes: gross, SS deductions, IRPF,
			// other deductions, delegated payments and net.
			var descTotalDescIRPF = new ConceptoDetalleNomina(
				  "Total Desc. I.R.P.F"
				, 0
				, string.Empty);

			var descTotalOtrosDescuentos = new ConceptoDetalleNomina(
				  "Total Otros Desc."
				, 0
				, string.Empty);

			var descPagosDelegados = new ConceptoDetalleNomina(
				  "Pagos Deleg"
				, 0
				, string.Empty);

			var descTotalNeto = new ConceptoDetalleNomina(
				  "Total Neto"
				, 0
				, string.Empty);

			// The next nine rows are labelled as bases, prorated extra pays and the IRPF
			// percentage, and each starts at 0 like the amount rows.
			var descBaseSSNorm = new ConceptoDetalleNomina(
				  "Base S.S Norm"
				, 0
				, string.Empty);

			var descBaseATNorm = new ConceptoDetalleNomina(
				  "Base A.T Norm"
				, 0
				, string.Empty);

			var descBaseSSNormVac = new ConceptoDetalleNomina(
				  "Base S.S Norm. Vac."
				, 0
				, string.Empty);

			var descBaseATNormVac = new ConceptoDetalleNomina(
				  "Base A.T Norm. Vac."
				, 0
				, string.Empty);

			var descBaseHorasExtra = new ConceptoDetalleNomina(
				  "BASE HORAS EXTRA"
				, 0
				, string.Empty);

			var descBaseHorasExtraExtr = new ConceptoDetalleNomina(
				  "BASE HORAS EXTRA EXTR"
				, 0
				, string.Empty);

			var descProrroatasExtras = new ConceptoDetalleNomina(
				  "Prorr. Pagas Extras"
				, 0
				, string.Empty);

			var descBaseIRPFNomi = new ConceptoDetalleNomina(
				  "Base I.R.P.F Nomi."
				, 0
				, string.Empty);

			// This label names a percentage, yet the row is built exactly like the amount rows,
			// with 0 and an empty string.
			var descPorcentajeIRPF = new ConceptoDetalleNomina(
				  "% I.R.P.F"
				, 0
				, string.Empty);

			// The company SS rows use the same four sources as the worker SS deduction rows above,
			// with vacaciones in place of finiquito.
			var descSSEmprNomina = new ConceptoDetalleNomina(
				  "S.S Empr. Nómina"
				, 0
				, string.Empty);

			var descSSEmprVacaciones = new ConceptoDetalleNomina(
				  "S.S Empr. Vacaciones"
				, 0
				, string.Empty);

			var descSSEmprAtrasos = new ConceptoDetalleNomina(
				  "S.S Empr. Atrasos"
				, 0
				, string.Empty);

			var descSSEmprLiquidaciones = new ConceptoDetalleNomina(
				  "S.S Empr. Liquidaciones"
				, 0
				, string.Empty);

			var descCosteFLCConst = new ConceptoDetalleNomina(
				  "Coste FLC Constr."
				, 0
				, string.Empty);

			var descTotalIndeInss = new ConceptoDetalleNomina(
				  "Total Indem. INSS"
				, 0
				, string.Empty);

			var descTotalBonif = new ConceptoDetalleNomina(
				  "Total Bonif."
				, 0
				, string.Empty);

			var descTotalForm = new ConceptoDetalleNomina(
				  "Total Form."
				, 0
				, string.Empty);

			var descCosteTC1 = new ConceptoDetalleNomina(
				  "Coste TC1"
				, 0
				, string.Empty);

			var descRecargo = new ConceptoDetalleNomina(
				  "Recargo"
				, 0
				, string.Empty);

			// The last three rows are the company cost total followed by the daily and hourly cost
			// rows.
			var descTotalCosteEmpr = new ConceptoDetalleNomina(
				  "Total Coste Empr."
				, 0
				, string.Empty);

			var descCosteDiario = new ConceptoDetalleNomina(
				  "Coste Diario"
				, 0
				, string.Empty);

			var descCosteHoraDeven = new ConceptoDetalleNomina(
				  "Coste Hora Deven."
				, 0
				, string.Empty);

			// These 31 rows are appended in declared order after whatever ListaCSEmpresa already
			// holds. When both label methods run on one listado, the rows of whichever runs second
			// follow those of the first.
			listado.ListaCSEmpresa.Add(descTotalBruto);
			listado.ListaCSEmpresa.Add(descDescSSNomina);
			listado.ListaCSEmpresa.Add(descDescSSFiniquito);
			listado.ListaCSEmpresa.Add(descDescSSAtrasos);
			listado.ListaCSEmpresa.Add(descDescSSLiquidaciones);
			listado.ListaCSEmpresa.Add(descTotalDescIRPF);
			listado.ListaCSEmpresa.Add(descTotalOtrosDescuentos);
			listado.ListaCSEmpresa.Add(descPagosDelegados);
			listado.ListaCSEmpresa.Add(descTotalNeto);
			listado.ListaCSEmpresa.Add(descBaseSSNorm);
			listado.ListaCSEmpresa.Add(descBaseATNorm);
			listado.ListaCSEmpresa.Add(descBaseSSNormVac);
			listado.ListaCSEmpresa.Add(descBaseATNormVac);
			listado.ListaCSEmpresa.Add(descBaseHorasExtra);
			listado.ListaCSEmpresa.Add(descBaseHorasExtraExtr);
			listado.ListaCSEmpresa.Add(descProrroatasExtras);
			listado.ListaCSEmpresa.Add(descBaseIRPFNomi);
			listado.ListaCSEmpresa.Add(descPorcentajeIRPF);
			listado.ListaCSEmpresa.Add(descSSEmprNomina);
			listado.ListaCSEmpresa.Add(descSSEmprVacaciones);
			listado.ListaCSEmpresa.Add(descSSEmprAtrasos);
			listado.ListaCSEmpresa.Add(descSSEmprLiquidaciones);
			listado.ListaCSEmpresa.Add(descCosteFLCConst);
			listado.ListaCSEmpresa.Add(descTotalIndeInss);
			listado.ListaCSEmpresa.Add(descTotalBonif);
			listado.ListaCSEmpresa.Add(descTotalForm);
			listado.ListaCSEmpresa.Add(descCosteTC1);
			listado.ListaCSEmpresa.Add(descRecargo);
			listado.ListaCSEmpresa.Add(descTotalCosteEmpr);
			listado.ListaCSEmpresa.Add(descCosteDiario);
			listado.ListaCSEmpresa.Add(descCosteHoraDeven);
		}

		/// <summary>
		/// Metodo encargado de rellenar los campos de la situación vital del resumen de nóminas
		/// </summary>
		/// <param name="resultado"></param>
		/// <param name="trab"></param>
		/// <param name="incluirNomina"></param>
		/// <param name="incluirPagaExtra"></param>
		/// <param name="incluirFiniquito"></param>
		/// <param name="IncluirAtrasoDevengado"></param>
		/// <param name="incluirAtrasoCalculado"></param>
		/// <param name="fechaInicio"></param>
		/// <param name="fechaFin"></param>
		private void AddImportesBrutosDescuentoNetoToTrabajador(ListadoTrabajadoresResumenNominaDto resultado, TrabajadorListadoDto trab
			, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool IncluirAtrasoDevengado, bool incluirAtrasoCalculado
			, DateTime fechaInicio, DateTime fechaFin)
		{
			// Nine totals, each assigned exactly once from the per-type sums further down.
			var bruto = decimal.Zero;
			var descuento = decimal.Zero;
			var desemSSNominas = decimal.Zero;
			var desemSSFiniquito = decimal.Zero;
			var desemSSAtrasos = decimal.Zero;
			var otrosDescuentos = decimal.Zero;
			var irpf = decimal.Zero;
			var pagosDelegados = decimal.Zero;
			var neto = decimal.Zero;

			// Each receipt type (Nomina, ReciboPagaExtra, ReciboFiniquito, Atraso) is read only
			// when its flag is true. Otherwise an empty list is used, which skips the repository
			// call and sums to 0 below.
			IList<decimal> devengosNomina = incluirNomina == true ? CalculoImportesCostesNominaHelper.GetDevengos<Nomina>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> devengosPaga = incluirPagaExtra == true ? CalculoImportesCostesNominaHelper.GetDevengos<ReciboPagaExtra>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> devengosFin = incluirFiniquito == true ? CalculoImportesCostesNominaHelper.GetDevengos<ReciboFiniquito>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			// Atraso amounts are read when incluirAtrasoCalculado is true.
			IList<decimal> devengosAtraso = incluirAtrasoCalculado == true ? CalculoImportesCostesNominaHelper.GetDevengos<Atraso>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();

			// The SS deduction lists use the same worker id and date range as the devengos, so all
			// five groups of lists cover one period.
			IList<decimal> descuentosNomina = incluirNomina == true ? CalculoImportesCostesNominaHelper.GetDeduccionesSS<Nomina>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> descuentosPaga = incluirPagaExtra == true ? CalculoImportesCostesNominaHelper.GetDeduccionesSS<ReciboPagaExtra>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> descuentosFin = incluirFiniquito == true ? CalculoImportesCostesNominaHelper.GetDeduccionesSS<ReciboFiniquito>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> descuentosAtraso = incluirAtrasoCalculado == true ? CalculoImportesCostesNominaHelper.GetDeduccionesSS<Atraso>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();

			// IRPF deductions are kept apart from SS deductions because they feed a separate
			// total, TotalDescuentoIRPF.
			IList<decimal> irpfNomina = incluirNomina == true ? CalculoImportesCostesNominaHelper.GetDeduccionesIRPF<Nomina>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> irpfPagaExtra = incluirPagaExtra == true ? CalculoImportesCostesNominaHelper.GetDeduccionesIRPF<ReciboPagaExtra>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> irpfFiniquito = incluirFiniquito == true ? CalculoImportesCostesNominaHelper.GetDeduccionesIRPF<ReciboFiniquito>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> irpfAtraso = incluirAtrasoCalculado == true ? CalculoImportesCostesNominaHelper.GetDeduccionesIRPF<Atraso>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();

			// Other deductions are fetched per type in the same way and feed TotalOtrosDescuentos.
			IList<decimal> otrosDescuentosNomina = incluirNomina == true ? CalculoImportesCostesNominaHelper.GetDeduccionesOtros<Nomina>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> otrosDescuentosPagaExtra = incluirPagaExtra == true ? CalculoImportesCostesNominaHelper.GetDeduccionesOtros<ReciboPagaExtra>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> otrosDescuentosFiniquito = incluirFiniquito == true ? CalculoImportesCostesNominaHelper.GetDeduccionesOtros<ReciboFiniquito>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> otrosDescuentosAtraso = incluirAtrasoCalculado == true ? CalculoImportesCostesNominaHelper.GetDeduccionesOtros<Atraso>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();

			// With all four flags on, this block brings the helper calls to 20: five kinds of
			// amount for each of four receipt types.
			IList<decimal> pagosDelegadosNomina = incluirNomina == true ? CalculoImportesCostesNominaHelper.GetDeduccionesPagosDelegados<Nomina>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> pagosDelegadosPaga = incluirPagaExtra == true ? CalculoImportesCostesNominaHelper.GetDeduccionesPagosDelegados<ReciboPagaExtra>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> pagosDelegadosFiniquito = incluirFiniquito == true ? CalculoImportesCostesNominaHelper.GetDeduccionesPagosDelegados<ReciboFiniquito>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();
			IList<decimal> pagosDelegadosAtraso = incluirAtrasoCalculado == true ? CalculoImportesCostesNominaHelper.GetDeduccionesPagosDelegados<Atraso>(trab.Id, fechaInicio, fechaFin, this.RepositoryFactory) : new List<decimal>();

			//Calculo de devengos
			var sumaDevengosNomina = (devengosNomina.Count == 0) ? 0 : devengosNomina.Sum();
			// Each sum is 0 for an empty list, which is what a switched-off type yields. The int 0
			// in the conditional converts to decimal, so every sum is decimal.
			var sumaDevengosPaga = (devengosPaga.Count == 0) ? 0 : devengosPaga.Sum();
			var sumaDevengosFin = (devengosFin.Count == 0) ? 0 : devengosFin.Sum();
			var sumaDevengosAtraso = (devengosAtraso.Count == 0) ? 0 : devengosAtraso.Sum();
			//Calculo de descuentos
			var sumaDescuentosNomina = (descuentosNomina.Count == 0) ? 0 : descuentosNomina.Sum();
			var sumaDescuentosPaga = (descuentosPaga.Count == 0) ? 0 : descuentosPaga.Sum();
			var sumaDescuentosFin = (descuentosFin.Count == 0) ? 0 : descuentosFin.Sum();
			var sumaDescuentosAtraso = (descuentosAtraso.Count == 0) ? 0 : descuentosAtraso.Sum();
			//Calculo IRPF
			var sumaIrpfNomina = (irpfNomina.Count == 0) ? 0 : irpfNomina.Sum();
			var sumaIrpfPaga = (irpfPagaExtra.Count == 0) ? 0 : irpfPagaExtra.Sum();
			var sumaIrpfFin = (irpfFiniquito.Count == 0) ? 0 : irpfFiniquito.Sum();
			var sumaIrpfAtraso = (irpfAtraso.Count == 0) ? 0 : irpfAtraso.Sum();
			//Otros Descuentos
			var sumaOtrosDescuentosNomina = (otrosDescuentosNomina.Count == 0) ? 0 : otrosDescuentosNomina.Sum();
			var sumaOtrosDescuentosPaga = (otrosDescuentosPagaExtra.Count == 0) ? 0 : otrosDescuentosPagaExtra.Sum();
			var sumaOtrosDescuentosFiniquito = (otrosDescuentosFiniquito.Count == 0) ? 0 : otrosDescuentosFiniquito.Sum();
			var sumaOtrosDescuentosAtraso = (otrosDescuentosAtraso.Count == 0) ? 0 : otrosDescuentosAtraso.Sum();
			//Calculo de Pagos Delegados
			var sumaPagosDelegadosNomina = (pagosDelegadosNomina.Count == 0) ? 0 : pagosDelegadosNomina.Sum();
			var sumaPagosDelegadosPaga = (pagosDelegadosPaga.Count == 0) ? 0 : pagosDelegadosPaga.Sum();
			var sumaPagosDelegadosFiniquito = (pagosDelegadosFiniquito.Count == 0) ? 0 : pagosDelegadosFiniquito.Sum();
			var sumaPagosDelegadosAtraso = (pagosDelegadosAtraso.Count == 0) ? 0 : pagosDelegadosAtraso.Sum();

			// Gross is the devengos of every enabled type; for example, 1200 from Nomina and 300
			// from ReciboPagaExtra give 1500.
			bruto = sumaDevengosNomina + sumaDevengosPaga + sumaDevengosFin + sumaDevengosAtraso;
			// descuento adds the SS deductions of all four types, including ReciboPagaExtra, whose
			// SS amount has no separate field in resultado.
			descuento = sumaDescuentosNomina + sumaDescuentosPaga + sumaDescuentosFin + sumaDescuentosAtraso;
			// The per-source SS totals copy single sums, so their values are already part of
			// descuento, not additional to it.
			desemSSNominas = sumaDescuentosNomina;
			desemSSFiniquito= sumaDescuentosFin;
			desemSSAtrasos= sumaDescuentosAtraso;
			// IRPF, other deductions and delegated payments are each the sum of their four
			// per-type sums.
			irpf = sumaIrpfNomina + sumaIrpfPaga + sumaIrpfFin + sumaIrpfAtraso;
			otrosDescuentos = sumaOtrosDescuentosNomina + sumaOtrosDescuentosPaga + sumaOtrosDescuentosFiniquito + sumaOtrosDescuentosAtraso;
			pagosDelegados = sumaPagosDelegadosNomina + sumaPagosDelegadosPaga + sumaPagosDelegadosFiniquito + sumaPagosDelegadosAtraso;
			// Continuing the example with 95 SS, 150 IRPF, 20 other and 0 delegated: 1500 - 95 -
			// 150 - 20 - 0 = 1235. Every total is subtracted as given, so a negative deduction sum
			// raises neto.
			neto = bruto - descuento - irpf - otrosDescuentos - pagosDelegados;

			// Only resultado is written here: the method returns nothing and reads nothing from
			// trab except its Id.
			resultado.TotalBruto = bruto;
			resultado.TotalDescuentoIRPF = irpf;
			resultado.TotalOtrosDescuentos = otrosDescuentos;
			resultado.PagosDelegados = pagosDelegados;
			resultado.TotalNeto = neto;
			// When a flag is false its list was empty and its sum already 0, so each of these
			// three fields reads 0 in that case.
			resultado.DescuentosSSNomina = (incluirNomina == true) ? desemSSNominas : 0;
			resultado.DescuentoSSFiniquito = (incluirFiniquito == true) ? desemSSFiniquito : 0;
			resultado.DescuentoSSAtrasos = (incluirAtrasoCalculado == true) ? desemSSAtrasos : 0;
			
		}

		#endregion

    }
}
