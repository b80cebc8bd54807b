/*
 * Application service for the occupation master table, where each Ocupacion carries yearly rows of
 * IMS and IT percentages. Clone, NewDto and EntityFromDto work through OcupacionFactory and the
 * property replicator, and the child percentage rows are synced or rebuilt after the scalar
 * values. The list view is centred on the latest year found in any percentage row, as computed by
 * GetMaxAnyo. GetAll trims each occupation to that year and the one before, pads a missing one
 * with zero percentages, and new percentage rows default to that same year.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class OcupacionService : BaseService<Ocupacion, OcupacionDto, OcupacionListDto>, IOcupacionService
    {
        public OcupacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter ,  IAuthorizationManager authorizationManager , IEntityDuplicateChecker duplicateChecker ) : base(repositoryFactory, typeAdapter , authorizationManager , duplicateChecker )
        {
        }

        public override OcupacionDto Clone(int entityId)
        {
            // The copy starts from a fresh factory entity. Percentage rows are then rebuilt one by
            // one from their year, IMS and IT values, so the clone owns new row objects instead of
            // the base entity's.
            var baseEntity = RepositoryFactory.GetById<Ocupacion>(entityId);

            var clonedEntity = OcupacionFactory.CreateOcupacion();
            clonedEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Ocupacion, Ocupacion>(clonedEntity, baseEntity, true);
            ClonePorcentajesOcupacion(baseEntity, clonedEntity);


            return clonedEntity.ProjectedAs<OcupacionDto>(TypeAdapter);
        }


        private static void ClonePorcentajesOcupacion(Ocupacion baseEntity, Ocupacion clonedEntity)
        {
            foreach (var porcentajeDto in baseEntity.PorcentajesOcupacion)
            {
                clonedEntity.AddPorcentaje(OcupacionFactory.CreatePorcentajeOcupacion(porcentajeDto.Anyo, porcentajeDto.PorcentajeIMS, porcentajeDto.PorcentajeIT));
            }

        }

        public override Ocupacion EntityFromDto(OcupacionDto dto)
        {
            Ocupacion entity;
            // Scalar values are copied before the percentage rows are synced through
            // EntitiesFromDtos, which is given CreatePorcentajeOcupacion and AddPorcentaje to
            // build and attach rows.
            if (dto.IsNew)
            {
                entity = OcupacionFactory.CreateOcupacion();
            }

            else
            {
                entity = RepositoryFactory.GetById<Ocupacion>(dto.Id);
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Ocupacion, OcupacionDto>(entity, dto);

            EntitiesFromDtos(entity.PorcentajesOcupacion, dto.PorcentajesOcupacion,
                OcupacionFactory.CreatePorcentajeOcupacion, entity.AddPorcentaje);


            return entity;
        }

        public override OcupacionDto NewDto()
        {
            return OcupacionFactory.CreateOcupacion().ProjectedAs<OcupacionDto>(TypeAdapter);
        }

        protected override bool Validate(Ocupacion entity)
        {
            // A null validation result counts as invalid.
            var result = entity.Validate();
            return result != null && result.IsValid;
        }

        public override System.Collections.Generic.IList<OcupacionListDto> GetAll()
        {

            // The reference year is computed once per call, before loading, and is shared by every
            // occupation in the list.
            var maxEjercicio = GetMaxAnyo();

            // Percentage rows are included in the load, and the list is first projected to full
            // OcupacionDto because trimming and padding work on its PorcentajesOcupacion before
            // the final projection to OcupacionListDto.
            var list = RepositoryFactory.GetAll<Ocupacion>(x => x.PorcentajesOcupacion).ToList().ProjectedAsCollection<Ocupacion, OcupacionDto>(this.TypeAdapter).ToList();

            foreach (var ocupacion in list)
            {
                // Only rows for the reference year N and for N-1 are kept, in a new collection.
                ocupacion.PorcentajesOcupacion = new ObservableCollection<PorcentajeOcupacionDto>(ocupacion.PorcentajesOcupacion.Where(
                    x => x.Anyo == maxEjercicio || x.Anyo == maxEjercicio - 1).ToList());
                // Exactly one kept row means one of the two years is missing, so a zero-percentage
                // row is added for it. With only an N-1 row kept, anyo becomes N; with only an N
                // row, anyo becomes N-1. No kept rows leaves the collection empty, and two or more
                // are left as they are.
                if (ocupacion.PorcentajesOcupacion.Count > 0 && ocupacion.PorcentajesOcupacion.Count < 2)
                {
                    var anyo = 0;

                    if (ocupacion.PorcentajesOcupacion[0].Anyo == maxEjercicio)
                    {
                        anyo = maxEjercicio - 1;
                    }
                    else
                    {
                        anyo = maxEjercicio;
                    }

                    var porcentajeOcup = OcupacionFactory.CreatePorcentajeOcupacion(anyo,0,0).ProjectedAs<PorcentajeOcupacionDto>(TypeAdapter);
                    ocupacion.PorcentajesOcupacion.Add(porcentajeOcup);
                }
                
            }

            return list.ProjectedAsCollection<OcupacionDto, OcupacionListDto>(this.TypeAdapter);
        }

        public PorcentajeOcupacionDto CreatePorcentajeOcupacionDto()
        {
            // New rows default to the reference year with zero IMS and IT percentages.
            return OcupacionFactory.CreatePorcentajeOcupacion(GetMaxAnyo(), 0, 0).ProjectedAs<PorcentajeOcupacionDto>(TypeAdapter);
        }

        private int GetMaxAnyo()
        {
            // Scans the percentage rows of all occupations, and falls back to the current calendar
            // year when none are stored.
            var porcentajesOcupacion = RepositoryFactory.GetAll<PorcentajeOcupacion>();

            if (porcentajesOcupacion.Count() > 0)
            {
                return porcentajesOcupacion.Max(x => x.Anyo);
            }

            return DateTime.Now.Year;
        }

        /// <summary>
        /// Both permission names are the string forms of PermisosMaestros values: one for
        /// maintaining the occupation table and one for read access.
        /// </summary>
        protected override string CrudPermission
        {
            get { return PermisosMaestros.CrudTablaOcupaciones.ToString(); }
        }

        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoTablaOcupaciones.ToString(); }
        }
    }
} 
