/*
 * Drives the form 145 screen, loading workers its own way in place of the inherited loading: the
 * workers of the ticked centres are fetched from the worker service company by company. Consultar
 * reads the forms' data for the ticked workers into Modelos. ClickImprimir asks the declaration
 * service to print them into the folder held in Directorio, which starts as the system temporary
 * folder, and then shows a notification with the returned file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The payer's communication of data (form 145) of the ticked workers: their data read from
    /// their records, and the filled-in forms printed into one PDF in the chosen folder.
    /// </summary>
    [AccessPermissionRestriction("AccesoComunicacionDatosPagadorModelo145")]
    public class ListadoModelo145ViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        private IList<Modelo145Dto> modelos;

        public ListadoModelo145ViewModel(IListadoService listadoService, IDeclaracionService declaracionService, ITrabajadorService trabajadorService)
            : base(listadoService)
        {
            DeclaracionService = declaracionService;
            TrabajadorService = trabajadorService;
            Directorio = Path.GetTempPath();
        }

        private IDeclaracionService DeclaracionService { get; }

        private ITrabajadorService TrabajadorService { get; }

        public string Directorio { get; set; }

        public IList<Modelo145Dto> Modelos
        {
            get => modelos;
            set
            {
                modelos = value;
                NotifyOfPropertyChange(() => Modelos);
            }
        }

        /// <summary>
        /// The current records of the ticked centres' workers, with the towns and the signing
        /// representative the form prints.
        /// </summary>
        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            // Returns an empty list when the worker service has not been assigned yet or no centre
            // is ticked.
            if (TrabajadorService == null || centros.Count == 0) return new List<TrabajadorListadoDto>();
            var ids = centros.Select(c => c.Id).ToList();
            // Only companies owning at least one of the given centres are asked for workers. Each
            // company's workers are then kept only if their IdCentro is among the ticked centres'
            // ids. For example, ticking centres 3 and 7 of one company gives that company's
            // workers whose IdCentro is 3 or 7.
            return Empresas.Where(e => e.Centros != null && e.Centros.Any(centros.Contains))
                .SelectMany(e => TrabajadorService.GetTrabajadoresByEmpresa(e.IdEmpresaOriginal))
                .Where(t => ids.Contains(t.IdCentro)).ToList();
        }

        public void Consultar()
        {
            var trabajadores = Trabajadores.Where(t => t.IsSelected).ToList();
            Modelos = RunWithLoading(() => ListadoService.GetModelos145(trabajadores));
        }

        public void ClickImprimir()
        {
            var trabajadores = Trabajadores.Where(t => t.IsSelected).ToList();
            // When no worker is ticked or the folder does not exist, nothing is printed and no
            // message is shown.
            if (trabajadores.Count == 0 || !Directory.Exists(Directorio)) return;
            string fichero = RunWithLoading(() => DeclaracionService.ImprimirModelo145(trabajadores, Directorio));
            // The returned file name is shown as the notification text and is also passed as its
            // last argument.
            DisplayMessagesHelper.ShowNotificationCustom("Modelo 145", fichero, false, fichero);
        }
    }
}
