using System;
using System.ComponentModel;
using System.IO;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The screen of one tax return (form): the declared return next to the one calculated from
    /// the payroll, for a year and period. It prints, exports, moves the calculation into the
    /// return and writes the electronic file in the return's folder (GetDirectory, GetNombreFichero),
    /// and keeps the stage the return reached (Estado).
    /// </summary>
    public abstract class BaseModeloViewModel<TDto> : DXDockingScreen where TDto : DeclaracionDto
    {
        private TDto declarado;
        private TDto calculado;

        protected BaseModeloViewModel()
        {
        }

        protected BaseModeloViewModel(IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, TDto modeloDeclarado, TDto modeloCalculado,
            IEventAggregator eventAggregator, int ejercicio, string periodo)
        {
            DeclaracionService = declaracionService;
            AsesorDeskService = asesorDeskService;
            EventAggregator = eventAggregator;
            Ejercicio = ejercicio;
            Periodo = periodo;
            Calculado = modeloCalculado;
            Declarado = modeloDeclarado;
            DisplayName = GetDisplayName(modeloDeclarado, ejercicio, periodo);
        }

        protected IDeclaracionService DeclaracionService { get; set; }

        protected IAsesorDeskService AsesorDeskService { get; set; }

        protected IEventAggregator EventAggregator { get; set; }

        public int Ejercicio { get; set; }

        public string Periodo { get; set; }

        /// <summary>
        /// Set once the screen has saved the declared return, so that the caller recalculates.
        /// </summary>
        public bool HayCambios { get; protected set; }

        public TDto Declarado
        {
            get { return declarado; }
            set
            {
                declarado = value;
                NotifyOfPropertyChange(() => Declarado);
            }
        }

        public TDto Calculado
        {
            get { return calculado; }
            set
            {
                calculado = value;
                NotifyOfPropertyChange(() => Calculado);
            }
        }

        /// <summary>
        /// Called with the return when one of its totals changes, and when it is marked as a
        /// substitute return (Sustitutiva); set by the screen.
        /// </summary>
        protected Action<object> TotalesChanged { get; set; }

        protected Action<object> SustitutivaChanged { get; set; }

        /// <summary>
        /// The report folder of the preferences, under which each form has its folder.
        /// </summary>
        public string Root
        {
            get { return ContainerBootstrapper.Resolve<IPreferenciaService>().GetPreferenciasComun().RutaInformes; }
        }

        public abstract string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo);

        public abstract string GetDirectory();

        public abstract string GetNombreFichero();

        protected abstract void AbrirPaginaPresentacion();

        public virtual void RunImprimir()
        {
        }

        public virtual void RunExportData()
        {
        }

        public virtual void TraspasarDatosIdentificativos()
        {
        }

        public virtual void TraspasarCalculos()
        {
        }

        protected virtual bool OthersValidatesGeneracionFicheroTelematico()
        {
            return true;
        }

        /// <summary>
        /// Follows the changes of the return shown: its Sustitutiva flag and its other values.
        /// </summary>
        protected void InitializeModelo()
        {
            if (Declarado == null) return;
            Declarado.PropertyChanged -= OnModeloPropertyChanged;
            Declarado.PropertyChanged += OnModeloPropertyChanged;
        }

        private void OnModeloPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var action = e.PropertyName == "Sustitutiva" ? SustitutivaChanged : TotalesChanged;
            action?.Invoke(sender);
        }

        /// <summary>
        /// The return's folder, created when missing.
        /// </summary>
        public string GetOrCreateDirectory()
        {
            var directory = GetDirectory();
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Saves the return as calculated and declared (stage CD).
        /// </summary>
        protected void SaveDeclacionEstadoCD()
        {
            Declarado.Estado = Declarado.Estado ?? new EstadoDeclaracionDto();
            Declarado.Estado.CD = true;
            Declarado.Estado.CD_Fecha = DateTime.Now;
            DeclaracionService.SaveOrUpdate(Declarado);
            HayCambios = true;
        }

        public void Imprimir()
        {
            RunWithLoading(RunImprimir);
        }

        public override void ExportXML()
        {
            RunWithLoading(RunExportData);
        }

        public void ClickAbrirPaginaPresentacion()
        {
            AbrirPaginaPresentacion();
        }

        /// <summary>
        /// Writes the electronic file of the return in its folder and checks it; the return
        /// reaches stage FT.
        /// </summary>
        public string GenerarFicheroTelematico()
        {
            if (!OthersValidatesGeneracionFicheroTelematico()) return null;
            var path = Path.Combine(GetOrCreateDirectory(), GetNombreFichero());
            File.WriteAllText(path, DeclaracionService.GetFicheroTelematico(Declarado));
            var errores = DeclaracionService.ValidateFicheroTelematico(path, Declarado);
            if (!string.IsNullOrEmpty(errores))
            {
                DisplayMessagesHelper.ShowMessageBoxValidation(errores);
                return null;
            }
            Declarado.Estado = Declarado.Estado ?? new EstadoDeclaracionDto();
            Declarado.Estado.FT = true;
            DeclaracionService.SaveOrUpdate(Declarado);
            HayCambios = true;
            return path;
        }

        /// <summary>
        /// Writes the electronic file and presents it to the tax agency.
        /// </summary>
        public virtual void ClickEnvioTelematicoDirecto()
        {
            var path = GenerarFicheroTelematico();
            if (path == null) return;
            DeclaracionService.PresentationFicheroTelematico(path, Declarado);
        }
    }
}
