/*
 * Builds the data and parameters for a debt listing report over the employees selected in the
 * inherited company, centre and employee grids. The user picks a breakdown (one month or
 * historical), a month, a sort sequence, which debt kinds to include (garnishments, loans,
 * advances), whether to keep only pending amounts and whether to print the NIF. The report layer
 * calls Validate, then GetReportDataSource (for all selected employees or for one company and
 * optional centre) and GetReportParameters. Both data-source overloads pass the same options to
 * IListadoService.GetDeudas and run the rows through Ordenar, so sorting and NIF flags stay the
 * same either way.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// View model behind the debt listing; the attribute ties it to the "AccesosListadoDeudas"
    /// permission key.
    /// </summary>
    [AccessPermissionRestriction("AccesosListadoDeudas")]
    public class ListadoDeudasViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoDeudasViewModel
    {
        /// <summary>
        /// Backing fields for the bindable options; each setter only notifies when the value really
        /// changes, and those not set in the constructor start at false or the enum default.
        /// </summary>
        private TipoDesgloseDeudaEnum tipoDesglose;
        private DateTime periodo;
        private TipoSecuencia1Enum selectedTipoSecuencia;
        private bool incluirEmbargos;
        private bool incluirPrestamos;
        private bool incluirAnticipos;
        private bool soloConImportePendiente;
        private bool imprimirNIFTrabajador;

        public ListadoDeudasViewModel(IListadoService listadoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
			this.SetReportName("ListadoDeudasReport");

            // Assigns the backing field, not the Periodo setter, so the month bounds are not
            // recomputed here; the following notification still refreshes the binding.
            periodo = DateTime.Now;

            NotifyOfPropertyChange(() => Periodo);
            // Default options: only pending amounts, with garnishments as the single included
            // kind, so Validate passes without further input.
            SoloConImportePendiente = true;

			IncluirEmbargos = true;

            this.Tittle = "Listado de deudas";
        }

        public TipoDesgloseDeudaEnum TipoDesglose
        {
            get
            {
                return tipoDesglose;
            }

            set
            {
                if (value != tipoDesglose)
                {
                    tipoDesglose = value;

                    // Historical mode widens the range to 100 years past DateTime.MinValue (year
                    // 101) and 100 years short of DateTime.MaxValue (year 9899), so the range
                    // covers every plausible record.
                    if (tipoDesglose == TipoDesgloseDeudaEnum.Historico)
                    {
                        // The start bound is written to the inherited field, while the end bound
                        // goes through the inherited PeriodoFinal property.
                        periodoInicial = DateTime.MinValue.AddYears(100);
                        PeriodoFinal = DateTime.MaxValue.AddYears(-100);
                    }
                    else
                    {
                        // Any other breakdown resets to the current moment; because DateTime.Now
                        // carries ticks, it almost always differs from the stored value, so the
                        // Periodo setter recomputes the month bounds.
                        Periodo = DateTime.Now;
                    }

                    NotifyOfPropertyChange("TipoDesglose");
                    // IsEnablePeriodo depends on TipoDesglose, so it is notified after the field
                    // changes.
                    NotifyOfPropertyChange(() => IsEnablePeriodo);
                }
            }
        }

        public DateTime Periodo
        {
            get
            {
                return periodo;
            }

            set
            {
                if (periodo != value)
                {
                    periodo = value;
                    // Each chosen date narrows the range to its own month, using the StartOfMonth
                    // and EndOfMonth helpers.
                    periodoInicial = periodo.StartOfMonth();
                    PeriodoFinal = periodo.EndOfMonth();
                    
                    NotifyOfPropertyChange("Periodo");
                    NotifyOfPropertyChange(() => IsEnablePeriodo);
                }
            }
        }

        public bool IsEnablePeriodo
        {
            get
            {
                // Solo se permite seleccionar fecha exacta si el tipo es != histórico
                return TipoDesglose == TipoDesgloseDeudaEnum.Mes;
            }
        }

        public TipoSecuencia1Enum SelectedTipoSecuencia
        {
            get
            {
                return selectedTipoSecuencia;
            }

            set
            {
                if (value != selectedTipoSecuencia)
                {
                    selectedTipoSecuencia = value;
                    NotifyOfPropertyChange("SelectedTipoSecuencia");
                }
            }
        }

        public bool IncluirEmbargos
        {
            get
            {
                return incluirEmbargos;
            }

            set
            {
                if (value != incluirEmbargos)
                {
                    incluirEmbargos = value;
                    NotifyOfPropertyChange("IncluirEmbargos");
                }
            }
        }

        public bool IncluirPrestamos
        {
            get
            {
                return incluirPrestamos;
            }

            set
            {
                if (value != incluirPrestamos)
                {
                    incluirPrestamos = value;
                    NotifyOfPropertyChange("IncluirPrestamos");
                }
            }
        }

        public bool IncluirAnticipos
        {
            get
            {
                return incluirAnticipos;
            }

            set
            {
                if (value != incluirAnticipos)
                {
                    incluirAnticipos = value;
                    NotifyOfPropertyChange("IncluirAnticipos");
                }
            }
        }

        public bool SoloConImportePendiente
        {
            get
            {
                return soloConImportePendiente;
            }

            set
            {
                if (value != soloConImportePendiente)
                {
                    soloConImportePendiente = value;
                    NotifyOfPropertyChange("SoloConImportePendiente");
                }
            }
        }

        public bool ImprimirNIFTrabajador
        {
            get
            {
                return imprimirNIFTrabajador;
            }

            set
            {
                if (value != imprimirNIFTrabajador)
                {
                    imprimirNIFTrabajador = value;
                    NotifyOfPropertyChange("ImprimirNIFTrabajador");
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from the enum's translated values; nothing is cached here.
        /// </summary>
        public Dictionary<TipoSecuencia1Enum, string> TiposSecuencia
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoSecuencia1Enum>();
            }
        }

        public Dictionary<TipoDesgloseDeudaEnum, string> TiposDesglose
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoDesgloseDeudaEnum>();
            }
        }


        /// <summary>
        /// Sends only the employees marked IsSelected. The current Periodo is sent even in
        /// historical mode, where it still holds the last chosen month.
        /// </summary>
        public override object GetReportDataSource()
        {
            var result = this.ListadoService.GetDeudas(
                this.Trabajadores.Where(x => x.IsSelected).ToList(),
                this.TipoDesglose,
                this.Periodo,
                this.SelectedTipoSecuencia,
                this.ImprimirNIFTrabajador,
                this.SoloConImportePendiente,
                this.IncluirEmbargos,
                this.IncluirPrestamos,
                this.IncluirAnticipos);

            result = Ordenar(result);

            return result.ToList();
        }

        /// <summary>
        /// Rows are always grouped by company code first, using the CustomSort comparer. PorEmpresa
        /// then sorts by employee code. NIF and PfsGestion sort by NIF. Apellidos sorts by first
        /// surname, second surname, then first name. Any other sequence sorts by first name, then
        /// the two surnames. A null or empty list is returned as is, with no sorting or flag
        /// changes.
        /// </summary>
        private IList<Application.Dto.Trabajadores.Deudas.DeudaBaseDto> Ordenar(IList<Application.Dto.Trabajadores.Deudas.DeudaBaseDto> result)
        {
            if (result != null && result.Count > 0)
            {
                if (SelectedTipoSecuencia == TipoSecuencia1Enum.PorEmpresa)
                {
                    result = result.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(z => z.CodigoTrabajador, new CustomSort()).ToList();
                }
                else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NIF || SelectedTipoSecuencia == TipoSecuencia1Enum.PfsGestion)
                {
                    result = result.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(z => z.NifTrabajador).ToList();
                }
                else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_Apellidos)
                {
                    result = result.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(z => z.Apellido).ThenBy(a => a.SegundoApellido).ThenBy(b => b.NombreTrabajador).ToList();
                }
                else
                {
                    result = result.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(b => b.NombreTrabajador).ThenBy(c => c.Apellido).ThenBy(d => d.SegundoApellido).ToList();
                }

                // Sets the print flag on every row to match the option, so it does not depend on
                // what the service returned.
                if (ImprimirNIFTrabajador)
                {
                    result.ToList().ForEach(x => x.ImprimirNif = true);
                }
                else
                {
                    result.ToList().ForEach(x => x.ImprimirNif = false);

                    // The combined NIF-and-code flag is only set when the NIF is not printed and
                    // the sequence is by NIF; in every other case it is left as the service
                    // returned it.
                    if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NIF)
                    {
                        result.ToList().ForEach(x => x.ImprimirNifYCodigo = true);
                    }
                }
            }

            return result;
        }

        public override object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            var empresa = new List<Application.Dto.Listados.EmpresaLaboralListadoDto>();
            empresa.Add(Empresas.FirstOrDefault(x => x.CodigoEmpresa == codigoEmpresa));
            // Per-company variant: keeps the selected employees of that company, then narrows them
            // to one centre when a non-empty centre code is given.
            var results = Trabajadores.Where(x => x.IsSelected && (x.CodigoEmpresa == codigoEmpresa)).ToList();

            if (!string.IsNullOrEmpty(codigoCentro))
            {
                results = results.Where(x => x.CodigoCentro == codigoCentro).ToList();
            }

            var deuda = this.ListadoService.GetDeudas(
                results,
                this.TipoDesglose,
                this.Periodo,
                this.SelectedTipoSecuencia,
                this.ImprimirNIFTrabajador,
                this.SoloConImportePendiente,
                this.IncluirEmbargos,
                this.IncluirPrestamos,
                this.IncluirAnticipos);

            // Uses the same ordering and flags as the full listing, so each company's section
            // matches it.
            deuda = this.Ordenar(deuda);

            return deuda.ToList();
        }

        public override Dictionary<string, object> GetReportParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // The title stays empty if no debt kind is included; Validate blocks that case before
            // the report runs.
            string titulo = string.Empty;

            // Creación del título
            if (IncluirPrestamos && IncluirAnticipos && IncluirEmbargos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoDeudas", CultureCode);
            }
            else if (IncluirEmbargos && IncluirPrestamos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoEmbargosPrestamos", CultureCode);
            }
            else if (IncluirEmbargos && IncluirAnticipos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoEmbargosAnticipos", CultureCode);
            }
            else if (IncluirPrestamos && IncluirAnticipos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoPrestamosAnticipos", CultureCode);
            }
            else if (IncluirPrestamos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoPrestamos", CultureCode);
            }
            else if (IncluirAnticipos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoAnticipos", CultureCode);
            }
            else if (IncluirEmbargos)
            {
                titulo = ResourceProviderFactory.TranslateLabel("ListadoEmbargos", CultureCode);
            }

            // Tipo Desglose
            if (TipoDesglose == TipoDesgloseDeudaEnum.Mes)
            {
                if (!SoloConImportePendiente)
                {
                    titulo = titulo + " : " + ResourceProviderFactory.TranslateLabel("DelMes", CultureCode);
                }
                else
                {
                    titulo = titulo + " : " + ResourceProviderFactory.TranslateLabel("ImportesPendientesMes", CultureCode);
                }

                parameters.Add("LabelPeriodo", ResourceProviderFactory.TranslateLabelWithColon("Periodo", CultureCode));
                // No format provider is passed, so the month name follows the thread's current
                // culture, not CultureCode.
                parameters.Add("Periodo", Periodo.ToString("MMMM' de 'yyyy"));
            }
            else
            {
                // In historical mode both period keys are still added, but empty, so the report
                // always receives LabelPeriodo, Periodo and Titulo.
                parameters.Add("LabelPeriodo", string.Empty);
                parameters.Add("Periodo", string.Empty);

                if (!SoloConImportePendiente)
                {
                    titulo = titulo + " : " + ResourceProviderFactory.TranslateLabel("HistoricoMinus", CultureCode);
                }
                else
                {
                    titulo = titulo + " : " + ResourceProviderFactory.TranslateLabel("ImportesPendientesHistoricos", CultureCode);
                }
            }

            parameters.Add("Titulo", titulo);

            return parameters;
        }

        public override bool Validate()
        {
            // At least one debt kind must be included. Otherwise an exclamation message is shown
            // and false is returned before the inherited checks run.
            if (!this.IncluirPrestamos && !this.IncluirEmbargos && !this.IncluirAnticipos)
            {
                DisplayMessagesHelper.ShowMessageBox(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.Error,
                                    Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.DebeSeleccionarUnaOpcion,
                                    MessageBoxImage.Exclamation);
                return false;
            }

            // With at least one kind included, the result comes from the inherited validation.
            return base.Validate();
        }
    }
}
