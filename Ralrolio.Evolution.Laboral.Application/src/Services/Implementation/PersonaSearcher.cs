/*
 * Finds every person or company registered under one tax identifier. It gathers companies from the
 * company service, representatives from company records and workers from worker records. The three
 * lists are converted to DTOs through the type adapter and returned together in one result. The
 * exclusion id is passed on to the company and representative lookups, while the worker lookup
 * receives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation {
    public class PersonaSearcher : IPersonaSearcher, IDbContextScoped {
        public PersonaSearcher(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter) {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
        }

        /// <summary>
        /// The company service is resolved from the container each time this property is read, not
        /// supplied through the constructor.
        /// </summary>
        private IEmpresaService EmpresaService =>
            ContainerBootstrapper.Resolve<IEmpresaService>();
        
        private IRepositoryFactory RepositoryFactory { get; set; }

        private ITypeAdapter TypeAdapter { get; set; }

        /// <summary>
        /// Each query is materialized with ToList before projection, so the three lookups run one
        /// after another.
        /// </summary>
        public SearchResultPersona GetPersonasByNifCif(string nifCif, int? idToExclude = null) {
            var empresas = GetEmpresasByNifCif(nifCif, idToExclude);

            var representantes = RepositoryFactory
                .GetAllMatching(EmpresaLaboralSpecification.GetRepresentantesByNifCif(nifCif,
                    idToExclude)).ToList();
            
            var trabajadores = RepositoryFactory
                .GetAllMatching(TrabajadorSpecification.GetTrabajadoresByNifCif(nifCif, null))
                .ToList();

            return new SearchResultPersona {
                Empresas = empresas.ProjectedAsCollection<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa, EmpresaDto>(TypeAdapter),
                Representantes = representantes.ProjectedAsCollection<Persona, PersonaDto>(TypeAdapter),
                Trabajadores = trabajadores.ProjectedAsCollection<Persona, PersonaDto>(TypeAdapter)
            };
        }

        private IList<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa> GetEmpresasByNifCif(string nifCif, int? idToExclude = null) {
            // String.CompareTo compares using the current culture, and a company is kept only when
            // the result is zero.
            var empresas = EmpresaService.Get()
                .Where(C => C.NifCif.CompareTo(nifCif) == 0)
                .ToList();

            return empresas;
        }
    }
}
