/*
 * Manages job positions: creating and updating them from DTOs, cloning, listing and deleting under
 * a reference check. Delete refuses to run while any DatosIdentificacion or convenio Categoria
 * still points at the position, and in that case it throws a translated
 * ReferenceConstraintException. DeleteReferences sets those pointers to null and saves each
 * affected record. After it runs, both checks in Delete find nothing and the deletion can go
 * ahead. Validation throws with the collected error text instead of returning false, so saving an
 * invalid position surfaces as an exception.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class PuestoTrabajoService :
        BaseService<PuestoTrabajo, PuestoTrabajoDto>,
        IPuestoTrabajoService
    {

        public PuestoTrabajoService(
          IRepositoryFactory repositoryFactory,
          ITypeAdapter typeAdapter,
          IAuthorizationManager authorizationManager,
          IEntityDuplicateChecker duplicateChecker)
          : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        public override PuestoTrabajoDto Clone(int entityId)
        {
            var entity = RepositoryFactory.GetById<PuestoTrabajo>(entityId);
            PuestoTrabajo puestoTrabajoClon = PuestoTrabajoFactory.CreatePuestoTrabajo();
            puestoTrabajoClon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PuestoTrabajo, PuestoTrabajo>(puestoTrabajoClon, entity, true);
            return puestoTrabajoClon.ProjectedAs<PuestoTrabajoDto>(TypeAdapter);
        }

        public override void Delete(int entityId)
        {
            // Found by filtering all positions on Id with FirstOrDefault. Its Id is what is passed
            // to the base delete.
            PuestoTrabajo puestoTrabajoAEliminar = RepositoryFactory.GetAll<PuestoTrabajo>().Where(x => x.Id == entityId).FirstOrDefault();
            //No puede borra si esta asociado a un trabajador o a una categoria
            bool asociadoAunTrabajadorOAUnaLCategolia = RepositoryFactory.GetAll<DatosIdentificacion>().Where(x => x.PuestoDeTrabajo != null && x.PuestoDeTrabajo.Id == entityId).Any();

            // The category query runs only when no DatosIdentificacion reference was found, so one
            // match is enough to block deletion.
            if (!asociadoAunTrabajadorOAUnaLCategolia)
                asociadoAunTrabajadorOAUnaLCategolia = RepositoryFactory.GetAll<Domain.Entities.Empresas.Convenios.Categoria>().Where(x => x.PuestoTrabajo != null && x.PuestoTrabajo.Id == entityId).Any();

            // Example: a position used by one category and no worker fails the first check and
            // matches the second. The exception is then thrown and nothing is deleted.
            if (asociadoAunTrabajadorOAUnaLCategolia)
                throw new ReferenceConstraintException(
                    ResourceProviderFactory.TranslateLabel("DeseaEliminarElPuestoDeTrabajo"));

            base.Delete(puestoTrabajoAEliminar.Id);
        }

        /// <summary>
        /// Detaches the position from every record that references it, leaving those records in
        /// place with a null position.
        /// </summary>
        public void DeleteReferences(int puestoTrabajoId)
        {
            //Buscamos los DatosIdentificacion asociados y actualizamos el campo PuestoDeTrabajo
            IList<DatosIdentificacion> listaDatosIdentificacion = RepositoryFactory.GetAll<DatosIdentificacion>().Where(x => x.PuestoDeTrabajo != null && x.PuestoDeTrabajo.Id == puestoTrabajoId).ToList();
            // Each referencing record is cleared and saved on its own. An empty list simply leaves
            // nothing to update.
            foreach (DatosIdentificacion datosIdentificacion in listaDatosIdentificacion)
            {
                datosIdentificacion.PuestoDeTrabajo = null;
                RepositoryFactory.SaveOrUpdate(datosIdentificacion);
            }

            //Buscamos las Categorias asociados y actualizamos el campo Categoria.PuestoTrabajo
            IList<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria> listaCategorias = RepositoryFactory.GetAll<Domain.Entities.Empresas.Convenios.Categoria>().Where(x => x.PuestoTrabajo != null && x.PuestoTrabajo.Id == puestoTrabajoId).ToList();
            // Same treatment for convenio categories: the position link is set to null and each
            // category is saved.
            foreach (Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria categoria in listaCategorias)
            {
                categoria.PuestoTrabajo = null;
                RepositoryFactory.SaveOrUpdate(categoria);
            }
        }

        /// <summary>
        /// Loads all positions into a list before projecting them, so the projection works on
        /// materialized entities.
        /// </summary>
        public override IList<PuestoTrabajoDto> GetAll()
        {
            IList<PuestoTrabajo> list = RepositoryFactory.GetAll<PuestoTrabajo>().ToList();
            return list.ProjectedAsCollection<PuestoTrabajo, PuestoTrabajoDto>(TypeAdapter);
        }

        public override PuestoTrabajo EntityFromDto(PuestoTrabajoDto dto)
        {
            PuestoTrabajo puestoTrabajo = null;

            // A new position is created from code, description and value, with an empty string as
            // the fourth factory argument. An existing one is loaded by Id and only those three
            // fields are overwritten, so its other stored fields stay as they are.
            if (dto.IsNew)
            {
                puestoTrabajo = PuestoTrabajoFactory.CreatePuestoTrabajo(dto.Codigo, dto.Descripcion, dto.Valor, string.Empty);
            }
            else
            {
                puestoTrabajo = RepositoryFactory.GetById<PuestoTrabajo>(dto.Id);
                puestoTrabajo.Codigo = dto.Codigo;
                puestoTrabajo.Descripcion = dto.Descripcion;
                puestoTrabajo.Valor = dto.Valor;
            }
            return puestoTrabajo;
        }

        public override PuestoTrabajoDto NewDto()
        {
            return PuestoTrabajoFactory.CreatePuestoTrabajo().ProjectedAs<PuestoTrabajoDto>(TypeAdapter);
        }

        /// <summary>
        /// An invalid entity raises a ValidationException carrying the error text. Otherwise the
        /// method returns true, so it never returns false.
        /// </summary>
        protected override bool Validate(PuestoTrabajo entity)
        {
            var validationResult = entity.Validate();

            if (!validationResult.IsValid)
                throw new ValidationException(validationResult.GetErrorsAsString());

            return true;
        }

        /// <summary>
        /// The permission names checked by the base service for write and read access to job
        /// positions.
        /// </summary>
        protected override string CrudPermission
        {
            get
            {
                return "CrudPuestoTrabajo";
            }
        }

        protected override string ReadPermission
        {
            get
            {
                return "AccesoPuestoTrabajo";
            }
        }
    }
}
