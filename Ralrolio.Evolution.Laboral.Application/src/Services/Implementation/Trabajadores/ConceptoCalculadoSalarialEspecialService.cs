/*
 * Returns the master salary concepts whose calculated-concept type is any member of
 * TipoConceptoCalculadoSalarialEnum, as a DTO collection sorted by code. The one public method
 * builds the type list from the enum, queries the injected repository factory through a
 * specification, filters and maps the rows, then wraps them in an observable collection.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public class ConceptoCalculadoSalarialEspecialService : IConceptoCalculadoSalarialEspecialService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        #region Atributos
        private IRepositoryFactory repositoryFactory;
        #endregion

        #region Propiedades
        private IRepositoryFactory RepositoryFactory
        {
            get { return repositoryFactory; }
            set { repositoryFactory = value; }
        }
        #endregion

        #region Constructor
        public ConceptoCalculadoSalarialEspecialService(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }
        #endregion

        #region Funciones Publicas
        /// <summary>
        /// Obtener conceptos salariales calculados
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ConceptoSalarialDto> ObtenerConceptosCalculados()
        {
            // Takes every value declared in the enum and turns each into its underlying int, so
            // adding a member to the enum widens the query with no other change here; the list
            // holds one entry per declared member.
            IList<int> tiposConceptosCalculados = ((TipoConceptoCalculadoSalarialEnum[])Enum.GetValues(typeof(TipoConceptoCalculadoSalarialEnum))).ToList().Cast<TipoConceptoCalculadoSalarialEnum>().ToList().Select(x => (int)x).ToList();
            
            // Only entities with EsMaestro set pass the filter, so concepts that match the types
            // but are not master records are dropped before being mapped into ConceptoSalarialDto.
            var list = this.RepositoryFactory.GetAllMatching(ConceptoSalarialSpecification.GetConceptosCalculados(tiposConceptosCalculados)).Where(x => x.EsMaestro).ProjectedAsCollection<ConceptoSalarial, ConceptoSalarialDto>();
            // Sorted ascending by Codigo before being copied into a new observable collection.
            return new ObservableCollection<ConceptoSalarialDto>(list.OrderBy(x => x.Codigo));
        }
        #endregion
    }
}
