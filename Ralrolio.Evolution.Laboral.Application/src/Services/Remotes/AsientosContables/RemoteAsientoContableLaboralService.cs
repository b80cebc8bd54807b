/*
 * Implements IAsientoContableLaboralService by passing every call to the Invoke helper inherited
 * from InvokationService, with a lambda that names the same interface method and captures the
 * caller's arguments. No method here does work of its own. Whatever Invoke returns is handed back
 * unchanged. Behaviour on null, empty or failing input therefore depends entirely on Invoke and on
 * the implementation it applies the lambda to. The class keeps no fields; any state comes from the
 * base class, built from the configuration provider.
 */
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.WCF.Client;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.AsientosContables
{
    public class RemoteAsientoContableLaboralService : InvokationService, IAsientoContableLaboralService
    {
        /// <summary>
        /// The configuration provider goes only to the base constructor; this class stores nothing
        /// itself.
        /// </summary>
        public RemoteAsientoContableLaboralService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public PlantillaEnlaceContableDto CreateDisenyoDto(string descripcion, int idPlantillaBase)
        {
            // The first type argument picks the contract Invoke works against. The second is the
            // result type and must match the return type of the forwarded method.
            return Invoke<IAsientoContableLaboralService, PlantillaEnlaceContableDto>(p => p.CreateDisenyoDto(descripcion, idPlantillaBase));
        }

        public DatosFicheroAsientoContableDto GenerarDatosFicheroAsientos(IList<Ralrolio.Evolution.Application.Dto.Asientos.HistoricoAsientoContableDto> historico, bool IncluirAtrasoCalculado, bool IncluirFiniquito, bool IncluirNomina, bool IncluirPagaExtra)
        {
            // The four booleans are forwarded by position in the same order they arrive, so
            // swapping two of them would silently change which kinds of entries are included.
            return Invoke<IAsientoContableLaboralService, DatosFicheroAsientoContableDto>(p => p.GenerarDatosFicheroAsientos(historico, IncluirAtrasoCalculado, IncluirFiniquito, IncluirNomina, IncluirPagaExtra));
        }

        public IList<PlantillaEnlaceContableDto> GetAllDisenyos()
        {
            return Invoke<IAsientoContableLaboralService, IList<PlantillaEnlaceContableDto>>(p => p.GetAllDisenyos());
        }

        public IList<PlantillaEnlaceContableListDto> GetAllDisenyosListDto()
        {
            return Invoke<IAsientoContableLaboralService, IList<PlantillaEnlaceContableListDto>>(p => p.GetAllDisenyosListDto());
        }

        public IList<HistoricoAsientoContableDto> GetAllHistorico(int ejercicio)
        {
            return Invoke<IAsientoContableLaboralService, IList<HistoricoAsientoContableDto>>(p => p.GetAllHistorico(ejercicio));
        }

        /// <summary>
        /// The ObservableCollection is returned exactly as Invoke yields it; this method adds no
        /// wrapping or copying.
        /// </summary>
        public ObservableCollection<ConceptoSalarialEnlaceContableListDto> GetConceptosSalarialesList()
        {
            return Invoke<IAsientoContableLaboralService, ObservableCollection<ConceptoSalarialEnlaceContableListDto>>(p => p.GetConceptosSalarialesList());
        }

        public string GetExtensionFicheroEnlaceContable(TipoEnlaceContableEnum tipo)
        {
            // The enum value goes through unchanged, and the extension string comes back as the
            // target implementation produces it.
            return Invoke<IAsientoContableLaboralService, string>(p => p.GetExtensionFicheroEnlaceContable(tipo));
        }

        public IList<EmpresaEnlaceContableDto> GetParametrizacionEnlacesContables()
        {
            return Invoke<IAsientoContableLaboralService, IList<EmpresaEnlaceContableDto>>(p => p.GetParametrizacionEnlacesContables());
        }

        public IList<string> CentrosSinActividadEconomica(IList<EmpresaEnlaceContableDto> parametrizaciones)
        {
            // Both CentrosSinActividadEconomica overloads differ only in input: one takes
            // parametrizations, the other historical entries, and each returns the target's list
            // of strings.
            return Invoke<IAsientoContableLaboralService, IList<string>>(p => p.CentrosSinActividadEconomica(parametrizaciones));
        }

        public IList<string> CentrosSinActividadEconomicaHistorico(IList<HistoricoAsientoContableDto> empresas)
        {
            return Invoke<IAsientoContableLaboralService, IList<string>>(p => p.CentrosSinActividadEconomicaHistorico(empresas));
        }

        public IList<TipoEnlaceContableEnum> GetTiposEnlaceContables(IList<HistoricoAsientoContableDto> historico, IList<EmpresaEnlaceContable> empresasEnlaceContable = null)
        {
            // When the caller omits the second list, its null default is captured and forwarded as
            // null, so the target implementation decides what a missing list means.
            return Invoke<IAsientoContableLaboralService, IList<TipoEnlaceContableEnum>>(p => p.GetTiposEnlaceContables(historico, empresasEnlaceContable));
        }

        public PlantillaEnlaceContableDto GuardarDisenyo(PlantillaEnlaceContableDto disenyo)
        {
            return Invoke<IAsientoContableLaboralService, PlantillaEnlaceContableDto>(p => p.GuardarDisenyo(disenyo));
        }

        public IList<EmpresaEnlaceContableDto> GuardarParametrizacionEnlacesContables(IList<EmpresaEnlaceContableDto> parametrizaciones)
        {
            return Invoke<IAsientoContableLaboralService, IList<EmpresaEnlaceContableDto>>(p => p.GuardarParametrizacionEnlacesContables(parametrizaciones));
        }

        public IList<int> GenerarFicheroAsientos(string ruta, IList<HistoricoAsientoContableDto> historico, bool IncluirAtrasoCalculado, bool IncluirFiniquito, bool IncluirNomina, bool IncluirPagaExtra)
        {
            // Same flag order as GenerarDatosFicheroAsientos, with the path added as the first
            // argument; the list of integers comes back unchanged.
            return Invoke<IAsientoContableLaboralService, IList<int>>(p => p.GenerarFicheroAsientos(ruta, historico, IncluirAtrasoCalculado, IncluirFiniquito, IncluirNomina, IncluirPagaExtra));
        }
    }
}
