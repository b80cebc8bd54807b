using AutoMapper;
using FluentValidation;
using Unity;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    /// <summary>
    /// Implementación del servicio de Contratos de Trabajo
    /// </summary>
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Constructor y Dependencias

        /// <summary>Constructor del servicio con inyección de las dependencias</summary>
        public ContratoTrabajoService(IEmpresaLaboralService empresaLaboralService, ITrabajadorService trabajadorService)
        {
            // The company and worker services come in through the constructor, while the
            // repository factory and type adapter are set afterwards by Unity through their
            // [Dependency] properties, so those two are still null while the constructor runs and
            // must not be used here.
            EmpresaLaboralService = empresaLaboralService;
            TrabajadorService = trabajadorService;


        }

        /// <summary>El repositorio factory es utilizado para poder acceder a los repositorios de datos definidos en la aplicación</summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>El adaptador de tipos se utiliza para realizar las conversiones entre entidades y DTOs
        /// <remarks>En un DTO de salida, es importante que no devuelva ningún tipo de referencia cíclica</remarks></summary>
        [Dependency]
        public ITypeAdapter TypeAdapter { get; set; }
        /// <summary>
        /// Kept private so the company service is reachable only from the contract operations in
        /// the other parts of this partial class; it is assigned once in the constructor.
        /// </summary>
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        /// <summary>
        /// The signature image of the company, as the company service keeps it.
        /// </summary>
        public FileDto GetFirmaEmpresa(string cifEmpresa)
        {
            return EmpresaLaboralService.GetFirmaEmpresa(cifEmpresa);
        }

        /// <summary>
        /// Like the company service, this is set only by the constructor and keeps the worker
        /// service instance that the container injected for this transient, database-scoped
        /// service.
        /// </summary>
        private ITrabajadorService TrabajadorService { get; set; }



        #endregion

    }
}
