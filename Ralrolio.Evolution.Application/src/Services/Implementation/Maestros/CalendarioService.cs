/*
 * Application service for calendars and their holidays (Festivos), built on the generic
 * BaseService with repository, type adapter, authorization and duplicate-check dependencies. Reads
 * go through RepositoryFactory and are projected to DTOs with TypeAdapter. Writes come back
 * through EntityFromDto, which either builds a new Calendario or loads the stored one, and then
 * syncs its Festivos from the DTO, resolving each holiday type by id. Further helpers produce a
 * blank DTO seeded with the latest stored year, a blank holiday DTO, the list of holiday types and
 * a PDF file name for a calendar.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class CalendarioService :
        BaseService<Calendario, CalendarioDto>,
        ICalendarioService
    {
        public CalendarioService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                              IAuthorizationManager authorizationManager,
                              IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Queries all calendars and filters by id, so an unknown id yields null instead of a DTO.
        /// </summary>
        public override CalendarioDto GetById(int entityId)
        {
            CalendarioDto toReturn = null;
            Calendario entity = RepositoryFactory.GetAll<Calendario>().Where(c => c.Id == entityId).FirstOrDefault();
            if (entity != null)
                toReturn = entity.ProjectedAs<CalendarioDto>(TypeAdapter);

            return toReturn;
        }

        public override IList<CalendarioDto> GetAll()
        {
            IList<Calendario> calendarios = RepositoryFactory.GetAll<Calendario>().ToList();
            IList<CalendarioDto> dtos = calendarios.ProjectedAsCollection<Calendario, CalendarioDto>(TypeAdapter);
            return dtos;
        }

        public override CalendarioDto NewDto()
        {
            // The new calendar is seeded with the highest year already stored; with no stored
            // calendar the current year is used instead.
            return Ralrolio.Evolution.Domain.Factories.Maestros.CalendarioFactory.CreateCalendario(GetMaxAnyo()).ProjectedAs<CalendarioDto>(TypeAdapter);
        }

        public override Calendario EntityFromDto(CalendarioDto dto)
        {
            Calendario entity;

            if (dto.IsNew)
            {
                entity = Ralrolio.Evolution.Domain.Factories.Maestros.CalendarioFactory.CreateCalendario(dto.Codigo, dto.Anyo, dto.Descripcion, null);
            }
            else
            {
                // For a stored calendar only code and description are written back; the year keeps
                // its stored value.
                entity = RepositoryFactory.GetById<Calendario>(dto.Id);
                entity.Codigo = dto.Codigo;
                entity.Descripcion = dto.Descripcion;
            }

            // Festivos are synced for new and stored calendars alike, with FillTipoFestivo handed
            // to the base method to attach the holiday type of each festivo.
            EntitiesFromDtos<Festivo, FestivoDto, Calendario>(entity.Festivos, dto.Festivos, 
                CalendarioFactory.CreateFestivo, entity.AddFestivo, FillTipoFestivo);
            return entity;
        }

        /// <summary>
        /// Builds an unsaved copy: a blank calendar with the source description, its festivos
        /// recreated as new ones that keep their holiday types, then the source properties copied
        /// across with isNew: true.
        /// </summary>
        public override CalendarioDto Clone(int entityId)
        {
            Calendario source = RepositoryFactory.GetById<Calendario>(entityId);
            Calendario copy = CalendarioFactory.CreateCalendario().WithDescripcion(source.Descripcion);
            CloneList(source.Festivos, CalendarioFactory.CreateFestivo, copy.AddFestivo, isNew: true, cloneEntityPropertiesDelegate: CloneFestivo);

            copy = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(copy, source, isNew: true);
            return copy.ProjectedAs<CalendarioDto>(TypeAdapter);
        }

        private void CloneFestivo(Festivo source, Festivo copy)
        {
            copy.SetTipoFestivo(source.TipoFestivo);
        }

        protected override bool Validate(Calendario entity)
        {
            return entity.Validate().IsValid;
        }

        private int GetMaxAnyo()
        {
            // Casting Anyo to int? lets Max return null on an empty table instead of throwing,
            // which is what makes the fallback reachable.
            return RepositoryFactory.GetAll<Calendario>().Max(x => (int?)x.Anyo) ?? DateTime.UtcNow.Year;
        }

        /// <summary>
        /// A missing TipoFestivoId, or an id with no stored TipoFestivo, leaves the festivo's
        /// current type as it is rather than clearing it.
        /// </summary>
        private void FillTipoFestivo(Festivo festivo, FestivoDto festivoDto)
        {
            if (!festivoDto.TipoFestivoId.HasValue)
            {
                return;
            }

            TipoFestivo tipoFestivo = RepositoryFactory.GetById<TipoFestivo>(festivoDto.TipoFestivoId.Value);
            if (tipoFestivo == null)
            {
                return;
            }

            festivo.SetTipoFestivo(tipoFestivo);
        }

        public FestivoDto NewFestivoDto()
        {
            // The blank holiday is dated with the current UTC time.
            return CalendarioFactory.CreateFestivo(DateTime.UtcNow).ProjectedAs<FestivoDto>(TypeAdapter);
        }
        public IList<TipoFestivoDto> GetTiposFestivo()
        {
            return RepositoryFactory.GetAll<TipoFestivo>().ProjectedAsCollection<TipoFestivo, TipoFestivoDto>(TypeAdapter);
        }

        public string GetCalendarioPdf(CalendarioDto calendario)
        {
            // The resource name repeats the year around the code: year Y and code C give
            // "Y.C_Y.pdf".
            string fileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Reports", $"{calendario.Anyo}.{calendario.Codigo}_{calendario.Anyo}.pdf");

            return fileName;
        }
    }
}
