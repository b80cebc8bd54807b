/*
 * Builds a PDF report for the workers selected in the inherited grid and then opens it, emails it
 * or reports why nothing was produced. Validate runs the base checks and resolves the report
 * folder into RutaInformes. CreateFileEmpresaCentroTrabajador filters the selected workers and
 * hands them, with that folder, to ContratoTrabajoHelper, so Validate must succeed before a file
 * is created. ExportPDF chains these two steps under a loading indicator. Repeated workers are
 * merged by IdFichaReferida, the period end follows the start month, and Base64 is removed from
 * the mail delivery options.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    [AccessPermissionRestriction("AccesoAmpliacionDisminucionJornada")]
    public class AmpliacionDisminucionJornadaViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        #region "Propiedades"

        /// <summary>
        /// Set only by Validate from GetRuta and read by CreateFileEmpresaCentroTrabajador, so
        /// creating a file without a prior successful Validate passes whatever value this last
        /// held.
        /// </summary>
        private string RutaInformes { get; set; }

        private IContratoTrabajoService ContratoTrabajoService { get; set; }

        #endregion

        #region "Constructores"

        /// <summary>
        /// The third base constructor argument is passed as null.
        /// </summary>
        public AmpliacionDisminucionJornadaViewModel(IListadoService listadoService, IPreferenciaService preferenciaService, IContratoTrabajoService contratoTrabajoService) : base(listadoService, preferenciaService, null)
        {
            this.MostrarNumeroFicha = true;
            SetReportName("AmpliacionODismunucionDeJornada");
            ContratoTrabajoService = contratoTrabajoService;

            Tittle = "Ampliacion/disminución de jornada";
        }

        #endregion

        #region "Métodos"
        public override void ExportPDF()
        {
            if (Validate())
            {
                try
                {
                    string ruta = string.Empty;
                    // The lambda assigns the captured local, so the path is visible once
                    // RunWithLoading returns. No arguments are passed, so every selected worker is
                    // included.
                    RunWithLoading(() => ruta = CreateFileEmpresaCentroTrabajador());
                    // A null or empty path is treated as a report with no data.
                    if (string.IsNullOrEmpty(ruta))
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.InformeSinDatos, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // Process.Start with a file path opens the file in the application
                        // associated with its type.
                        System.Diagnostics.Process.Start(ruta);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is matched by its message text against a resource label. Only
                    // that exact message gets the no-content text; any other message is shown as
                    // it is.
                    if (ex.Message == Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.TheDocumentHasNotPages)
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.DocumentoSinContenido);
                    }
                    else
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message);
                    }
                }
            }
        }

        protected override string CreateFileEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = null)
        {
            // Starts from the selected grid rows, and the optional empresa and centro narrow them
            // by code. For example, if three workers are selected, two with CodigoEmpresa 1 and
            // one with CodigoEmpresa 2, passing empresa 1 leaves two.
            IList<TrabajadorListadoDto> trabajadoresSeleccionados = this.Trabajadores.Where(x => x.IsSelected).ToList();

            if (empresa != null)
            {
                trabajadoresSeleccionados = trabajadoresSeleccionados.Where(x => x.CodigoEmpresa == empresa.CodigoEmpresa).ToList();
            }

            if (centro != null)
            {
                trabajadoresSeleccionados = trabajadoresSeleccionados.Where(x => x.CodigoCentro == centro.CodigoCentro).ToList();
            }
            ContratoTrabajoHelper contratoTrabajoHelper = new ContratoTrabajoHelper(ContratoTrabajoService);
            return contratoTrabajoHelper.GenerarAmpliacioDisminucionJornada(trabajadoresSeleccionados, RutaInformes, cultureCode);

        }

        public override bool Validate()
        {
            // The base rules run first, and the folder is looked up only if they pass.
            bool isValid = base.Validate();
            if (isValid)
            {
                try
                {
                    this.RutaInformes = this.GetRuta();
                }
                catch (DirectoryNotFoundException ex)
                {
                    // A missing folder is shown as a warning and makes validation fail, so
                    // ExportPDF stops here.
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message, MessageBoxImage.Warning);
                    isValid = false;
                    return isValid;

                }
            }
            return isValid;
        }

        protected override ResultadoCalculoDto SendMailResultado()
        {
            // Mail sending works from the generated file with the .pdf extension.
            return SendMailResultadoByFile(".pdf");
        }

        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            // Workers count as already present when they share IdFichaReferida, whatever their
            // other fields.
            return trabajadores.Any(tr => tr.IdFichaReferida==t.IdFichaReferida );
        }

        protected override void SetFichas(TrabajadorListadoDto t)
        {
            // The incoming worker's referred file ids are merged into the existing row that has
            // the same IdFichaReferida.
            TrabajadorListadoDto trabajador = this.Trabajadores.Where(tr => tr.IdFichaReferida == t.IdFichaReferida).FirstOrDefault();
            foreach (int ficha in t.IdsFichasReferidas)
            {
                trabajador.IdsFichasReferidas.Add(ficha);
            }
            // Distinct removes duplicates after the merge, so [1,2] merged with [2,3] gives
            // [1,2,3].
            trabajador.IdsFichasReferidas = trabajador.IdsFichasReferidas.Distinct().ToList();
        }

        #endregion

        #region "Propiedades"
        public override DateTime? PeriodoFinal
        {
            get
            {
                // The getter ignores the stored value and always returns the end of
                // PeriodoInicial's month. The setter still forwards the value to the base.
                return PeriodoInicial.EndOfMonth();
            }
            set
            {
                base.PeriodoFinal = value;
            }
        }
        public override Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                Dictionary<TipoEnvioMailEnum, string> dic = base.TiposEnvioMail;
                // Base64 is dropped from the delivery options that this screen offers.
                dic.Remove(TipoEnvioMailEnum.Base64);
                return dic;
            }
        }

        #endregion

    }


}
