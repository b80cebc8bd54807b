/*
 * Service for provinces, which own calendars and towns (Poblaciones), with its own permission
 * names for CRUD and read access. EntityFromDto builds or loads the Provincia, syncs its calendars
 * when it is a stored one, and then rewrites the DTO's Poblaciones from the entity.
 * GetAllWithPoblaciones loads the towns together with each province before projecting.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Contexts;

using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class ProvinciaService :
        BaseService<Provincia, ProvinciaDto, ProvinciaListDto>,
        IProvinciaService
    {
        public ProvinciaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                              IAuthorizationManager authorizationManager,
                              IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Only the code is carried over to the copy; name, calendars and towns are not copied, and
        /// nothing is saved.
        /// </summary>
        public override ProvinciaDto Clone(int entityId)
        {
            Provincia provincia = RepositoryFactory.GetById<Provincia>(entityId);
            Provincia provinciaClone = ProvinciaFactory.CreateProvincia(provincia.Codigo);
            return provinciaClone.ProjectedAs<ProvinciaDto>(TypeAdapter);
        }

        public override Provincia EntityFromDto(ProvinciaDto dtoObject)
        {
            Provincia entity;
            // A new province gets code and name from the DTO; calendars in the DTO are not mapped
            // on this path.
            if (dtoObject.IsNew)
            {
                entity = ProvinciaFactory.CreateProvincia(dtoObject.Codigo, dtoObject.Nombre);

            }
            else
            {
                entity = RepositoryFactory.GetById<Provincia>(dtoObject.Id);
                // A null Calendarios list leaves the stored calendars untouched, while a non-null
                // one is synced with isNew: false; the code of a stored province is never updated.
                if (dtoObject.Calendarios != null)
                {
                    EntitiesFromDtos<Calendario, CalendarioDto, Provincia>(entity.Calendarios, 
                           dtoObject.Calendarios, CalendarioFactory.CreateCalendario, entity.AddCalendario, isNew: false);
                }
                entity.Nombre = dtoObject.Nombre;
            }

            FillPoblaciones(entity, dtoObject);

            return entity;
        }

        /// <summary>
        /// Runs from entity to DTO: any existing dto.Poblaciones is replaced by a fresh collection
        /// of projections of the entity's towns, and a null entity list leaves the DTO as it was.
        /// </summary>
        private void FillPoblaciones(Provincia entity, ProvinciaDto dto)
        {
            if (entity.Poblaciones == null) return;

            dto.Poblaciones = new System.Collections.ObjectModel.ObservableCollection<PoblacionDto>();
            foreach (var poblacion in entity.Poblaciones)
            {
                dto.Poblaciones.Add(poblacion.ProjectedAs<PoblacionDto>(TypeAdapter));
            }
        }

        public override ProvinciaDto NewDto()
        {
            return ProvinciaFactory.CreateProvincia().ProjectedAs<ProvinciaDto>();
        }

        public IList<ProvinciaDto> GetAllWithPoblaciones()
        {
            // The lambda names Poblaciones as a navigation to load with each province, so the
            // projection below can read the towns.
            IQueryable<Provincia> provincias = RepositoryFactory.GetAll<Provincia>(xx => xx.Poblaciones);
            IList<ProvinciaDto> provinciaDtos = provincias.ProjectedAsCollection<Provincia, ProvinciaDto>(TypeAdapter);
            return provinciaDtos;
        }

        protected override bool Validate(Provincia entity)
        {
            return entity.Validate().IsValid;
        }

        protected override string CrudPermission
        {
            get { return "CrudProvincias"; }
        }

        protected override string ReadPermission
        {
            get { return "AccesoProvincias"; }
        }
    }

}
