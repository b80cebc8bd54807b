/*
 * Handles a Modelo 111 declaration for the Bizkaia foral tax office and follows the same pattern
 * as the Álava view model. The base class runs the workflow with the declared and calculated DTOs,
 * the exercise and the period. This class decides the storage folder, the output file name, the
 * window title and the web page opened for filing. File naming and the filing page depend on
 * whether the generic argument is exactly Modelo111VizcayaDto.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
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

    public class Modelo111VizcayaViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo111ViewModel
        where TDto : Modelo111ForalDto, new()
    {
        /// <summary>
        /// The company service is stored locally; the remaining dependencies and both DTOs go to
        /// BaseModeloViewModel.
        /// </summary>
        public Modelo111VizcayaViewModel(IEmpresaLaboralService empresaLaboralService, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, IEventAggregator eventAggregator, TDto modeloDeclarado, TDto modeloCalculado, int ejercicio, string periodo)
            : base(declaracionService, asesorDeskService, modeloDeclarado, modeloCalculado, eventAggregator, ejercicio, periodo)
        {
            EmpresaLaboralService = empresaLaboralService;
        }

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        /// <summary>
        /// Recomputed on each read: GetTranslatedValues builds a fresh dictionary of the
        /// payment-request enum values and their translated texts.
        /// </summary>
        public Dictionary<SolicitudTramitacionPagoEnum, string> SolicitudesTramitacionPago => EnumExtensions.GetTranslatedValues<SolicitudTramitacionPagoEnum>(false);

        public override string GetDirectory()
        {
            var ejercicio = Ejercicio.ToString();
            // Unlike Álava there is no per-taxpayer subfolder, so every declaration of one
            // exercise lands in Root\AEAT\111\<ejercicio>. The file name below is what tells
            // taxpayers apart.
            var path = Path.Combine(Root, @"AEAT\111\", ejercicio);
            return path;
        }

        public override string GetNombreFichero()
        {
            if (typeof(TDto) == typeof(Modelo111VizcayaDto))
            {
                // Joins NIF, period code and exercise with underscores and ends in
                // "_111Vizcaya.txt": NifCif "X", code "1T", exercise E gives
                // X_1T_E_111Vizcaya.txt.
                return $"{Declarado.NifCif}_{Declarado.Periodo.Codigo}_{Declarado.Ejercicio}_{"111Vizcaya.txt"}";
            }

            // Throws for every DTO type other than exactly Modelo111VizcayaDto, including
            // subclasses.
            throw new NotImplementedException();
        }

        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            // Same title format as the other foral view models: surname and name, then the
            // localized exercise and period labels.
            return $"{modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre}, {Labels.Ejercicio} {ejercicio}, {Labels.Periodo} {periodo}";
        }

        /// <summary>
        /// Opens the Bizkaia electronic-identity login for the Bizkaia DTO, otherwise the general
        /// state tax agency page, by passing the address to Process.Start.
        /// </summary>
        protected override void AbrirPaginaPresentacion()
        {
            if (typeof(TDto) == typeof(Modelo111VizcayaDto))
            {
                Process.Start("https://eidasbiz.izenpe.com/trustedx-authserver/izenpe/flowSelector.xhtml");
            }
            else
            {
                Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GH01.shtml");
            }
        }
    }
}
