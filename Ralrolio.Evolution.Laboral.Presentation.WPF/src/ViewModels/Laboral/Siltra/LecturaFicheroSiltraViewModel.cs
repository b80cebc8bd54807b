/*
 * Base for screens that read SILTRA's files of one type TDto. OnInitialize loads the senders and
 * selects the first. The sender setter reads that sender's folder through LecturaFicheroHelper
 * into FicherosDirectorio, whose setter calls CambiaFicherosDirectorio; by default that hook
 * copies the whole set into Ficheros through ActualizarLista. Derived screens supply
 * GetStartElementName and the helper, and override the virtual hooks to filter the list or react
 * to the chosen file. LecturaFicheroHelper must be assigned before a sender with a match is
 * chosen, since the sender setter calls it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Core;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    /// <summary>
    /// Lists the files SILTRA leaves in the chosen sender's folder for one root element, as the
    /// screen's helper reads them; the screen filters them into Ficheros.
    /// </summary>
    public abstract class LecturaFicheroSiltraViewModel<TDto> : ToolbarEmptyViewModel where TDto : BaseDto
    {
        private int? autorizadoSistemaRedId;
        private ObservableCollection<TDto> ficherosDirectorio;
        private ObservableCollection<TDto> ficheros;
        private TDto ficheroSeleccionado;

        protected LecturaFicheroSiltraViewModel(ILecturaFicheroSiltraService lecturaFicheroSiltraService)
        {
            LecturaFicheroSiltraService = lecturaFicheroSiltraService;
            // The bases service comes from the container rather than the constructor and is
            // offered to derived screens.
            FicheroBaseService = ContainerBootstrapper.Resolve<IFicheroBasesService>();
        }

        protected ILecturaFicheroSiltraService LecturaFicheroSiltraService { get; private set; }

        protected IFicheroBasesService FicheroBaseService { get; private set; }

        /// <summary>
        /// Never assigned in this class; derived screens assign it.
        /// </summary>
        protected LecturaFicheroSiltraHelper LecturaFicheroHelper { get; set; }

        public IList<AutorizadoSistemaRedDto> AutorizadosSistemaRed { get; private set; }

        /// <summary>
        /// Choosing another sender reads its folder again.
        /// </summary>
        public int? AutorizadoSistemaRedId
        {
            get { return autorizadoSistemaRedId; }
            set
            {
                // Setting the same id again returns early, so the folder is not read again.
                if (autorizadoSistemaRedId == value) return;
                autorizadoSistemaRedId = value;
                NotifyOfPropertyChange(() => AutorizadoSistemaRedId);
                // A null id, or one not found in AutorizadosSistemaRed, leaves FicherosDirectorio
                // null.
                var autorizado = value.HasValue ? AutorizadosSistemaRed.FirstOrDefault(x => x.Id == value.Value) : null;
                FicherosDirectorio = autorizado == null ? null
                    : RunWithLoading(() => LecturaFicheroHelper.ObtenerFicheros<TDto>(autorizado, GetStartElementName()), SplashScreenLock.Full);
            }
        }

        /// <summary>
        /// Every file of the folder; Ficheros holds those the screen shows.
        /// </summary>
        public ObservableCollection<TDto> FicherosDirectorio
        {
            get { return ficherosDirectorio; }
            set
            {
                ficherosDirectorio = value;
                NotifyOfPropertyChange(() => FicherosDirectorio);
                // Runs on every assignment, null included, so Ficheros always follows the folder
                // contents.
                CambiaFicherosDirectorio();
            }
        }

        public ObservableCollection<TDto> Ficheros
        {
            get { return ficheros; }
            set
            {
                ficheros = value;
                NotifyOfPropertyChange(() => Ficheros);
            }
        }

        public TDto FicheroSeleccionado
        {
            get { return ficheroSeleccionado; }
            set
            {
                // Choosing the same file again neither notifies nor calls the hook.
                if (ficheroSeleccionado == value) return;
                ficheroSeleccionado = value;
                NotifyOfPropertyChange(() => FicheroSeleccionado);
                CambiaFicheroSeleccionado();
            }
        }

        /// <summary>
        /// The root element of the files the screen reads.
        /// </summary>
        protected abstract string GetStartElementName();

        protected virtual void CambiaFicherosDirectorio()
        {
            ActualizarLista();
        }

        protected virtual void ActualizarLista()
        {
            // With no filtering, Ficheros and FicherosDirectorio refer to the same collection
            // instance.
            Ficheros = FicherosDirectorio;
        }

        protected virtual void CambiaFicheroSeleccionado()
        {
        }

        /// <summary>
        /// Reads the senders and lists the folder of the first one.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            AutorizadosSistemaRed = LecturaFicheroSiltraService.GetAutorizadosSistemaRed();
            NotifyOfPropertyChange(() => AutorizadosSistemaRed);
            // With no senders, the id stays null and no folder is read. Otherwise the first
            // sender's folder is read at once.
            AutorizadoSistemaRedId = AutorizadosSistemaRed != null && AutorizadosSistemaRed.Count > 0 ? (int?)AutorizadosSistemaRed[0].Id : null;
        }
    }
}
