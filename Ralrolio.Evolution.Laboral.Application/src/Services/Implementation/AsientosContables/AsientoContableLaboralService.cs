/*
 * Manages accounting link templates (PlantillaEnlaceContable) for payroll. It lists them, saves
 * one from a DTO together with its accounts and each account's salary concepts, builds an unsaved
 * copy of an existing template under a new description, and lists salary concepts. Every template
 * DTO it returns goes through RellenarDisenyoDtoCamposAux, which fills display-only fields from a
 * lazily loaded master concept list. RepositoryFactory and TypeAdapter are set by property
 * injection after construction, so the constructor cannot use them, and the cached lists stay for
 * the lifetime of the service instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Authentication;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Asientos;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Caliburn.Micro;
using Unity;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsientosContables
{
    public partial class AsientoContableLaboralService : IAsientoContableLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Atributos
        private ObservableCollection<ConceptoSalarialListDto> conceptos;
        private ObservableCollection<ConceptoSalarialListDto> Conceptos
        {
            // Loaded once from ConvenioService on first read and reused afterwards; assigning null
            // through the setter makes the next read load the list again.
            get { return conceptos ?? (conceptos = new ObservableCollection<ConceptoSalarialListDto>(ConvenioService.GetConceptosSalarialesMaestroList(null))); }
            set { conceptos = value; }
        }

        private IList<ConceptoSalarial> conceptosMaestros;
        private IList<ConceptoSalarial> ConceptosMaestros
        {
            // Same lazy pattern: GetMaestros runs only on the first read, or on the first read
            // after the setter is given null.
            get { return conceptosMaestros ?? (conceptosMaestros = GetMaestros()); }
            set { conceptosMaestros = value; }
        }

        private IAuthorizationManager AuthorizationManager
        {
            get
            {
                // Resolved from the container on every read rather than cached in a field.
                return ContainerBootstrapper.Resolve<IAuthorizationManager>();
            }
        }

        private string Mascara
        {
            get
            {
                // .NET custom numeric format: the '#' digits add no padding, and "0.00" forces at
                // least one integer digit and exactly two decimals, so 5 formats as "5.00" and 0.5
                // as "0.50".
                return "################################0.00";
            }
        }

        private PlantillaEnlaceContable plantillaEstandar;
        private PlantillaEnlaceContable PlantillaEstandar
        {
            // Picks the first template flagged ConfiguracionEstandar. If none exists, null is
            // stored, so the query runs again on every read.
            get { return plantillaEstandar ?? (plantillaEstandar = RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(d => d.ConfiguracionEstandar).FirstOrDefault()); }
        }

        /// <summary>
        /// Filled by Unity after the constructor runs, so it is only usable from method calls.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory { get; set; }
        [Dependency]
        public ITypeAdapter TypeAdapter { get; set; }

        private IConvenioService ConvenioService { set; get; }

        #endregion

        #region Constructor

        public AsientoContableLaboralService(IConvenioService convenioService)
        {
            ConvenioService = convenioService;
        }

        #endregion

        #region Disenos
        public IList<PlantillaEnlaceContableDto> GetAllDisenyos()
        {
            // The templates are materialized before projection so that each DTO can then be
            // enriched in memory.
            var disenyos = RepositoryFactory.GetAll<PlantillaEnlaceContable>().ToList();
            var disenyosDto = disenyos.ProjectedAsCollection<PlantillaEnlaceContable, PlantillaEnlaceContableDto>(TypeAdapter).ToList();
            foreach (var disenyo in disenyosDto)
            {
                RellenarDisenyoDtoCamposAux(disenyo);
            }
            return disenyosDto;
        }

        public PlantillaEnlaceContableDto GuardarDisenyo(PlantillaEnlaceContableDto disenyo)
        {
            PlantillaEnlaceContable disenyoEntity = null;
            // IsNew decides between creating a fresh entity and loading the stored one by Id.
            if (disenyo.IsNew)
            {
                disenyoEntity = new PlantillaEnlaceContable();
            }
            else
            {
                disenyoEntity =
                    RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(d => d.Id == disenyo.Id).FirstOrDefault();
            }

            disenyoEntity = disenyoEntity.CopyPropertyValuesFromDto(disenyo);
            // A null Cuentas list leaves the stored accounts untouched. A non-null list replaces
            // them, so an account missing from the DTO is removed. For example, if the stored
            // template has A and B and the DTO sends B and a new C, the result is B updated plus
            // C.
            if (disenyo.Cuentas != null)
            {
                disenyoEntity.Cuentas.Clear();
                foreach (var cuentaDto in disenyo.Cuentas)
                {
                    CuentaContableLaboral cuenta = null;
                    if (cuentaDto.IsNew)
                    {
                        cuenta = new CuentaContableLaboral();
                        cuenta = cuenta.CopyPropertyValuesFromDto(cuentaDto);
                        disenyoEntity.Cuentas.Add(cuenta);
                    }
                    else
                    {
                        // An existing account whose Id is not found is silently left out of the
                        // rebuilt collection.
                        cuenta = RepositoryFactory.GetById<CuentaContableLaboral>(cuentaDto.Id);
                        if (cuenta != null)
                        {
                            cuenta = cuenta.CopyPropertyValuesFromDto(cuentaDto);
                            disenyoEntity.Cuentas.Add(cuenta);
                        }
                    }
                    // When an existing account was not found, cuenta is still null here, so the
                    // Conceptos list on that DTO is skipped.
                    if (cuenta != null && cuentaDto.Conceptos != null)
                    {
                        // Same replace semantics one level down: concepts not present in the DTO
                        // are dropped from this account, and a non-new concept whose Id is not
                        // found is skipped.
                        cuenta.Conceptos.Clear();
                        foreach (var conceptoDto in cuentaDto.Conceptos)
                        {
                            ConceptoSalarialCuentaContable concepto = null;
                            if (conceptoDto.IsNew)
                            {
                                concepto = new ConceptoSalarialCuentaContable();
                                concepto = concepto.CopyPropertyValuesFromDto(conceptoDto);
                                cuenta.Conceptos.Add(concepto);
                            }
                            else
                            {
                                concepto = RepositoryFactory.GetById<ConceptoSalarialCuentaContable>(conceptoDto.Id);
                                if (concepto != null)
                                {
                                    concepto = concepto.CopyPropertyValuesFromDto(conceptoDto);
                                    cuenta.Conceptos.Add(concepto);
                                }
                            }
                        }
                    }
                }
            }

            // The whole graph is attached before a single save. The response is then projected
            // from the entity rather than echoed from the input DTO.
            RepositoryFactory.SaveOrUpdate(disenyoEntity);
            var disenyoDto = disenyoEntity.ProjectedAs<PlantillaEnlaceContableDto>(TypeAdapter);
            RellenarDisenyoDtoCamposAux(disenyoDto);
            return disenyoDto;
        }

        public PlantillaEnlaceContableDto CreateDisenyoDto(string descripcion, int idPlantillaBase)
        {
            // The new description must not match any existing template; this check runs before the
            // base template is looked up.
            var config = RepositoryFactory.GetAll<PlantillaEnlaceContable>().FirstOrDefault(d => d.Descripcion.Equals(descripcion));
            if (config != null)
                throw new Exception("Este nombre ya está en uso.");

            var disenyoOriginal = RepositoryFactory.GetAll<PlantillaEnlaceContable>().FirstOrDefault(d => d.Id == idPlantillaBase);

            PlantillaEnlaceContableDto disenyo = null;
            if (disenyoOriginal == null)
                throw new Exception("Seleccione una plantilla para copiar.");

            // The clone carries the new description but is not saved here; only GuardarDisenyo
            // calls SaveOrUpdate.
            var disenyoCopia = disenyoOriginal.Clone(descripcion);

            disenyo = disenyoCopia.ProjectedAs<PlantillaEnlaceContableDto>(TypeAdapter);
            RellenarDisenyoDtoCamposAux(disenyo);

            return disenyo;
        }

        private void RellenarDisenyoDtoCamposAux(PlantillaEnlaceContableDto plantillaDto)
        {
            foreach (var cuenta in plantillaDto.Cuentas)
            {
                foreach (var conceptoDto in cuenta.Conceptos)
                {
                    // Display names are matched by Codigo against the master list, taking the
                    // first match. A code with no master entry gets an empty name instead of an
                    // exception.
                    var concepto = ConceptosMaestros.Where(c => c.Codigo == conceptoDto.ConceptoSalarialCodigo).FirstOrDefault();
                    conceptoDto.ConceptoSalarialNombre = concepto == null ? string.Empty : concepto.ToString();
                    // Each concept DTO also gets its parent account number copied onto it, so it
                    // can be shown without its account.
                    conceptoDto.CuentaContableLaboral = cuenta.Cuenta;
                }
            }
        }
        #endregion



        public ObservableCollection<ConceptoSalarialEnlaceContableListDto> GetConceptosSalarialesList()
        {
            var result = new ObservableCollection<ConceptoSalarialEnlaceContableListDto>();
            foreach (var concepto in Conceptos)
            {
                // Copies only Id, Descripcion and Codigo. Each call builds a new collection, but
                // it reads from the cached Conceptos list, so later changes to the source are not
                // seen until that cache is reset.
                result.Add(new ConceptoSalarialEnlaceContableListDto { Id = concepto.Id, Descripcion = concepto.Descripcion, Codigo = concepto.Codigo });
            }

            return result;
        }

    }

}
