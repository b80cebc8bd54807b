/*
 * Handles general cotización records: new ones are built as CommonCotizacion, DTOs are mapped onto
 * new or stored entities, and helpers are offered that CotizacionRegimenMarService also calls.
 * EntityFromDto copies the DTO's plain values first. It then runs FillRegimen and FillFormacion,
 * which put in stored or newly created Regimen and CotizacionFormacion records. The current period
 * comes from GetEjercicioActual and GetMesActual: the latest stored ejercicio and, within it, the
 * latest starting month. Both fall back to the system clock when nothing is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class CotizacionService : BaseService<BaseCotizacion,BaseCotizacionDto>, ICotizacionService<BaseCotizacionDto>
    {
        public CotizacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Only Ejercicio, MesInicioAplicacion and the same Regimen instance carry over to the new
        /// CommonCotizacion. Other values and the formación are not copied, and the period is kept
        /// rather than moved forward as the Mar clone does.
        /// </summary>
        public override BaseCotizacionDto Clone(int entityId)
        {
            CommonCotizacion cotizacionNormal = RepositoryFactory.GetById<CommonCotizacion>(entityId);
            CommonCotizacion newNormal = CotizacionFactory.CreateCommonCotizacion(cotizacionNormal.Ejercicio, cotizacionNormal.MesInicioAplicacion, cotizacionNormal.Regimen);
            return newNormal.ProjectedAs<CommonCotizacionDto>(TypeAdapter);
        }

        /// <summary>
        /// New DTOs become CommonCotizacion records and existing ones are loaded as BaseCotizacion
        /// by Id. Regimen and formación are filled after the value copy, so the references they set
        /// are the final ones.
        /// </summary>
        public override BaseCotizacion EntityFromDto(BaseCotizacionDto regimenGeneralDtoObject)
        {
            BaseCotizacion cot;
            if (regimenGeneralDtoObject.IsNew)
            {
                cot = CotizacionFactory.CreateCommonCotizacion(
                    regimenGeneralDtoObject.Ejercicio, regimenGeneralDtoObject.MesInicioAplicacion);
            }
            else
            {
                cot = RepositoryFactory.GetById<BaseCotizacion>(regimenGeneralDtoObject.Id);
            }

            cot = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cot, regimenGeneralDtoObject);
            FillRegimen(regimenGeneralDtoObject,cot);
            FillFormacion(regimenGeneralDtoObject, cot);
            
            return cot;
        }

        /// <summary>
        /// Leaves the entity's Regimen untouched when the DTO has none. Otherwise it loads the
        /// Regimen by the DTO's Id. If the repository throws InfraestructureDataException, a new
        /// Regimen is built from the DTO's Value instead. CotizacionRegimenMarService calls this
        /// too, which is why it is public.
        /// </summary>
        public void FillRegimen(BaseCotizacionDto dtoObject, BaseCotizacion cotizacion)
        {
             if (dtoObject.Regimen == null)
                    return;
             try
                {
                        cotizacion.Regimen = RepositoryFactory.GetById<Regimen>(dtoObject.Regimen.Id);

                }
                catch (InfraestructureDataException)
                {
                        cotizacion.Regimen = RegimenFactory.CreateRegimen(dtoObject.Regimen.Value, null);
                }
        }

        /// <summary>
        /// A null formación in the DTO keeps the entity's current one. A new formación DTO gets a
        /// factory instance and an existing one is loaded by Id; the DTO's values are then copied
        /// onto whichever instance was chosen.
        /// </summary>
        public void FillFormacion(BaseCotizacionDto dtoObject, BaseCotizacion cotizacion)
        {
            if (dtoObject.CotizacionFormacion == null)
                return;
            
            if (dtoObject.CotizacionFormacion.IsNew)
                cotizacion.CotizacionFormacion = CotizacionFactory.CreateCotizacionFormacion();
            else
                cotizacion.CotizacionFormacion =
                    RepositoryFactory.GetById<CotizacionFormacion>(dtoObject.CotizacionFormacion.Id);

            cotizacion.CotizacionFormacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(
                    cotizacion.CotizacionFormacion, dtoObject.CotizacionFormacion);
        }

    


        /// <summary>
        /// Unlike EntityFromDto, which builds a CommonCotizacion, the blank DTO comes from
        /// CreateBaseCotizacion and starts in the current period.
        /// </summary>
        public override BaseCotizacionDto NewDto()
        {
            return CotizacionFactory.CreateBaseCotizacion(GetEjercicioActual(), GetMesActual()).ProjectedAs<BaseCotizacionDto>(
                TypeAdapter);
        }

        protected override bool Validate(BaseCotizacion entity)
        {
            return entity.Validate().IsValid;
        }

        public IList<RegimenDto> GetRegimenes()
        {
            // ToList runs the query before the projection, so the mapping works on loaded Regimen
            // objects.
            var regimenes = RepositoryFactory.GetAll<Regimen>().ToList();

            return regimenes.ProjectedAsCollection<Regimen, RegimenDto>(TypeAdapter);
        }

        /// <summary>
        /// Returns the highest Ejercicio among all stored cotizaciones, or the calendar year when
        /// none exist; with ejercicios 5, 7 and 7 stored it returns 7.
        /// </summary>
        public int GetEjercicioActual()
        {
            var repo = RepositoryFactory.GetRepository<BaseCotizacion>();
            IQueryable<BaseCotizacion> cotizaciones = repo.GetAll();

            if (!cotizaciones.Any())
                return DateTime.Now.Year;
            return cotizaciones.Max(x => x.Ejercicio);
        }


        /// <summary>
        /// Returns the latest MesInicioAplicacion within the ejercicio that GetEjercicioActual
        /// picks. When rows exist, that ejercicio is one of theirs, so the filter matches at least
        /// one row and the calendar month is used only for an empty table. For example, rows (7,
        /// month 3), (7, month 9) and (6, month 11) give ejercicio 7 and month 9, not 11.
        /// </summary>
        public int GetMesActual()
        {
            var repo = RepositoryFactory.GetRepository<BaseCotizacion>();
            IQueryable<BaseCotizacion> cotizaciones;
            int ejercicioActual = GetEjercicioActual();
            cotizaciones = repo.GetAllMatching(
                    new DirectSpecification<BaseCotizacion>(x => x.Ejercicio == ejercicioActual));

            if (!cotizaciones.Any())
                return DateTime.Now.Month;
            return cotizaciones.Max(x => x.MesInicioAplicacion);
        }
                
        /// <summary>
        /// Same permission names as CotizacionRegimenMarService.
        /// </summary>
        protected override string CrudPermission => "CrudPorcentajesCotizacion";
        protected override string ReadPermission => "AccesoPorcentajesCotizacion";
        
        public BaseCotizacionDto GetCotizacion(int id)
        {
            return GetById(id);
        } 
    }
}
