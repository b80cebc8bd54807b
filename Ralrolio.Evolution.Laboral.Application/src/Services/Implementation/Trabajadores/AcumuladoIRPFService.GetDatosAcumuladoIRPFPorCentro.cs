/*
 * Builds the year's IRPF accumulated-amount listing for one worker, limited to the worker's files
 * at one work centre. It first collects the ids of the matching files, then loads that year's
 * AcumuladoIRPF rows for those files and their file numbers. Each file's rows, its number and the
 * unchanged set of section flags go to CreateListadoAcumuladosIRPFTrabajador. The resulting
 * entries are appended file by file in the order the ids were returned.
 */
#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
	using System.Collections.Generic;
	using System.Linq;
	using Core.Application;
	using Core.Infraestructure.CrossCutting.Scope;
	using Dto.Trabajadores;
	using Interfaces.Trabajadores;
	using Laboral.Domain.Entities.Trabajadores;
	using System;
	using Core.Domain.Entities;

	public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
	{
		#region Métodos específicos
		/// <summary>
		/// Each boolean is passed through untouched, in the same order, to
		/// CreateListadoAcumuladosIRPFTrabajador.
		/// </summary>
		public IList<ListadoAcumuladosIRPFTrabajadorDto> GetDatosAcumuladoIRPF(int IdTrabajador,int idCentro,int ejercicio,
			bool 
			ConRetencionIRPFIRPF,
			bool ConRetencionIRPFRetribucionesOrdinarias,
			bool ConRetencionIRPFPagasExtra,
			bool ConRetencionIRPFOtrasRetribuciones,
			bool ConRetencionIRPFILT,
			bool ConRetencionIRPFIndemnizacion,
			bool ConRetencionIRPFAtrasosActual,
			bool ConRetencionIRPFAtrasosAnterior_1,
			bool ConRetencionIRPFAtrasosAnterior_2,
			bool ConRetencionIRPFAtrasosAnterior_3,
			bool ConRetencionIRPFAtrasosAnterior_4,
			bool SinRetencionIRPFYOtrosDietasGastosViajes,
			bool SinRetencionIRPFYOtrosIndemnizacionDespido,
			bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007,
			bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil,
			bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados,
			bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte,
			bool SinRetencionIRPFYOtrosEnEspecie,
			bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones,
			bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc,
			bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad,
			bool SinRetencionIRPFYOtrosDescuentosPrestamos,
			bool SinRetencionIRPFYOtrosDescuentosEmbargos,
			bool CesionDerechosDeImagenDinerarias,
			bool CesionDerechosDeImagenEnEspecie, 
			bool PremiosDinerarias,
			bool PremiosEnEspecie)

		{
			// Despite its name, this holds file ids, not a worker: the worker's files whose work
			// centre matches idCentro. If none match, the loop below never runs and an empty list
			// is returned.
			var trabajador = RepositoryFactory.GetAll<Trabajador>()
				.Where(t => t.Id == IdTrabajador)
				.SelectMany(t => t.Fichas).Where(f => f.DatosIdentificacion.CentroTrabajo.Id == idCentro)
				.Select(f => f.Id).ToList();

			// Only rows with IdOriginal set are kept. ToList loads them once, so the per-file
			// filtering below runs in memory.
			var datosIRPF = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(a => (a.IdTrabajador == IdTrabajador && trabajador.Contains(a.IdFicha) && a.Anyo == ejercicio && a.IdOriginal.HasValue)).ToList();

			// Loads only the id and number of each matching file, to label each file's entries.
			var ficha = this.RepositoryFactory.GetAll<Ficha>()
					.Where(f => trabajador.Contains(f.Id))
					.Select(f => new { f.Id, f.Numero }).ToList();

			var listado = new List<ListadoAcumuladosIRPFTrabajadorDto>();

			foreach (var item in trabajador)
			{
				// Picks from the preloaded rows the ones belonging to the current file.
				var acumuladoIRPF = datosIRPF.Where(d => d.Anyo == ejercicio && d.IdFicha == item).ToList();

				// Each file adds its own entries. For two matching files, the result holds the
				// first file's entries followed by the second file's.
				listado.AddRange(this.CreateListadoAcumuladosIRPFTrabajador(acumuladoIRPF, ficha.Where(n => n.Id == item).FirstOrDefault().Numero,
					ConRetencionIRPFIRPF,
					ConRetencionIRPFRetribucionesOrdinarias,
					ConRetencionIRPFPagasExtra,
					ConRetencionIRPFOtrasRetribuciones,
					ConRetencionIRPFILT,
					ConRetencionIRPFIndemnizacion,
					ConRetencionIRPFAtrasosActual,
					ConRetencionIRPFAtrasosAnterior_1,
					ConRetencionIRPFAtrasosAnterior_2,
					ConRetencionIRPFAtrasosAnterior_3,
					ConRetencionIRPFAtrasosAnterior_4,
					SinRetencionIRPFYOtrosDietasGastosViajes,
					SinRetencionIRPFYOtrosIndemnizacionDespido,
					SinRetencionIRPFYOtrosAportacionEmpresaRD4392007,
					SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil,
					SinRetencionIRPFYOtrosEducacionCentrosAutorizados,
					SinRetencionIRPFYOtrosOtrasRetribucionesImporte,
					SinRetencionIRPFYOtrosEnEspecie,
					SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones,
					SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc,
					SinRetencionIRPFYOtrosDerechosPasivosMutualidad,
					SinRetencionIRPFYOtrosDescuentosPrestamos,
					SinRetencionIRPFYOtrosDescuentosEmbargos,
					CesionDerechosDeImagenDinerarias,
					CesionDerechosDeImagenEnEspecie,
					PremiosDinerarias,
					PremiosEnEspecie));
			}
			// Entries stay grouped by file.
			return listado;
		}
		#endregion
	}
}
