using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>
    /// Service for workers' supplementary training records. It reads records per worker, lists them
    /// for a group of workers, and assigns one training to many workers at once.
    /// </summary>
    public class FormacionComplementariaTrabajadorService :
        BaseService<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto>, IFormacionComplementariaTrabajadorService
    {
        #region Constructor

        /// <summary>
        /// Constructor que inicializa una nueva instancia de la clase <see cref="FormacionComplementariaTrabajadorService" />.
        /// </summary>
        /// <param name="repositoryFactory">Factoría de repositorios.</param>
        /// <param name="typeAdapter">Adaptador de objetos.</param>
        /// <param name="authorizationManager">Gestor de autorización.</param>
        /// <param name="duplicateChecker">Comprobador de duplicados.</param>
        public FormacionComplementariaTrabajadorService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                                      Ralrolio.Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager,
                                      IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        #endregion
        #region Base

        /// <summary>
        ///     Construye un objeto de dominio a partir de su dto.
        /// </summary>
        /// <param name="dto">Objeto dto. No puede ser nulo.</param>
        /// <returns>Objeto de dominio.</returns>
        public override FormacionComplementariaTrabajador EntityFromDto(FormacionComplementariaTrabajadorDto dto)
        {
            // A new dto produces a fresh entity, and any other dto loads the stored one by its Id.
            // References are copied by property name, and the date is copied as given.
            FormacionComplementariaTrabajador entity = dto.IsNew ? new FormacionComplementariaTrabajador() : RepositoryFactory.GetById<FormacionComplementariaTrabajador>(dto.Id);

            entity.FormacionComplementaria = CopyReference<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto, FormacionComplementaria>(entity, dto, "FormacionComplementaria");
            entity.Fecha = dto.Fecha;

            entity.Trabajador = CopyReference<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto, Trabajador>(entity, dto, "Trabajador");

            return entity;
        }
        /// <summary>
        ///     Crea un dto vacío.
        /// </summary>
        /// <returns>Dto vacío.</returns>
        public override FormacionComplementariaTrabajadorDto NewDto()
        {
            return new FormacionComplementariaTrabajadorDto();
        }

        /// <summary>
        ///     Genera un dto con las propiedades de una entidad de dominio.
        /// </summary>
        /// <param name="entityId">Clave de la entidad de dominio origen.</param>
        /// <returns>Nuevo dto con las propiedades de la entidad de dominio.</returns>
        public override FormacionComplementariaTrabajadorDto Clone(int entityId)
        {
            var result = new FormacionComplementariaTrabajadorDto();

            FormacionComplementariaTrabajador entity = RepositoryFactory.GetById<FormacionComplementariaTrabajador>(entityId);
            if (entity != null)
            {
                // When no entity has that id, an empty dto is returned instead of null.
                result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<FormacionComplementariaTrabajadorDto, FormacionComplementariaTrabajador>(result, entity, true);
            }

            return result;
        }
        #endregion
        #region GetList

        /// <summary>
        /// Obtiene todas las entidades de la tabla.
        /// </summary>
        /// <returns>La lista que contiene todas las entidades de la tabla.</returns>
        public override IList<FormacionComplementariaTrabajadorDto> GetAll()
        {
            return RepositoryFactory.GetAll<FormacionComplementariaTrabajador>().ProjectedAsCollection<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto>().ToList();
        }

        /// <summary>
        /// Obtiene las formaciones del trabajador
        /// </summary>
        public ObservableCollection<FormacionComplementariaTrabajadorDto> GetFormacionesTrabajador(int trabajadorId)
        {
            // Returns every record of this worker, with no date or training filter.
            var query = RepositoryFactory.GetAll<FormacionComplementariaTrabajador>()
                .Where(x => x.Trabajador != null && x.Trabajador.Id == trabajadorId);

            return new ObservableCollection<FormacionComplementariaTrabajadorDto>(
                query.ToList().ProjectedAsCollection<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto>(TypeAdapter));
        }

        /// <summary>
        /// Obtiene las formaciones de un listado de trabajadores en el rango de fechas indicado para una
        /// formación específica o todas las formaciones
        /// </summary>
        /// <param name="trabajadores">Lista de codigos de trabajadores</param>
        /// <param name="fechaInicioFormacion">Fecha inicio del rango (si no viene el rango es infinito)</param>
        /// <param name="fechaFinFormacion">Fecha de fin del rango (si no viene el rango es infinito</param>
        /// <param name="formacionComplementariaDto">Formación a usar como filtro; si es null no se filtra</param>
        /// <param name="soloMostrarFormacionesVigentes">Si esta a true sólo mostrará la formación más reciente del trabajador en el rango</param>
        /// <param name="mostrarTrabajadoresSinLaFormacionSeleccionada">Si esta a true devolverá una formación dummy con fecha máxima y descripción "SIN FORMACION"</param>
        /// <returns>Lista con las formaciones</returns>
        public IList<FormacionComplementariaTrabajadorDto> GetFormacionesListado(List<TrabajadorListadoDto> trabajadores,
                                                                      DateTime? fechaInicioFormacion,
                                                                      DateTime? fechaFinFormacion,
                                                                      FormacionComplementariaDto formacionComplementariaDto,
                                                                      bool soloMostrarFormacionesVigentes,
                                                                      bool mostrarTrabajadoresSinLaFormacionSeleccionada)
        {
            IList<FormacionComplementariaTrabajador> result = new List<FormacionComplementariaTrabajador>();
            IList<FormacionComplementariaTrabajadorDto> result2 = new List<FormacionComplementariaTrabajadorDto>();
            if (fechaInicioFormacion.HasValue)
            {
                // Widens the start to the beginning of its month, so a start on the 15th also
                // takes in records from the 1st onwards.
                fechaInicioFormacion = fechaInicioFormacion.Value.StartOfMonth();
            }

            if (fechaFinFormacion.HasValue)
            {
                // Widens the end to the end of its month, so an end on the 10th keeps records up
                // to the month's close.
                fechaFinFormacion = fechaFinFormacion.Value.EndOfMonth();
            }

            // The input list's ids select the records, so duplicate workers in it do not duplicate
            // records.
            var idsTrabajadores = trabajadores.Select(x => x.Id).ToList();
            // The filter is deferred and runs each time the query is enumerated. Records without a
            // worker are left out, and an empty worker list yields no rows.
            IEnumerable<FormacionComplementariaTrabajador> query = RepositoryFactory.GetAll<FormacionComplementariaTrabajador>()
                .Where(x => x.Trabajador != null
            && idsTrabajadores.Contains(x.Trabajador.Id)
            && (!fechaInicioFormacion.HasValue || (x.Fecha >= fechaInicioFormacion.Value))
            && (!fechaFinFormacion.HasValue || (x.Fecha <= fechaFinFormacion.Value)));

            // In this branch the training filter and the keep-latest option are not applied. A
            // worker counts as lacking when they have no record of any training within the range.
            // Only placeholder rows are returned, never the worker's real records.
            if (mostrarTrabajadoresSinLaFormacionSeleccionada)
            {
                var idsTrabajadoresFormacion = query.Select(x => x.Trabajador.Id).Distinct().ToList();
                // Duplicate workers in the input list each get their own placeholder, because this
                // list is not made distinct.
                var trabajadoresSinFormacion = trabajadores.Where(x => !idsTrabajadoresFormacion.Contains(x.Id)).ToList();

                var idsTrabajadoresçsinFormacion = trabajadoresSinFormacion.Select(x => x.Id).Distinct().ToList();
                IEnumerable<Trabajador> trabajadoresEntitySinFormacion = RepositoryFactory.GetAll<Trabajador>().Where(x => idsTrabajadoresçsinFormacion.Contains(x.Id));

                foreach (TrabajadorListadoDto t in trabajadoresSinFormacion)
                {
                    var dummy = new FormacionComplementariaTrabajador();
                    // The placeholder has the maximum date, code 0 and the description "SIN
                    // FORMACION", and it is never saved.
                    dummy.Fecha = DateTime.MaxValue;
                    dummy.FormacionComplementaria = new FormacionComplementaria();
                    dummy.FormacionComplementaria.Codigo = 0;
                    dummy.FormacionComplementaria.Descripcion = "SIN FORMACION";
                    // This stays null when no worker with that id exists, and such rows then get
                    // no FechaAlta below.
                    dummy.Trabajador =
                        trabajadoresEntitySinFormacion.FirstOrDefault(x => x.Id == t.Id);
                    result.Add(dummy);
                }
                result2 = result.ProjectedAsCollection<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto>();
            }
            else
            {
                foreach (FormacionComplementariaTrabajador x in query)
                {
                    var add = true;
                    // Records without a training are dropped only when a training filter is given.
                    if (formacionComplementariaDto != null)
                    {
                        if (x.FormacionComplementaria == null)
                        {
                            add = false;
                        }
                        else if (x.FormacionComplementaria.Id != formacionComplementariaDto.Id)
                        {
                            add = false;
                        }
                    }
                    if (add)
                    {
                        result.Add(x);
                    }
                }
                if (result.Count > 0 & soloMostrarFormacionesVigentes)
                {
                    // Keeps the latest record for each pair of worker and training. A worker with
                    // two different trainings therefore keeps two rows.
                    result = result.GroupBy(x => new { x.Trabajador, x.FormacionComplementaria }).ToDictionary(x => x.Key, x => x.ToList())
                        .Select(v => v.Value.MaxBy(x => x.Fecha)).ToList();
                }
            }
            result2 = result.ProjectedAsCollection<FormacionComplementariaTrabajador, FormacionComplementariaTrabajadorDto>();
            if (result2 != null && result2.Count > 0)
            {
                // FechaAlta comes from the caller's listing rows, matched by worker id, not from
                // the stored worker.
                foreach (FormacionComplementariaTrabajadorDto item in result2)
                {
                    if (item.Trabajador != null)
                    {
                        var tlistado = trabajadores.FirstOrDefault(x => x.Id == item.Trabajador.Id);
                        if (tlistado != null)
                        {
                            item.FechaAlta = tlistado.FechaAlta;
                        }
                    }
                }
            }

            return result2;
        }

        /// <summary>
        /// Asigna una formación sobre un conjunto de trabajadores a una fecha determinada
        /// </summary>
        /// <param name="trabajadoresSelected">Conjunto de trabajadores</param>
        /// <param name="fechaFormacion">Fecha de la formación</param>
        /// <param name="formacion">Formación asignada</param>
        public void AsignarFormacionTrabajadores(List<TrabajadorListadoDto> trabajadoresSelected,
                                                 DateTime fechaFormacion,
                                                 FormacionComplementariaDto formacion)
        {
            foreach (var t in trabajadoresSelected)
            {
                // Other trainings and records without a worker do not affect the check for this
                // worker.
                var existAsignadasAVigentes = RepositoryFactory
                    .GetAll<FormacionComplementariaTrabajador>()
                    .Where(x => x.Trabajador != null
                                && x.Trabajador.Id == t.Id
                                && x.FormacionComplementaria != null
                                && x.FormacionComplementaria.Id == formacion.Id).ToList();
                if (existAsignadasAVigentes.Count != 0)
                {
                    // A worker is skipped only when they already have this training dated after
                    // the end of the given day. An existing record on the same day or earlier does
                    // not stop a new one. For example, an existing record at 18:00 on the same day
                    // as an assignment at 00:00 is not later than the end of that day, so the new
                    // record is still added.
                    if (existAsignadasAVigentes.Any(x => x.Fecha > fechaFormacion.EndOfDay()))
                    {
                        continue;
                    }
                }
                // Each worker gets a new record rather than an update of an earlier one.
                var entity = new FormacionComplementariaTrabajador();
                entity.Trabajador = RepositoryFactory.GetById<Trabajador>(t.Id);
                entity.Fecha = fechaFormacion;
                entity.FormacionComplementaria = RepositoryFactory.GetById<FormacionComplementaria>(formacion.Id);
                // Each worker's record is saved on its own call inside the loop.
                RepositoryFactory.SaveOrUpdate(entity);
            }
        }
        #endregion
        #region CRUD
        /// <summary>
        ///     Permiso para crear, modificar o eliminar las entidades.
        /// </summary>
        protected override string CrudPermission => "CrudFormacionComplementaria".ToString();

        /// <summary>
        ///     Permiso para acceder a las entidades.
        /// </summary>
        protected override string ReadPermission => "AccesoFormacionComplementaria".ToString();

        #endregion
    }
}
