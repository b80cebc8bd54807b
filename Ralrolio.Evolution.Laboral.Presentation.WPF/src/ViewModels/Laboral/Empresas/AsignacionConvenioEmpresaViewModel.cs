/*
 * Loads the agreements and the companies with their centres once, in the constructor, and lets the
 * user pick an agreement and tick centres. Asignar builds a filtered copy of the ticked companies
 * and centres, hands it with the agreement to the agreement service, and then shows a success
 * message.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// Gives a master agreement to the centres ticked in the companies' list (menu
    /// "AsignacionConvenioEmpresa"): each centre gets its own copy of it.
    /// </summary>
    [AccessPermissionRestriction("AccesoAsignacionConvenioEmpresa")]
    public class AsignacionConvenioEmpresaViewModel : DXDockingScreen
    {
        public AsignacionConvenioEmpresaViewModel(IConvenioService convenioService, IListadoService listadoService)
        {
            ConvenioService = convenioService;
            // Both lists are read synchronously when the screen is built and are never refreshed.
            Convenios = convenioService.GetAll();
            Empresas = listadoService.GetEmpresasCentros();
        }

        private IConvenioService ConvenioService { get; set; }

        public IList<ConvenioListDto> Convenios { get; private set; }

        public ConvenioListDto SelectedConvenio { get; set; }

        public IList<EmpresaLaboralListadoDto> Empresas { get; private set; }

        /// <summary>
        /// The companies with a ticked centre, each with its ticked centres only.
        /// </summary>
        public List<EmpresaLaboralListadoDto> EmpresasSeleccionadas()
        {
            // Builds new DTOs holding only Id, CodigoEmpresa and the ticked centres, leaving the
            // loaded list untouched. For example, a company with centre A ticked and centre B not
            // gives one entry holding A, and a company with nothing ticked is left out.
            return Empresas.Where(e => e.Centros.Any(c => c.IsSelected)).Select(e => new EmpresaLaboralListadoDto
            {
                Id = e.Id,
                CodigoEmpresa = e.CodigoEmpresa,
                Centros = new ObservableCollection<CentroListadoDto>(e.Centros.Where(c => c.IsSelected))
            }).ToList();
        }

        public void Asignar()
        {
            var empresas = EmpresasSeleccionadas();
            // With no agreement chosen or no centre ticked, the method returns without any
            // message.
            if (SelectedConvenio == null || empresas.Count == 0)
                return;
            RunWithLoading(() => ConvenioService.AsignarConvenioAEmpresas(SelectedConvenio, empresas));
            // The success text is looked up by its label key.
            DisplayMessagesHelper.ShowMessageBox(string.Empty, ResourceProviderFactory.TranslateLabel("ProcesoRealizadoConExito"));
        }
    }
}
