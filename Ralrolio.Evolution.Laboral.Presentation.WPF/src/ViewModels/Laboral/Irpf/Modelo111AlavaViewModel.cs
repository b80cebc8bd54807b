/*
 * Handles a Modelo 111 declaration for the Álava foral tax office, on top of the shared workflow
 * in BaseModeloViewModel. The base class receives the declared and calculated DTOs, the exercise
 * and the period. This class supplies the storage folder, the output file name, the window title
 * and the online filing page. Each of these choices depends on whether the generic argument is
 * exactly Modelo111AlavaDto.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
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

    public class Modelo111AlavaViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo111ViewModel
        where TDto : Modelo111ForalDto, new()
    {
        /// <summary>
        /// Only the company service is kept here; every other dependency goes to the base
        /// constructor.
        /// </summary>
        public Modelo111AlavaViewModel(IEmpresaLaboralService empresaLaboralService, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, IEventAggregator eventAggregator, TDto modeloDeclarado, TDto modeloCalculado, int ejercicio, string periodo)
            : base(declaracionService, asesorDeskService, modeloDeclarado, modeloCalculado, eventAggregator, ejercicio, periodo)
        {
            EmpresaLaboralService = empresaLaboralService;
        }

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        /// <summary>
        /// GetTranslatedValues is called again on every read, so each binding read builds a new
        /// dictionary of payment-request options paired with their translated labels.
        /// </summary>
        public Dictionary<SolicitudTramitacionPagoEnum, string> SolicitudesTramitacionPago => EnumExtensions.GetTranslatedValues<SolicitudTramitacionPagoEnum>(false);

        public override string GetDirectory()
        {
            var ejercicio = Ejercicio.ToString();
            // Builds Root\AEAT\111\<ejercicio>; the trailing backslash in the middle segment is
            // harmless because Path.Combine does not add a second separator.
            var path = Path.Combine(this.Root, @"AEAT\111\", ejercicio);
            // Only the exact Álava DTO type gets a per-taxpayer subfolder, Alava_<NifCif>; derived
            // DTO types keep the shared exercise folder.
            if (typeof(TDto) == typeof(Modelo111AlavaDto))
            {
                path = Path.Combine(path, "Alava_" + Declarado.NifCif);
            }

            return path;
        }

        public override string GetNombreFichero()
        {
            if (typeof(TDto) == typeof(Modelo111AlavaDto))
            {
                // For a quarterly period only the first character of the code is kept and a 'T' is
                // padded in front: code "2T" becomes "T2". Monthly codes are zero-padded to two
                // characters: "3" becomes "03".
                var periodo = this.Declarado.Periodo.EsTrimestral ? this.Declarado.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, 'T') : this.Declarado.Periodo.Codigo.PadLeft(2, '0');
                // The prefix is "110" for quarterly periods and "111" otherwise, followed by the
                // exercise's third and fourth digits. Quarter "2T" gives 110<yy>T2.txt and month
                // "3" gives 111<yy>03.txt. Substring(2, 2) throws if the exercise has fewer than
                // four digits.
                return $"{(this.Declarado.Periodo.EsTrimestral ? "110" : "111")}{this.Declarado.Ejercicio.ToString().Substring(2, 2)}{periodo}.txt";
            }

            // Any DTO type other than exactly Modelo111AlavaDto has no file name and throws.
            throw new NotImplementedException();
        }

        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            // Produces "Apellidos Nombre, <Ejercicio label> <ejercicio>, <Periodo label>
            // <periodo>", with the labels taken from the localized resources.
            return $"{modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre}, {Labels.Ejercicio} {ejercicio}, {Labels.Periodo} {periodo}";
        }

        /// <summary>
        /// Hands a web address to Process.Start: the provincial login page for the Álava DTO,
        /// otherwise the general state tax agency procedure page.
        /// </summary>
        protected override void AbrirPaginaPresentacion()
        {
            if (typeof(TDto) == typeof(Modelo111AlavaDto))
            {
                Process.Start("https://e-s.araba.eus/wps/portal/iniciarSesion_es");
            }
            else
            {
                Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GH01.shtml");
            }
        }
    }
}
