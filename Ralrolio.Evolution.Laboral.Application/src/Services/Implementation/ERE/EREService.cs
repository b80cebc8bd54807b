/*
 * Maps ERE procedure records between entity and DTO form, including the nested graph of procedure,
 * workers, calendar data, suspension or reduction periods and reduction schedules. On save,
 * EntityFromDto loads or creates the entity and deletes through the repository every stored
 * worker, period or schedule whose id no longer appears in the incoming DTO. It then rebuilds the
 * worker collection from the DTO. Reads project the entity through the type adapter and then fill
 * the company fields by hand with MapEmpresaLaboral. BeforeDelete removes each worker's nested
 * records children-first, and two helpers reduce a procedure DTO to its selected workers and
 * periods.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.ERE
{
    /// <summary>
    /// Overrides the base CRUD entry points so that the nested worker graph and the company fields
    /// are handled by the methods below.
    /// </summary>
    public class EREService : BaseService<ProcedimientoERE, ProcedimientoEREDto>, IEREService
    {
        public EREService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                         IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(
                repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Builds an unsaved copy of the stored procedure. Scalar values are copied, while
        /// EmpresaLaboral, Trabajador and Ficha are assigned by reference to the same objects. Each
        /// worker, period and schedule is a new object, so the copy's nested collections hold none
        /// of the source's instances.
        /// </summary>
        public override ProcedimientoEREDto Clone(int entityId)
        {
            ProcedimientoERE entity = RepositoryFactory.GetById<ProcedimientoERE>(entityId);
            var newent = EREFactory.CreateProcedimientoERE();
            newent = newent.CopyPropertyValuesFromDto(entity, true);
            newent.EmpresaLaboral = entity.EmpresaLaboral;

            TrabajadorERE newTrabajador;
            PeriodoSuspReduc newPeriodo;
            HorarioReduccion newHorario;

            // A null or empty worker list leaves the copy with no workers, and the projection
            // below still runs.
            if (entity.Trabajadores != null && entity.Trabajadores.Count > 0)
            {
                foreach (TrabajadorERE t in entity.Trabajadores)
                {
                    newTrabajador = EREFactory.CreateTrabajadorERE();
                    newTrabajador = newTrabajador.CopyPropertyValuesFromDto(t, true);
                    newTrabajador.Trabajador = t.Trabajador;
                    newTrabajador.Ficha = t.Ficha;
                    newTrabajador.DatosCalendario = newTrabajador.DatosCalendario.CopyPropertyValuesFromDto(
                        t.DatosCalendario, true);

                    foreach (PeriodoSuspReduc periodo in t.DatosCalendario.PeriodosSuspReduc)
                    {
                        newPeriodo = new PeriodoSuspReduc();
                        newPeriodo = newPeriodo.CopyPropertyValuesFromDto(periodo, true);
                        // Periods without schedules are still copied, just with an empty schedule
                        // list.
                        if (periodo.HorariosReduccion != null && periodo.HorariosReduccion.Count > 0)
                        {
                            foreach (HorarioReduccion horario in periodo.HorariosReduccion)
                            {
                                newHorario = new HorarioReduccion();
                                newHorario = newHorario.CopyPropertyValuesFromDto(horario, true);
                                newPeriodo.HorariosReduccion.Add(newHorario);
                            }
                        }
                        newTrabajador.DatosCalendario.PeriodosSuspReduc.Add(newPeriodo);
                    }
                    newent.Trabajadores.Add(newTrabajador);
                }
            }
            // The projection does not fill the company details, so MapEmpresaLaboral completes
            // them from the new entity.
            var result = newent.ProjectedAs<ProcedimientoEREDto>(TypeAdapter);
            MapEmpresaLaboral(newent, result);
            return result;
        }

        public ProcedimientoEREDto CloneWithoutTrabajadores(ProcedimientoEREDto dto)
        {
            // Works purely on DTOs, with no repository access: a new DTO receives dto's values
            // through CopyPropertyValuesFromDto.
            var newent = new ProcedimientoEREDto();
            newent = newent.CopyPropertyValuesFromDto(dto, true);
            return newent;
        }

        public override ProcedimientoERE EntityFromDto(ProcedimientoEREDto dto)
        {
            // New DTOs get a factory-built entity. Existing ones are reloaded by Id so their
            // stored child collections can be compared with the DTO before being replaced.
            var entity = (dto.IsNew) ? EREFactory.CreateProcedimientoERE() : 
                                       RepositoryFactory.GetById<ProcedimientoERE>(dto.Id);
            // EmpresaLaboral is resolved by CopyReference rather than by the plain property copy
            // on the next line.
            entity.EmpresaLaboral = CopyReference<ProcedimientoERE,ProcedimientoEREDto,Domain.Entities.Empresas.EmpresaLaboral>(entity, dto, "EmpresaLaboral");
            entity = entity.CopyPropertyValuesFromDto(dto, false);

            // The ids are captured into a separate list first, so the loop does not walk the live
            // collection while records are deleted.
            IList<int> idsTDto = entity.Trabajadores.Select(x => x.Id).ToList();

            foreach (int id in idsTDto)
            {
                // Example: stored workers 1, 2 and 3 against DTO workers 2, 3 and 4. Worker 1 is
                // deleted with all its nested records. Workers 2 and 3 go through
                // EliminarPeriodos. Worker 4 is only added when the list is rebuilt below.
                if (!dto.Trabajadores.Select(x => x.Id).Contains(id)) //CASO TRABAJADOR BORRADO
                {
                    TrabajadorERE t = entity.Trabajadores.Where(x => x.Id == id).FirstOrDefault();
                    if (t != null) BorrarTrabajadorCompleto(t);
                }
                else //CASO PERIODOS BORRADOS
                {
                    TrabajadorERE t = entity.Trabajadores.Where(x => x.Id == id).FirstOrDefault();
                    TrabajadorListEREDto tDto = dto.Trabajadores.Where(x => x.Id == id).FirstOrDefault();

                    // Workers without stored calendar data have no periods to compare, so they are
                    // skipped.
                    if (t != null && t.DatosCalendario != null &&  tDto != null)
                    {
                        EliminarPeriodos(t, tDto);
                    }
                }
            }

            // The worker list is replaced by new objects built from the DTO after the deletions
            // above. The result holds exactly the DTO's workers, in the DTO's order.
            entity.Trabajadores = GetTrabajadoresDtoFromEntity(dto);
            return entity;
        }

        /// <summary>
        /// For one worker kept in the DTO, deletes stored periods that the DTO no longer lists,
        /// together with their schedules. For periods still listed, it deletes only the schedules
        /// missing from the DTO's matching period. Example: stored period 7 has schedules 10 and
        /// 11, and the DTO's period 7 has only 11, so schedule 10 is deleted and period 7 stays.
        /// </summary>
        private void EliminarPeriodos(TrabajadorERE t, TrabajadorListEREDto tDto)
        {
            IList<int> ids = t.DatosCalendario.PeriodosSuspReduc.Select(x => x.Id).ToList();
            PeriodoSuspReduc p;
            PeriodoSuspReducDto pDto;
            IList<int> horariosIds;

            foreach(int idPeriodo in ids)
            {
               p = t.DatosCalendario.PeriodosSuspReduc.Where(x => x.Id == idPeriodo).FirstOrDefault();
               pDto = tDto.DatosCalendario.PeriodosSuspReduc.Where(x => x.Id == idPeriodo).FirstOrDefault();

               if (p != null && !tDto.DatosCalendario.PeriodosSuspReduc.Select(x => x.Id).Contains(idPeriodo))
               {
                   if (p.HorariosReduccion != null)
                   {
                       EliminarHorarios(p);
                   }
                   // The period's schedules are deleted before the period itself, so the parent is
                   // removed last.
                   RepositoryFactory.Delete<PeriodoSuspReduc>(idPeriodo);
               }
               else
               {
                   horariosIds = p.HorariosReduccion.Select(x => x.Id).ToList();
                   foreach (var h in horariosIds)
                   {
                       // When the DTO has no period with this id, no schedule is deleted in this
                       // branch.
                       if (pDto != null && !pDto.HorariosReduccion.Select(x => x.Id).Contains(h)) RepositoryFactory.Delete<HorarioReduccion>(h);
                   }
               }
            }
        }

        /// <summary>
        /// Deletes every schedule of the period by id. The ids are collected up front rather than
        /// read from the collection while deleting.
        /// </summary>
        private void EliminarHorarios(PeriodoSuspReduc p)
        {
            IList<int> horariosIds = p.HorariosReduccion.Select(x => x.Id).ToList();
            foreach (var id in horariosIds)
            {
                RepositoryFactory.Delete<HorarioReduccion>(id);
            }
        }

        /// <summary>
        /// Removes one worker's whole graph in child-to-parent order: all schedules, then all
        /// periods, then the calendar data, then the worker. EntityFromDto and BeforeDelete both
        /// call it.
        /// </summary>
        public void BorrarTrabajadorCompleto(TrabajadorERE t)
        {
            if (t.DatosCalendario != null)
            {
                if (t.DatosCalendario.PeriodosSuspReduc != null)
                {
                    IList<int> idsPeriodos = t.DatosCalendario.PeriodosSuspReduc.Select(x => x.Id).ToList();
                    // SelectMany flattens the schedules of every period into one id list, gathered
                    // before any deletion starts.
                    IList<int> idsHorarios = t.DatosCalendario.PeriodosSuspReduc.SelectMany(x => x.HorariosReduccion.Select(y => y.Id)).ToList();
                    int id;
                    foreach (int hid in idsHorarios)
                    {
                        id = hid;
                        RepositoryFactory.Delete<HorarioReduccion>(id);
                    }
                    foreach (int pid in idsPeriodos)
                    {
                        id = pid;
                        RepositoryFactory.Delete<PeriodoSuspReduc>(id);
                    }
                }
                // The calendar data is deleted even when its period list is null, and a worker
                // without calendar data skips straight to its own deletion.
                RepositoryFactory.Delete<DatosCalendarioTrabajadorERE>(t.DatosCalendario.Id);
            }
            RepositoryFactory.Delete<TrabajadorERE>(t.Id);
        }

        /// <summary>
        /// Builds a fresh TrabajadorERE for each worker DTO. A null or empty DTO list yields an
        /// empty list, which then clears the entity's workers in EntityFromDto.
        /// </summary>
        private IList<TrabajadorERE> GetTrabajadoresDtoFromEntity(ProcedimientoEREDto dto)
        {
            IList<TrabajadorERE> result = new List<TrabajadorERE>();
            if (dto.Trabajadores != null && dto.Trabajadores.Count > 0)
            {
                TrabajadorERE t;
                foreach (TrabajadorListEREDto tdto in dto.Trabajadores)
                {
                    t = GetTrabajadorFromDto(tdto);
                    result.Add(t);
                }
            }
            return result;
        }

        private TrabajadorERE GetTrabajadorFromDto(TrabajadorListEREDto dto)
        {
            TrabajadorERE result = new TrabajadorERE();
            result = result.CopyPropertyValuesFromDto(dto, false);
            // The related worker and file records are loaded from the repository by the ids
            // carried in the DTO, not copied from it.
            result.Trabajador = RepositoryFactory.GetById<Trabajador>(dto.IdTrabajador);
            result.Ficha = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Ficha>(dto.IdFicha);
            // The calendar data starts from a factory instance and is then filled from the DTO by
            // FillDatosCalendario.
            result.DatosCalendario = EREFactory.CreateDatosCalendarioTrabajadorERE();
            FillDatosCalendario(result, dto);
            return result;
        }

        /// <summary>
        /// Copies the calendar's scalar values, then rebuilds each period and its schedules as new
        /// objects from the DTO. Null or empty period or schedule lists add nothing.
        /// </summary>
        private void FillDatosCalendario(TrabajadorERE result, TrabajadorListEREDto dto)
        {
            result.DatosCalendario = result.DatosCalendario.CopyPropertyValuesFromDto(dto.DatosCalendario, false);
            //PERIODOS
            if (dto.DatosCalendario.PeriodosSuspReduc != null && dto.DatosCalendario.PeriodosSuspReduc.Count > 0)
            {
                PeriodoSuspReduc p;
                HorarioReduccion h;
                foreach (PeriodoSuspReducDto pdto in dto.DatosCalendario.PeriodosSuspReduc)
                {
                    p = EREFactory.CreatePeriodoSuspReduc();
                    p = p.CopyPropertyValuesFromDto(pdto, false);

                    //HORARIOS
                    if (pdto.HorariosReduccion != null && pdto.HorariosReduccion.Count > 0)
                    {
                        foreach (HorarioReduccionDto hdto in pdto.HorariosReduccion)
                        {
                            h = new HorarioReduccion();
                            h = h.CopyPropertyValuesFromDto(hdto, false);
                            p.HorariosReduccion.Add(h);
                        }
                    }
                    result.DatosCalendario.PeriodosSuspReduc.Add(p);
                }
            }
        }          

        public override ProcedimientoEREDto SaveOrUpdate(ProcedimientoEREDto dtoObject)
        {
            // The permission check runs before EntityFromDto, which already issues repository
            // deletes.
            CheckPermission(CrudPermission, "SaveOrUpdate");

            ProcedimientoERE entity = EntityFromDto(dtoObject);
            // The entity returned by InternalSaveOrUpdate is projected back, and its company
            // fields are then filled from the entity built here.
            var result = InternalSaveOrUpdate(entity, true).ProjectedAs<ProcedimientoEREDto>(TypeAdapter);
            MapEmpresaLaboral(entity, result);
            return result;
        }

        public override ProcedimientoEREDto GetById(int entityId)
        {
            ProcedimientoERE entity = GetEntityById(entityId);
            var result = entity.ProjectedAs<ProcedimientoEREDto>(TypeAdapter);
            MapEmpresaLaboral(entity, result);
            return result;
        }

        /// <summary>
        /// Runs only when both the entity and the DTO have an EmpresaLaboral, and otherwise leaves
        /// the DTO untouched. The identifiers and names come from the related Empresa. RazonSocial
        /// takes NombreCompleto when EsPersonaFisicia is true. Postcode, phone, mobile and email
        /// become empty strings when there is no DomicilioFiscal.
        /// </summary>
        private static void MapEmpresaLaboral(ProcedimientoERE entity, ProcedimientoEREDto result)
        {
            if (entity.EmpresaLaboral != null && result.EmpresaLaboral != null)
            {
                result.EmpresaLaboral.Id = entity.EmpresaLaboral.Id;
                result.EmpresaLaboral.EmpresaId = entity.EmpresaLaboral.Empresa.Id;
                result.EmpresaLaboral.Codigo = entity.EmpresaLaboral.Empresa.Codigo;
                result.EmpresaLaboral.NifCif = entity.EmpresaLaboral.Empresa.NifCif;
                result.EmpresaLaboral.RazonSocial = entity.EmpresaLaboral.Empresa.EsPersonaFisicia
                                                        ? entity.EmpresaLaboral.Empresa.NombreCompleto
                                                        : entity.EmpresaLaboral.Empresa.RazonSocial;
                result.EmpresaLaboral.CodigoPostal = (entity.EmpresaLaboral.Empresa.DomicilioFiscal != null)
                                                         ? entity.EmpresaLaboral.Empresa.DomicilioFiscal.CodigoPostal
                                                         : string.Empty;
                result.EmpresaLaboral.Telefono = (entity.EmpresaLaboral.Empresa.DomicilioFiscal != null)
                                                     ? entity.EmpresaLaboral.Empresa.DomicilioFiscal.Telefono
                                                     : string.Empty;
                result.EmpresaLaboral.Movil = (entity.EmpresaLaboral.Empresa.DomicilioFiscal != null)
                                                  ? entity.EmpresaLaboral.Empresa.DomicilioFiscal.Movil
                                                  : string.Empty;
                result.EmpresaLaboral.Email = (entity.EmpresaLaboral.Empresa.DomicilioFiscal != null)
                                                  ? entity.EmpresaLaboral.Empresa.DomicilioFiscal.Email
                                                  : string.Empty;
            }
        }

        public override ProcedimientoEREDto NewDto()
        {
            // Returns a blank procedure DTO from a factory entity, without loading anything from
            // the repository.
            return EREFactory.CreateProcedimientoERE().ProjectedAs<ProcedimientoEREDto>();
        }

        public override IList<ProcedimientoEREDto> GetAll()
        {
            // Each entity is projected and completed one by one, the same way as in GetById.
            IList<ProcedimientoERE> entities = RepositoryFactory.GetAll<ProcedimientoERE>().ToList();
            IList<ProcedimientoEREDto> result = new List<ProcedimientoEREDto>();

            ProcedimientoEREDto dto;
            foreach (ProcedimientoERE entity in entities)
            {
                dto = entity.ProjectedAs<ProcedimientoEREDto>(TypeAdapter);
                MapEmpresaLaboral(entity, dto);
                result.Add(dto);
            }
            return result;
        }

        /// <summary>
        /// Clears each worker's nested records through BorrarTrabajadorCompleto. A missing
        /// procedure or an empty worker list does nothing.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            ProcedimientoERE entity = RepositoryFactory.GetById<ProcedimientoERE>(entityId);

            if (entity != null && entity.Trabajadores != null && entity.Trabajadores.Count > 0)
            {
                // The ids are snapshotted so deletions do not disturb the iteration.
                IList<int> ids = entity.Trabajadores.Select(x => x.Id).ToList();
                TrabajadorERE t;
                foreach (int id in ids)
                {
                    t = entity.Trabajadores.Where(x => x.Id == id).FirstOrDefault();
                    if (t!= null) BorrarTrabajadorCompleto(t);
                }
            }
        }

        /// <summary>
        /// Adds no rule of its own and returns the base validation result.
        /// </summary>
        protected override bool Validate(ProcedimientoERE entity)
        {
            return base.Validate(entity);
        }

        /// <summary>
        /// Returns a copy of item holding only the selected workers. A worker in item is kept when
        /// its Id matches the Trabajador.Id of any selected row. Extinction workers are added
        /// whole, while the others are copied with only the periods whose Id matches a selected
        /// row's IdPeriodo. Example: rows (worker 5, period 20, selected) and (worker 5, period 21,
        /// not selected) keep worker 5 with period 20 only.
        /// </summary>
        public ProcedimientoEREDto GetProcedimientoWithOnlySelects(ProcedimientoEREDto item, IList<TrabajadorListadoERE> TrabajadoresList)
        {
            ProcedimientoEREDto result = new ProcedimientoEREDto();
            result = result.CopyPropertyValuesFromDto(item, false);
            // EmpresaLaboral is shared by reference with item, not copied.
            result.EmpresaLaboral = item.EmpresaLaboral;

            result.Trabajadores = new System.Collections.ObjectModel.ObservableCollection<TrabajadorListEREDto>();

            // Distinct stops repeated rows for one worker, such as one row per period, from
            // producing repeated ids.
            IList<int> idsTrabSelected = TrabajadoresList.Where(x => x.Trabajador != null && x.IsSelected).Select(y => y.Trabajador.Id).Distinct().ToList();
            IList<int> idsPeriodosSelected = TrabajadoresList.Where(x => x.IsSelected).Select(y => y.IdPeriodo).ToList();


            if (TrabajadoresList != null && TrabajadoresList.Count > 0)
            {
               
                TrabajadorListEREDto tList;

                foreach (TrabajadorListEREDto t in item.Trabajadores)
                {
                    if (idsTrabSelected.Contains(t.Id))
                    {
                        if (t.TipoProcedimiento == Domain.Enums.ERE.TipoProcedimientoEnum.Extincion)
                        {
                            // The same instance from item is added, so IsSelected also changes on
                            // item's worker.
                            t.IsSelected = true;
                            result.Trabajadores.Add(t);
                        }

                        else //RDT
                        {
                            tList = new TrabajadorListEREDto();
                            tList = tList.CopyPropertyValuesFromDto(t, false);
                            tList.DatosCalendario = new DatosCalendarioTrabajadorEREDto();
                            tList.DatosCalendario = tList.DatosCalendario.CopyPropertyValuesFromDto(t.DatosCalendario, false);
                            tList.DatosCalendario.PeriodosSuspReduc =
                                new System.Collections.ObjectModel.ObservableCollection<PeriodoSuspReducDto>();

                            foreach (PeriodoSuspReducDto per in t.DatosCalendario.PeriodosSuspReduc)
                            {
                                // The kept period DTOs are the same instances as in item, not
                                // copies.
                                if (idsPeriodosSelected.Contains(per.Id)) tList.DatosCalendario.PeriodosSuspReduc.Add(per);
                            }
                            tList.IsSelected = true;                          
                            result.Trabajadores.Add(tList);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The procedure with only the selected rows of an already built worker list.
        /// </summary>
        public ProcedimientoEREDto GetProcedimientosWithOnlySelects(ProcedimientoEREDto item, IList<TrabajadorListEREDto> TrabajadoresList)
        {
            ProcedimientoEREDto result = new ProcedimientoEREDto();
            result = result.CopyPropertyValuesFromDto(item, false);
            result.EmpresaLaboral = item.EmpresaLaboral;
            // Keeps the rows with IsSelected true, in list order. Unlike the other overload, it
            // applies no per-period filtering and takes the given rows as they are instead of
            // item's workers.
            result.Trabajadores = new System.Collections.ObjectModel.ObservableCollection<TrabajadorListEREDto>(TrabajadoresList.Where(x => x.IsSelected));
            return result;
        }
    }
}
