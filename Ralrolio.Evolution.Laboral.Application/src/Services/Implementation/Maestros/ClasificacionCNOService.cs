/*
 * Reads, edits, clones and creates CNO classifications, each made of groups that hold CNO codes.
 * Edited DTOs arrive with a flat list of codes, and EntityFromDto regroups them into group DTOs
 * before the base class's EntitiesFromDtos maps groups and then, through FillCodigosCNO, each
 * group's codes. Clone and NewDto both place the new classification in the year after the latest
 * stored period. ObtenerPediodoVigente finds that period by scanning every stored classification.
 * Clone rebuilds the whole tree through CodigoCNOFactory, creating new group and code entities
 * rather than reusing the source's child objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class ClasificacionCNOService : BaseService<ClasificacionCNO, ClasificacionCNODto>, IClasificacionCNOService
    {
        protected override string CrudPermission => PermisosMaestros.CrudCodigosCNO.ToString();
        protected override string ReadPermission => PermisosMaestros.AccesoCodigosCNO.ToString();

        public ClasificacionCNOService(IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }


        public override ClasificacionCNODto Clone(int entityId)
        {
            // The source is loaded by id, and its scalar properties are copied onto a factory-made
            // entity. Its groups are rebuilt below rather than carried over.
            ClasificacionCNO toClone = RepositoryFactory.GetById<ClasificacionCNO>(entityId);
            ClasificacionCNO entity = CodigoCNOFactory.CreateClasificacionCNO();
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, toClone,true);


            // The clone gets the year after the latest stored period and that period's month; for
            // example, a latest period of September 2023 gives Anyo 2024 and Mes 9.
            DateTime periodoVigente = ObtenerPediodoVigente();
            entity.Anyo = periodoVigente.Year+1;
            entity.Mes = periodoVigente.Month;

            foreach (var group in toClone.GruposCNO)
            {
                // Each group is recreated with its codes, so the clone never points at the
                // source's child entities.
                entity.AddGrupoCno(CloneGrupoCno(group));
            }
            return entity.ProjectedAs<ClasificacionCNODto>(TypeAdapter);
        }

        private static GrupoCNO CloneGrupoCno(GrupoCNO toClone)
        {
            var entity = CodigoCNOFactory.CreateGrupoCNO(toClone.Codigo, toClone.Descripcion);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, toClone, true);

            foreach (var code in toClone.CodigosCNO)
            {
                entity.AddCodigoCno(CloneCodigoCno(code));
            }

            return entity;
        }

        private static CodigoCNO CloneCodigoCno(CodigoCNO toClone)
        {
            var entity = CodigoCNOFactory.CreateCodigoCNO();
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, toClone,true);
            // Codigo is assigned explicitly after the property copy.
            entity.Codigo = toClone.Codigo;

            return entity;
        }

        public override ClasificacionCNO EntityFromDto(ClasificacionCNODto dto)
        {
            ClasificacionCNO entity;

            if (dto.IsNew)
            {
                entity = CodigoCNOFactory.CreateClasificacionCNO();
            }
            else
            {
                // Existing classifications are loaded so that their current groups can be matched
                // against the incoming DTO groups.
                entity = this.RepositoryFactory.GetById<ClasificacionCNO>(dto.Id);  
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            IList<GrupoCNODto> grupos = new List<GrupoCNODto>();

            // Flat codes from the DTO are regrouped by CodigoGrupo. Codes with an empty or null
            // group code are bucketed by the first two characters of their Codigo, and each
            // bucket's first code supplies the group.
            foreach (var groupedCodes in dto.CodigosCNO.GroupBy(x =>
                string.IsNullOrEmpty(x.CodigoGrupo) && x.Codigo != null && x.Codigo.Length >= 2
                    ? x.Codigo.Substring(0, 2)
                    : x.CodigoGrupo))
            {
                // The bucket's first code decides the group's code, Id and description. For codes
                // "1111" and "1122" with no CodigoGrupo, both fall under key "11", and the group
                // takes its Id and Descripcion from "1111", using DescripcionGrupo when it is
                // present and the code's own Descripcion otherwise.
                var first = groupedCodes.First();
                var codigoGrupo = string.IsNullOrEmpty(first.CodigoGrupo) ? first.Codigo.Substring(0, 2) : first.CodigoGrupo;
                GrupoCNODto grupo = new GrupoCNODto { Codigo = codigoGrupo};
                grupo.Descripcion = string.IsNullOrEmpty(first.DescripcionGrupo) ? first.Descripcion : first.DescripcionGrupo;
                grupo.Id = first.GrupoId;


                foreach (var code in groupedCodes)
                {
                    grupo.CodigosCNO.Add(code);
                }
                grupos.Add(grupo);
            }

            // Groups are mapped first, and FillCodigosCNO then maps each group's codes inside the
            // same call.
            EntitiesFromDtos(entity.GruposCNO, grupos,
              CodigoCNOFactory.CreateGrupoCNO,
              entity.AddGrupoCno,
              FillCodigosCNO);

            return entity;
        }
        private void FillCodigosCNO(GrupoCNO grupoCno, GrupoCNODto grupoCnoDto)
        {
            EntitiesFromDtos(grupoCno.CodigosCNO, grupoCnoDto.CodigosCNO,
            CodigoCNOFactory.CreateCodigoCNO,
            grupoCno.AddCodigoCno);
        }


        public override ClasificacionCNODto NewDto()
        {
            // NewDto uses the same rule as Clone: the year after the latest period, with that
            // period's month.
            DateTime periodoVigente = ObtenerPediodoVigente();
            return new ClasificacionCNODto {Anyo = periodoVigente.Year+1, Mes = periodoVigente.Month};
        }

        private DateTime ObtenerPediodoVigente()
        {

            // Every classification is loaded into memory so that both maxima can be taken over the
            // list.
            var clasificaciones = this.RepositoryFactory.GetRepository<ClasificacionCNO>()
                .GetAll().ToList();

            // With no stored classifications, today is the reference, so a new record lands in
            // next year's current month.
            if (!clasificaciones.Any()) return DateTime.Today;

                // The latest period is the highest Anyo, then the highest Mes within that year.
                // For (2022,12), (2023,3) and (2023,9) the result is 1 September 2023, and Mes
                // must be between 1 and 12 for the DateTime constructor to accept it.
                int anyoVigente = clasificaciones.Max(x=>x.Anyo);

                var mes =
                    clasificaciones.Where(x => x.Anyo == anyoVigente).Max(x => x.Mes);

                return new DateTime(anyoVigente,mes,1);
        }


        protected override bool Validate(ClasificacionCNO entity)
        {
            var result = entity.Validate();
            // A null validation result counts as invalid.
            return result != null && result.IsValid;
        }

        public override ClasificacionCNODto GetById(int entityId)
        {
            // A missing id returns null instead of a DTO.
            var entity = RepositoryFactory.GetAll<ClasificacionCNO>().FirstOrDefault(c => c.Id == entityId);

            if (entity == null)
                return null;

            var dto = entity.ProjectedAs<ClasificacionCNODto>(this.TypeAdapter);

            return dto;
        }



    }
}
