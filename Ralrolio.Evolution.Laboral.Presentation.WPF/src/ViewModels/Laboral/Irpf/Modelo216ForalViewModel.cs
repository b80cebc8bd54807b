/*
 * Handles a Modelo 216 declaration for the foral offices of Álava, Navarra and Gipuzkoa, chosen by
 * the exact DTO type passed as the generic argument. BaseModeloViewModel runs the common workflow
 * from the declared and calculated DTOs. This class sets a provisional title in the constructor
 * and picks the storage folder, a province-tagged file name and the filing page. It can also open
 * the list of calculated accumulations in a modal dialog.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using System.IO;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Domain.Entities.Declaraciones;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
    using Caliburn.Micro;
    using DTDeclaraciones = Ralrolio.Evolution.Domain.Entities.Declaraciones;

    public class Modelo216ForalViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo216AlavaViewModel
        where TDto : Modelo216Dto, new()
    {
        public Modelo216ForalViewModel(IEmpresaLaboralService empresaLaboralService, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, IEventAggregator eventAggregator, TDto modeloDeclarado, TDto modeloCalculado, int ejercicio, string periodo)
            : base(declaracionService, asesorDeskService, modeloDeclarado, modeloCalculado, eventAggregator, ejercicio, periodo)
        {
            EmpresaLaboralService = empresaLaboralService;
            // Sets a title right away from the exercise and period only, then raises the change
            // notification so a bound window shows it before any later title change.
            DisplayName = $"{Labels.Ejercicio} {ejercicio}, {Labels.Periodo} {periodo}";
            NotifyOfPropertyChange(() => DisplayName);
        }

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        public override string GetDirectory()
        {
            // All Modelo 216 files share Root\AEAT\216\<ejercicio>; province and taxpayer are told
            // apart by the file name.
            return Path.Combine(Root, @"AEAT\216\", Ejercicio.ToString());
        }

        public override string GetNombreFichero()
        {
            if (typeof(TDto) == typeof(Modelo216AlavaDto))
            {
                // The province tag becomes the extension: NifCif "X", code "1T", exercise E gives
                // X_1T_E.216Alava.
                return $"{Declarado.NifCif}_{Declarado.Periodo.Codigo}_{Declarado.Ejercicio}.{"216Alava"}";
            }
            else if (typeof(TDto) == typeof(Modelo216NavarraDto))
            {
                return $"{Declarado.NifCif}_{Declarado.Periodo.Codigo}_{Declarado.Ejercicio}.{"216Navarra"}";
            }
            else if (typeof(TDto) == typeof(Modelo216GuipuzcoaDto))
            {
                return $"{Declarado.NifCif}_{Declarado.Periodo.Codigo}_{Declarado.Ejercicio}.{"216Guipuzcoa"}";
            }

            // Unlike the 111 view models, an unknown DTO type gives an empty string instead of an
            // exception, so callers get no file name rather than a failure.
            return string.Empty;
        }

        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            // Full title with surname and name, in contrast to the shorter title set in the
            // constructor.
            return $"{modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre}, {Labels.Ejercicio} {ejercicio}, {Labels.Periodo} {periodo}";
        }

        public void ClickAcumuladosCalculados(string modulo)
        {
            // Builds the 216 list view model from the calculated model. The `as` cast yields null,
            // not an exception, if Calculado is not a Modelo216Dto. The modulo argument passes
            // straight through.
            ListadoModelo216ViewModel listadoModeloViewModel = new ListadoModelo216ViewModel(DeclaracionService, EmpresaLaboralService, Calculado as Modelo216Dto, modulo);
            // The window manager is resolved from the container at call time. ShowDialog keeps the
            // dialog modal until the user closes it.
            ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(listadoModeloViewModel);
        }

        protected override void AbrirPaginaPresentacion()
        {
            // Each of the three province DTOs opens its own online login page through
            // Process.Start; any other DTO type opens nothing.
            if (typeof(TDto) == typeof(Modelo216AlavaDto))
            {
                System.Diagnostics.Process.Start("https://e-s.araba.eus/wps/portal/iniciarSesion_es");
            }
            else if (typeof(TDto) == typeof(Modelo216NavarraDto))
            {
                System.Diagnostics.Process.Start("https://car.navarra.es/CAR/PreLoginCert.aspx?id=1&referrer=https%3a%2f%2fhacienda.navarra.es%2fdistribuidor%2ffrmdt.aspx%3fFamilia%3dRET&serviceDescription=Distribuidor+de+aplicaciones+telem%u00e1ticas&ShowCredentials=&SkipRepInfo=");
            }
            else if (typeof(TDto) == typeof(Modelo216GuipuzcoaDto))
            {
                System.Diagnostics.Process.Start("https://zergabidea.gipuzkoa.eus/WAS/HACI/HGFZergaBideaWEB/login?locale=es_ES&modeloParam=216");
            }
        }
    }
}
