/*
 * Fills in missing extra-pay amounts on stored payrolls of the selected workers. For each stored
 * payroll in the range whose collective agreement has a fixed-amount extra pay, each agreement
 * extra pay not yet recorded on it is found by recalculating the payroll for the same period.
 * GenerarHistorico copies the recalculated entry onto the stored payroll and saves it only when
 * gross earnings agree. Each attempt adds a success or error row to the results, and a progress
 * event fires after each worker.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.SqlClient;
	using System.Transactions;
	using System.Data;
	using Ralrolio.Core.Application.Dto.Base;
	using Ralrolio.Core.Application;
	using Ralrolio.Core.Infraestructure.Utils;
	using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
	using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores;
	using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
	using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
	using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

	public partial class NominasService : BaseService<Nomina, NominaDto>,INominasService {
		#region Calculo de nominas

		/// <summary>
		/// Failures are caught per extra pay and turned into error rows, so one bad payroll does
		/// not stop the run.
		/// </summary>
		public IEnumerable<CalculoNominaDto> CalularHistoricoPagas(IEnumerable<BaseDto> trabajadoresDto, DateTime fechaInicio, DateTime fechaFin) {
			IList<CalculoNominaDto> calculoNominas = new List<CalculoNominaDto>();

			// The dates are widened to whole days so payrolls on the boundary days are included.
			fechaInicio = fechaInicio.StartOfDay();
			fechaFin = fechaFin.EndOfDay();

			if (trabajadoresDto == null) {
				throw new ArgumentNullException("trabajadores");
			}

			var trabajadoresIds = trabajadoresDto.Select(a => a.Id).ToList();

			// Ids with no matching worker are dropped silently, and duplicate ids still load each
			// worker once.
			var trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(x => trabajadoresIds.Contains(x.Id)).ToList();


			foreach (var trabajador in trabajadores) {
				var nominas = ObtenerNominas(trabajador, fechaInicio, fechaFin).ToList();
				foreach (var nomina in nominas) {
					// Only agreements with at least one fixed-amount extra pay are processed, but
					// then every extra pay of that agreement is checked, whatever its calculation
					// form.
					if (((Convenio)((Sueldo)nomina).Ficha.DatosIdentificacion.ConvenioColectivo).PagasExtra.Any(x => x.FormaCalculoPagaExtra == FormaCalculoPagaExtra.ImporteFijo)) {
						foreach (PagaExtra paga in ((Convenio)((Sueldo)nomina).Ficha.DatosIdentificacion.ConvenioColectivo).PagasExtra) {
							if (!((Sueldo)nomina).DatosCalculoNomina.ImportesPagaExtra.Any(x => x.Codigo == paga.Codigo)) {
								try {
									// The recalculation covers exactly the stored payroll's
									// period, so its totals are comparable with the stored ones.
									var nuevaNomina = CalcularNomina(trabajador, ((Sueldo)nomina).FechaInicio, ((Sueldo)nomina).FechaFin);
									var dto = GenerarHistorico(trabajador, nomina, paga, nuevaNomina);
									if (dto != null) {
										calculoNominas.Add(dto);
									}
								}
								catch (TrabajadorTieneMasDeUnaFichaActivaException ex) {
									// With more than one active record card, the period is
									// recalculated from the exception's data, and each resulting
									// payroll is compared against the same stored one.
									try {
										IList<Nomina> nominas2 = new List<Nomina>();
										nominas2 = CrearNominasParaUnPeriodo(ex, trabajador, ((Sueldo)nomina).FechaInicio, ((Sueldo)nomina).FechaFin).ToList();
										foreach (var nomina2 in nominas2) {
											var nuevaNomina = nomina2;
											var dto = GenerarHistorico(trabajador, nomina, paga, nuevaNomina);
											if (dto != null) calculoNominas.Add(dto);
										}
									}
									catch (Exception e) {
										var calculo = CrearCalculoConResultadoError(trabajador, ((Sueldo)nomina).FechaInicio, ((Sueldo)nomina).FechaFin, e.Message);
										calculoNominas.Add(calculo);
									}

								}
								catch (Exception ex) {
									// An error row uses the stored payroll's period, so the caller
									// can tell which payroll failed.
									var calculo = CrearCalculoConResultadoError(trabajador, ((Sueldo)nomina).FechaInicio, ((Sueldo)nomina).FechaFin, ex.Message);
									calculoNominas.Add(calculo);
								}
							}
						}
					}
				}
				// Fires once per worker, after all of that worker's payrolls, even if every
				// attempt failed.
				if (OnNominaCalculada != null) {
					OnNominaCalculada($"Historico calculado de {trabajador.NombreCompleto}", true);
				}
			}
			return calculoNominas;
		}
		private CalculoNominaDto GenerarHistorico(Trabajador trabajador, Nomina nomina, PagaExtra paga, Nomina nominaSimulada) {
			CalculoNominaDto calculo=null;
			// A simulation without calculation data or without this extra-pay code yields null, so
			// no result row is added.
			var pagaExtra = (((Sueldo)nominaSimulada).DatosCalculoNomina != null && ((Sueldo)nominaSimulada).DatosCalculoNomina.ImportesPagaExtra != null) ? ((Sueldo)nominaSimulada).DatosCalculoNomina.ImportesPagaExtra.Where(x => x.Codigo == paga.Codigo).FirstOrDefault() : null;
			if (pagaExtra != null) {
				// Tolerance of 0.10 on gross earnings: stored 1500.00 against simulated 1500.08
				// differs by 0.08 and is saved, while 1500.15 differs by 0.15 and is reported as
				// an error.
				if (Math.Abs(((Sueldo)nomina).TotalDevengos - ((Sueldo)nominaSimulada).TotalDevengos) <= 0.10M) {
					((Sueldo)nomina).DatosCalculoNomina.ImportesPagaExtra.Add(pagaExtra);
					SaveNomina(nomina);
					calculo = CrearCalculoConResultado(trabajador, ((Sueldo)nomina).FechaInicio, ((Sueldo)nomina).FechaFin, $"Historico de paga añadido para la paga {paga.Codigo}");
				}
				else {
					calculo = CrearCalculoConResultadoError(trabajador, ((Sueldo)nomina).FechaInicio, ((Sueldo)nomina).FechaFin, $"No se ha podido añadir el historico de la paga por diferencia de brutos para la paga {paga.Codigo}");
				}
			}
			return calculo;
		}
		#endregion
	}
}
