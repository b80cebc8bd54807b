/*
 * Contract for accounting entries produced from payroll. It covers entry templates (designs), the
 * salary-concept list, per-company link parametrisation and the yearly history from which entry
 * files are built. Generation takes a history selection and four flags choosing which payroll
 * kinds are included: calculated back pay, settlement, regular payroll and extra pay.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables
{
    public interface IAsientoContableLaboralService : ITransientDependency, IDbContextScoped
    {
        IList<PlantillaEnlaceContableDto> GetAllDisenyos();
        PlantillaEnlaceContableDto GuardarDisenyo(PlantillaEnlaceContableDto disenyo);
        /// <summary>
        /// Builds a new template DTO from a description and the id of an existing base template.
        /// </summary>
        PlantillaEnlaceContableDto CreateDisenyoDto(string descripcion, int idPlantillaBase);

        ObservableCollection<ConceptoSalarialEnlaceContableListDto> GetConceptosSalarialesList();

        IList<EmpresaEnlaceContableDto> GetParametrizacionEnlacesContables();
        
        IList<EmpresaEnlaceContableDto> GuardarParametrizacionEnlacesContables(IList<EmpresaEnlaceContableDto> parametrizaciones);

        IList<HistoricoAsientoContableDto> GetAllHistorico(int ejercicio);
        /// <summary>
        /// Writes the entry file under ruta and returns a list of integers.
        /// GenerarDatosFicheroAsientos takes the same history and flags but returns the data as a
        /// DTO instead.
        /// </summary>
        IList<int> GenerarFicheroAsientos(string ruta, IList<HistoricoAsientoContableDto> historico,
                                              bool IncluirAtrasoCalculado, bool IncluirFiniquito, bool IncluirNomina, bool IncluirPagaExtra);

        /// <summary>
        /// Returns centre names as strings; one overload works from parametrisations and the other
        /// from history rows.
        /// </summary>
        IList<string> CentrosSinActividadEconomica(IList<EmpresaEnlaceContableDto> parametrizaciones);

        IList<string> CentrosSinActividadEconomicaHistorico(IList<HistoricoAsientoContableDto> empresas);

        DatosFicheroAsientoContableDto GenerarDatosFicheroAsientos(IList<Ralrolio.Evolution.Application.Dto.Asientos.HistoricoAsientoContableDto> historico, bool IncluirAtrasoCalculado, bool IncluirFiniquito, bool IncluirNomina, bool IncluirPagaExtra);

        IList<PlantillaEnlaceContableListDto> GetAllDisenyosListDto();

        /// <summary>
        /// File extension is chosen per link type.
        /// </summary>
        string GetExtensionFicheroEnlaceContable(TipoEnlaceContableEnum tipo);

        /// <summary>
        /// Derives link types from a history selection; the company link list is optional.
        /// </summary>
        IList<TipoEnlaceContableEnum> GetTiposEnlaceContables(IList<HistoricoAsientoContableDto> historico, IList<EmpresaEnlaceContable> empresasEnlaceContable = null);
    }
}
