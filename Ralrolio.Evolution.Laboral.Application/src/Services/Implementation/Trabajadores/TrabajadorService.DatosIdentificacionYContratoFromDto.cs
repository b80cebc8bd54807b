/*
 * Builds identification and contract entities from their DTOs for the worker service. Each builder
 * starts from a factory-created entity when the DTO is new, or otherwise from the repository copy
 * loaded by Id. It then copies plain property values with the replicator and resolves each
 * referenced entity by the Id carried in the DTO. Nested parts such as address, leave data,
 * extensions, affiliation, bonuses and clauses are handed to other helpers of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores {
	public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService {
		private DatosIdentificacion GetDatosIdentificacionFromDatosIdentificacionDto(DatosIdentificacionDto datosIdentificacionDto, bool excluirIds = false) {
			// IsNew decides between a fresh factory instance and the stored entity, so the values
			// below are written over either a blank entity or the current database state.
			var result = datosIdentificacionDto.IsNew ? TrabajadorFactory.CreateDatosIdentificacion() : RepositoryFactory.GetById<DatosIdentificacion>(datosIdentificacionDto.Id);

			// Plain values are copied first; the reference properties below are assigned
			// afterwards from repository lookups, so they follow the DTO's Ids rather than any
			// copied object.
			result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, datosIdentificacionDto, excluirIds);

			// A null Domicilio, CentroTrabajo, ConvenioColectivo or Mutua in the DTO leaves the
			// entity's current value untouched.
			if (datosIdentificacionDto.Domicilio != null) {
				result.Domicilio = GetDomicilioFromDomicilioDto(datosIdentificacionDto.Domicilio);
			}

			if (datosIdentificacionDto.CentroTrabajo != null) {
				result.CentroTrabajo = RepositoryFactory.GetById<Centro>(datosIdentificacionDto.CentroTrabajo.Id);
			}

			if (datosIdentificacionDto.ConvenioColectivo != null) {
			    result.ConvenioColectivo = RepositoryFactory.GetById<ConvenioEmpresa>(datosIdentificacionDto.ConvenioColectivo.Id);
			}

			// The job position is resolved through the generic CopyReference helper, which is
			// given the property name as a string, so that string must match the property name.
			result.WithPuestoTrabajo(CopyReference<DatosIdentificacion, DatosIdentificacionDto, PuestoTrabajo>(result, datosIdentificacionDto, "PuestoDeTrabajo"));

			// Unlike the address, a missing CodigoCNO clears the reference on the entity.
			if (datosIdentificacionDto.CodigoCNO != null) {
				result.CodigoCNO = RepositoryFactory.GetById<CodigoCNO>(datosIdentificacionDto.CodigoCNO.Id);
			}
			else if (result.CodigoCNO != null) {
				result.CodigoCNO = null;
			}

			if (datosIdentificacionDto.CentroTrabajo != null) {
				result.CentroTrabajo = RepositoryFactory.GetById<Centro>(datosIdentificacionDto.CentroTrabajo.Id);
			}

			if (datosIdentificacionDto.Mutua != null) {
				result.Mutua = RepositoryFactory.GetById<MutuaAccidente>(datosIdentificacionDto.Mutua.Id);
			}

			if (datosIdentificacionDto.CategoriaConvenio != null) {
				result.CategoriaConvenio = RepositoryFactory.GetById<Categoria>(datosIdentificacionDto.CategoriaConvenio.Id);
				// DatosAntiguedad is fetched with a query over all categories filtered by the same
				// Id, taking the first match or null, and is attached to the loaded category.
				result.CategoriaConvenio.WithDatosAntiguedad(RepositoryFactory.GetAll<Categoria>().Where(cat => cat.Id == datosIdentificacionDto.CategoriaConvenio.Id).Select(c => c.DatosAntiguedad).FirstOrDefault());
			}
			else if (result.CategoriaConvenio != null) {
				if (result.CategoriaConvenio.DatosAntiguedad != null) {
					result.CategoriaConvenio.WithDatosAntiguedad(RepositoryFactory.GetAll<Categoria>().Where(cat => cat.Id == result.CategoriaConvenio.Id).Select(c => c.DatosAntiguedad).FirstOrDefault());
				}

				result.CategoriaConvenio = null;
            }

			FillLogo(result, datosIdentificacionDto);

			return result;
		}

		/// <summary>
		/// Follows the same load-or-create and copy steps as the identification builder, with extra
		/// handling for child collections.
		/// </summary>
		private DatosContrato GetDatosContratoFromDatosContratoDto(DatosContratoDto datosContratoDto, bool excluirIds = false) {
			DatosContrato resultado;
			if (datosContratoDto.IsNew) {
				resultado = TrabajadorFactory.CreateDatosContrato();
			} else {
				resultado = RepositoryFactory.GetById<DatosContrato>(datosContratoDto.Id);
			}
			resultado = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(resultado, datosContratoDto, excluirIds);

			// The contract is only reloaded when the DTO's contract already exists; a new contract
			// DTO leaves the reference as it is, while a null one clears it.
			if (datosContratoDto.Contrato != null && !datosContratoDto.Contrato.IsNew) {
				resultado.Contrato = RepositoryFactory.GetById<Contrato>(datosContratoDto.Contrato.Id);
			}
			else if (datosContratoDto.Contrato == null && resultado.Contrato != null)
				resultado.Contrato = null;

			// A missing occupation code clears the reference, as with CodigoCNO.
			if (datosContratoDto.CodigoOcupacion != null) {
				resultado.CodigoOcupacion = RepositoryFactory.GetById<Ocupacion>(datosContratoDto.CodigoOcupacion.Id);
			}
			else if (resultado.CodigoOcupacion != null)
				resultado.CodigoOcupacion = null;

			// The leave data is assigned from the helper's result unconditionally, with no null
			// check at this level.
			resultado.DatosBaja = GetDatosBajaFromDatosBajaDto(datosContratoDto.DatosBaja);

			FillHistoricoDeProrrogas(resultado, datosContratoDto);

			resultado.DatosContratoAdicionales = GetDatosContratoAdicionalFromDatosContratoAdicionalDto(datosContratoDto.DatosContratoAdicionales);
			resultado.DatosContratoAfiliacion = GetDatosAfiliacionFromDatosAfiliacionDto(datosContratoDto.DatosContratoAfiliacion);
			
			// Bonuses are rebuilt only when the DTO list is present and either list has items. For
			// example, when both lists are empty the step is skipped, and a null DTO list keeps
			// the current bonuses.
			if (datosContratoDto.Bonificaciones != null && (datosContratoDto.Bonificaciones.Count > 0 || resultado.Bonificaciones.Count > 0)) {
				resultado.Bonificaciones = GetBonificacionesFromDatosBonificacionDto(resultado, datosContratoDto.Bonificaciones);
			}

			//Eliminar clausulas
			IList<int> clausulasDelTrabajador = resultado.ClausulasTrabajador.Select(b => b.Id).ToList();
			// Clause Ids are snapshotted with ToList before the loop, so the deletions do not
			// alter the sequence being iterated. Any stored clause whose Id is absent from the DTO
			// is deleted.
			foreach (var clausulaId in clausulasDelTrabajador) {
				if (!datosContratoDto.ClausulasTrabajador.Select(x => x.Id).Contains(clausulaId))
					RepositoryFactory.Delete<ClausulaContratoTrabajador>(clausulaId);
			}
			//Anyadir clausulas
			EntitiesFromDtos<ClausulaContratoTrabajador, ClausulaContratoTrabajadorDto, DatosContrato>(
				resultado.ClausulasTrabajador, datosContratoDto.ClausulasTrabajador, ContratoFactory.CreateClausulaTrabajador, resultado.AddClausula, FillClausula, true, null, false);


			// Clauses lacking a master clause are filtered out, and the list is reassigned only
			// when at least one such clause exists.
			if (resultado.ClausulasTrabajador.Any(x => x.ClausulaContratoMaestro == null)) resultado.ClausulasTrabajador = resultado.ClausulasTrabajador.Where(x => x.ClausulaContratoMaestro != null).ToList();
			// The end date keeps only year, month and day. For example, a value at 17:45 becomes
			// midnight of the same day, with DateTimeKind set to Unspecified.
			resultado.FechaBaja = datosContratoDto.FechaBaja == null ? null : (DateTime?)new DateTime(datosContratoDto.FechaBaja.Value.Year, datosContratoDto.FechaBaja.Value.Month, datosContratoDto.FechaBaja.Value.Day);
			return resultado;
		}
    }
}
