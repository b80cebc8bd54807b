using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Exceptions.Empresa;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto,EmpresaLaboralListDto>, IEmpresaLaboralService
	{
        /// <summary>
        /// Rellena las variaciones de un centro de la base de datos con las variaciones del dto de la UI
        /// </summary>
        ///  De momento este metodo esta en la implementacion, ya que no se como montar las variaciones de otro dto en la EmpresaLaboralDto
		private void FillTrabajadoresBonificacionFormacionContinua(Centro entity, CentroDto dto)
		{
			// A null Variaciones list leaves all existing bonuses untouched instead of clearing
			// them.
			if (dto.Variaciones == null) return;

			foreach (VariacionDto variacionDto in dto.Variaciones)
			{
				// Copiar su TrabajadoresBonificacionFormacionContinua en caso de existir
				if (variacionDto.TrabajadoresBonificacionFormacionContinua != null)
				{
                    Variacion variacion = entity.Variaciones.Where(v => v.Anyo == variacionDto.Anyo && v.Mes == variacionDto.Mes).FirstOrDefault();
                    if (variacion == null)
                    {
                        // Fallback when no variation has the same year and month: match on
                        // the Id instead. If neither matches, variacion is null and the next
                        // line throws NullReferenceException.
                        variacion = entity.Variaciones.Where(v => v.Id == variacionDto.Id).FirstOrDefault();
                    }

					if (variacion.TrabajadoresBonificacionFormacionContinua == null) variacion.TrabajadoresBonificacionFormacionContinua =
						new List<TrabajadorBonificacionFormacionContinua>();

					foreach (TrabajadorBonificacionFormacionContinuaDto tbfcDto in
						variacionDto.TrabajadoresBonificacionFormacionContinua)
					{
						// New DTO rows carry Id 0, so they never match an entity row and a new
						// entity row is created for each of them.
						TrabajadorBonificacionFormacionContinua tbfc = variacion.TrabajadoresBonificacionFormacionContinua.Where(
							v => tbfcDto.Id != 0 && v.Id == tbfcDto.Id).FirstOrDefault();
						if (tbfc == null)
						{
							tbfc = TrabajadorFactory.CreateTrabajadorBonificacionFormacionContinua();
							tbfc.Importe = tbfcDto.Importe;
							tbfc.ModificacionManual = tbfcDto.ModificacionManual;
							// The Trabajador reference is set only when the row is created; later
							// edits change Importe and ModificacionManual but never the worker.
							tbfc.Trabajador = CopyReference<TrabajadorBonificacionFormacionContinua,TrabajadorBonificacionFormacionContinuaDto,Domain.Entities.Trabajadores.Trabajador>(tbfc, tbfcDto, "Trabajador");
							variacion.TrabajadoresBonificacionFormacionContinua.Add(tbfc);
						}
						else
						{
							tbfc.Importe = tbfcDto.Importe;
							tbfc.ModificacionManual = tbfcDto.ModificacionManual;
						}
					}
						// Borramos los elementos existentes que ya no vienen en el dto
						List<int> idsNuevos = variacionDto.TrabajadoresBonificacionFormacionContinua.Where(t => t.Id != 0).Select(t => t.Id).ToList();
						List<int> idsExistentes =
							variacion.TrabajadoresBonificacionFormacionContinua.Where(v => v.Id != 0 && !idsNuevos.Contains(v.Id)).Select(
								v => v.Id).ToList();
						// Removal runs after the add/update loop, so items added in this pass (Id
						// 0) are never removed.
						foreach (int idABorrar in idsExistentes)
						{
							TrabajadorBonificacionFormacionContinua tbfc = variacion.TrabajadoresBonificacionFormacionContinua.Where(
								v => v.Id == idABorrar).FirstOrDefault();
							if (tbfc != null) variacion.TrabajadoresBonificacionFormacionContinua.Remove(tbfc);
						}
	
				}
			}
		}
        /// <summary>
        /// Rellena las condciones de calculo de un centro de la base de datos con las condicioens de calculo del dto de la UI
        /// </summary>
        ///  De momento este metodo esta en la implementacion, ya que no se como montar las condiciones de calculo de otro dto en la EmpresaLaboralDto
        private void FillCondicionesCalculo(Centro entity, CentroDto dto)
        {
            // If either side has no conditions, nothing is synchronised; conditions are never
            // added or removed here, only IsApplied is copied.
            if (dto.CondicionesCalculo != null && entity.CondicionesCalculo != null)
            {
                foreach (CondicionCalculoEmpresaDto condicionCalculoDto in dto.CondicionesCalculo)
                {
                    // Matching is by condition type id, so each type is expected to appear at most
                    // once per centre; DTO types not present on the entity are ignored.
                    CondicionCalculoEmpresa condicionCalculoEmpresa = entity.CondicionesCalculo.Where(cc => cc.CondicionCalculo.Id == condicionCalculoDto.CondicionCalculo.Id).FirstOrDefault();
                    if (condicionCalculoEmpresa != null)
                        condicionCalculoEmpresa.IsApplied = condicionCalculoDto.IsApplied;

                }
            }
        }
        /// <summary>
        /// Rellena los calendarios de un centro de la base de datos con los calendarios del dto de la UI
        /// </summary>
        ///  De momento este metodo esta en la implementacion, ya que no se como montar los calendarios de otro dto en la EmpresaLaboralDto
		private void FillDatosCalendario(Centro entity, CentroDto dto)
		{
			// The collection is created before the early return so callers always see a non-null
			// list, even when the DTO brings no calendars.
			if (entity.DatosCalendarios == null)
				entity.DatosCalendarios = new List<DatosCalendario>();
			// A null DTO or null calendar list keeps the stored calendars as they are; an empty
			// list instead clears them below.
			if (dto == null || dto.DatosCalendario == null)
				return;

			List<DatosCalendario> resultante = new List<DatosCalendario>();
			foreach (DatosCalendarioDto calendario in dto.DatosCalendario)
			{
				DatosCalendario datosCalendario = entity.DatosCalendarios.Where(c => c.Id == calendario.Id).FirstOrDefault();
				if (datosCalendario == null)
				{
					datosCalendario = CentroFactory.CreateDatosCalendario();
				}
				// Property copy happens after lookup so existing rows keep their identity and new
				// ones get the UI values.
				datosCalendario = Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(datosCalendario, calendario, true);
				datosCalendario.WithCalendario(CopyReference<DatosCalendario, DatosCalendarioDto, Evolution.Domain.Entities.Maestros.Calendario>(datosCalendario, calendario, "Calendario"));

				if (calendario.Festivos != null)
				{
					// Holidays are only synchronised when the DTO sends a list; null leaves the
					// existing holidays in place.
					EntitiesFromDtos(datosCalendario.Festivos, calendario.Festivos, CalendarioFactory.CreateFestivo, datosCalendario.AddFestivo, FillFestivo);
				}
				resultante.Add(datosCalendario);

			}
			// Rows are deleted in the repository only when both lists are non-empty. An empty DTO
			// list clears the collection below without calling Delete for the old rows.
			if (entity.DatosCalendarios.Count > 0 && resultante.Count > 0)
			{
				// New calendars still have Id 0 in resultante, so an existing row with Id 0 would
				// also count as kept.
				List<DatosCalendario> aBorrar = entity.DatosCalendarios.Where(d => !resultante.Any(s => s.Id == d.Id)).ToList();
				foreach (DatosCalendario delete in aBorrar)
				{
					RepositoryFactory.Delete<DatosCalendario>(delete.Id);
				}
			}

			// The collection is rebuilt from resultante so its order follows the DTO and dropped
			// rows are detached.
			entity.DatosCalendarios.Clear();
			foreach (DatosCalendario datosCalendarios in resultante)
			{
				entity.DatosCalendarios.Add(datosCalendarios);
			}
		}
		private void FillFestivo(Evolution.Domain.Entities.Maestros.Festivo entity, Evolution.Application.Dto.Maestros.FestivoDto dto)
		{
			// Without a TipoFestivoId the holiday keeps its current type rather than being reset.
			if (dto == null || !dto.TipoFestivoId.HasValue) return;
			entity.SetTipoFestivo(RepositoryFactory.GetById<Evolution.Domain.Entities.Maestros.TipoFestivo>(dto.TipoFestivoId.Value));
		}
        /// <summary>
        /// Este metodo es llamado desde la capa de presentación para crear una nueva EmpresaLaboralDto con la Empresa creado automaticamente
        /// </summary>
        /// <returns></returns>
        public override EmpresaLaboralDto NewDto()
        {
            // A fresh general company is created, projected to a DTO and then turned back into an
            // entity by CreateEmpresa, so the new payroll company is built on an unsaved Empresa.
            return CreateEmpresa(EmpresaFactory.CreateEmpresa().ProjectedAs<EmpresaDto>()).ProjectedAs<EmpresaLaboralDto>(TypeAdapter);
        }
        /// <summary>
        /// Este metodo es llamado desde la capa de presentación para crear una nueva EmpresaLaboralDto con la Empresa seleccionada por el usuario
        /// </summary>
        /// <returns></returns>
        public EmpresaLaboralDto NewDto(EmpresaDto empresa)
        {
            // This overload only wraps a company that already exists; brand new companies go
            // through the parameterless NewDto.
            if (empresa.IsNew)
                throw new InvalidOperationException("Empresa has to exist");
            return BuildEmpresaLaboralDto(CreateEmpresa(empresa));
        }

        /// <summary>
        /// Este método crea una empresa laboral a partir de una empresa para transformarla en dto
        /// </summary>
        /// <param name="empresa"></param>
        /// <returns></returns>
        private EmpresaLaboral CreateEmpresa(EmpresaDto empresa)
        {
            if (empresa == null) throw new ArgumentNullException("empresa");
            // Defaults are regime general, quarterly IRPF period, telematic format, state tax
            // agency, Spain and ConceptosPagasGarantias with codigo 2. Each lookup uses
            // GetSingleMatching, so it depends on exactly one master row matching.
            EmpresaLaboral empresaLaboral =
                EmpresaLaboralFactory.CreateEmpresa(EmpresaService.EntityFromDto(empresa),
                                                    CreateCondicionesCalculoEmpresa(),
                                                    RepositoryFactory.GetSingleMatching
                                                        <Domain.Entities.Maestros.Regimen>(EmpresaLaboralSpecification
                                                                                               .GetRegimenGeneral()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <PeriodoPresentacionIrpf>(EmpresaLaboralSpecification
                                                                                      .
                                                                                      GetPeriodoTrimestral()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <FormatoPresentacionIrpf>(EmpresaLaboralSpecification
                                                                                      .
                                                                                      GetFormatoPresentacionIrpfTelematico()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <AgenciaTributariaPresentacionIrpf>(EmpresaLaboralSpecification
                                                                                                .
                                                                                                GetAgenciaTributariaPresentacionIrpfEstatal()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <Evolution.Domain.Entities.Maestros.Pais>(EmpresaLaboralSpecification
                                                                                            .GetEspanya()),
                                                    RepositoryFactory.GetSingleMatching
                                                    <Domain.Entities.Maestros.ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)) // De todas, coge la que tiene el codigo 2
                                                    );
              return empresaLaboral;
        }
        /// <summary>
        /// Este método crea una nueva EmpresaLaboral con los valores por defecto
        /// </summary>

        private EmpresaLaboral CreateEmpresa()
        {
            // Same defaults as the overload above but without a base Empresa; keep both lists in
            // step when changing a default.
            return EmpresaLaboralFactory.CreateEmpresa(CreateCondicionesCalculoEmpresa(),
                                                    RepositoryFactory.GetSingleMatching
                                                        <Domain.Entities.Maestros.Regimen>(EmpresaLaboralSpecification
                                                                                               .GetRegimenGeneral()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <PeriodoPresentacionIrpf>(EmpresaLaboralSpecification
                                                                                      .
                                                                                      GetPeriodoTrimestral()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <FormatoPresentacionIrpf>(EmpresaLaboralSpecification
                                                                                      .
                                                                                      GetFormatoPresentacionIrpfTelematico()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <AgenciaTributariaPresentacionIrpf>(EmpresaLaboralSpecification
                                                                                                .
                                                                                                GetAgenciaTributariaPresentacionIrpfEstatal()),
                                                    RepositoryFactory.GetSingleMatching
                                                        <Evolution.Domain.Entities.Maestros.Pais>(EmpresaLaboralSpecification
                                                                                            .GetEspanya()),
                                                    RepositoryFactory.GetSingleMatching
                                                    <Domain.Entities.Maestros.ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)) // De todas, coge la que tiene el codigo 2
                                                    );

        }
        /// <summary>
        /// Este método crea en base a todos los tipos de condiciones de calculo una condicon de calculo para cada uno de ellos de forma automatica
        /// </summary>
        /// <returns></returns>
        public IList<CondicionCalculoEmpresa> CreateCondicionesCalculoEmpresa()
        {
            // One condition is created per existing condition type, so adding a type to the master
            // table changes what new companies get.
            IList<Domain.Entities.Maestros.TipoCondicionCalculoEmpresa> tiposCondicionesCalculo = RepositoryFactory.GetAll<Domain.Entities.Maestros.TipoCondicionCalculoEmpresa>().ToList(); 
            IList<CondicionCalculoEmpresa> resultante = new List<CondicionCalculoEmpresa>();
            foreach (Domain.Entities.Maestros.TipoCondicionCalculoEmpresa tipoCondicionCalculo in tiposCondicionesCalculo)
            {
				CondicionCalculoEmpresa cc = CentroFactory.CreateCondicionCalculoEmpresa();
				cc.AssignCondicionCalculo(tipoCondicionCalculo);
                resultante.Add(cc);

            }
            return resultante;
        }

        public override void Delete(int entityId)
        {
            // Deletion is refused while any worker belongs to the company.
            if (RepositoryFactory.GetAllMatching<Domain.Entities.Trabajadores.Trabajador>(TrabajadorSpecification.GetTrabajadoresByEmpresa(entityId)).Any())
            {
                throw new EmpresaHasTrabajadoresException();
            }
            EmpresaLaboral entity = RepositoryFactory.GetById<EmpresaLaboral>(entityId);
            // The tax agency reference is cleared and saved before the base delete, so the company
            // row no longer points to it when it is removed.
            entity.AgenciaTributariaPresentacionIrpf = null;

            RepositoryFactory.SaveOrUpdate(entity);
            base.Delete(entityId);
        }
        public void DeleteWithoutValidatingTrabajadores(int entityId)
        {
            // Skips both the worker check and the clearing of the tax agency done in Delete.
            base.Delete(entityId);
        }
		public override EmpresaLaboralDto GetById(int entityId)
		{
			EmpresaLaboral entity = RepositoryFactory.GetById<EmpresaLaboral>(entityId);			
            return BuildEmpresaLaboralDto(entity);
		}
        /// <summary>
        /// Este método transforma una entidad EmpresaLaboral en dto completo con centro principal centro completo
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private EmpresaLaboralDto BuildEmpresaLaboralDto(EmpresaLaboral entity)
        {
			EmpresaLaboralDto dto = entity.ProjectedAs<EmpresaLaboralDto>(TypeAdapter);
			// The main centre is added to the list flagged as main and is also loaded as the
			// selected centre in full detail; MainCentro must not be null.
			CentroListDto centro = entity.MainCentro.ProjectedAs<CentroListDto>(TypeAdapter);
			centro.IsMainCentro = true;
			dto.AddCentro(centro);
			dto.SetselectedCentro(entity.MainCentro.ProjectedAs<CentroDto>(TypeAdapter));
			return dto;
        }
	}
}
