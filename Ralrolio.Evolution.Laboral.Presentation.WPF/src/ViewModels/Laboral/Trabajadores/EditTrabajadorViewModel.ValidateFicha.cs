/*
 * Save-time checks and post-save reset for the worker edit view model, all working on the shared
 * SelectedItem (the worker with its Fichas list), SelectedFicha (the ficha being edited) and
 * SelectedFichaList (its row in the list). NoHaySolapeConIncidencias checks the ficha's day-based
 * variations and IT period variations against the contract end date and against each other.
 * ValidateFicha checks the edited ficha against the worker's other fichas, then its part-time
 * data, weekly hours, IRPF family situation, DTO validation, payment split and department shares.
 * Each check shows a message at the first blocking failure and returns false, so later checks only
 * run once earlier ones pass. ResetFichaChanges clears the change flags and reinitialises the
 * selected ficha.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Services;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel :
        BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>,
        IEditTrabajadorViewModel,
        IHandle<DuplicateDtoMessage>,
        IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>,
        IHandle<SelectedEmpresaChanged>,
        IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>,
        IHandle<UpdateDtoMessage>
    {

        #region Comprobaciones en el Guardado

        /// <summary>
        /// Comprueba si la ficha seleccionada tiene incidencias que solapan entre los periodos de fecha de alta y baja.
        /// Si no hay fecha de baja, se comprueban a años vista actual
        /// </summary>
        /// <returns></returns>
        private bool NoHaySolapeConIncidencias()
        {
            // With no ficha or no variations there is nothing to check, and the method falls
            // through to return true.
            if (SelectedFicha != null && SelectedFicha.Variaciones != null && SelectedFicha.Variaciones.Count > 0)
            {
                // The variations are split by type: day variations are checked day by day, and IT
                // period variations give the date ranges that 100% days must not fall into.
                IList<VariacionDiaYHoraDto> variacionesDias = SelectedFicha.Variaciones.OfType<VariacionDiaYHoraDto>().ToList();
                IList<VariacionPeriodoITDto> bases = SelectedFicha.Variaciones.OfType<VariacionPeriodoITDto>().ToList();

                // si hay incidencias por dias, se comprueba que no se "salga" de la ficha, en el sentido de que: 
                // 1. la variación no tenga ningún día posterior a la fecha de baja
                // 2. si algún día es 100%, comprobar que no haya otra incidencia que se solape con el periodo de 
                // vigencia del contrato, esto es: no podemos poner incidencias en el mes de vigencia que den 100% y se
                // pierda continuidad en el periodo de IT
                if (variacionesDias != null && variacionesDias.Count > 0)
                {
                    // si hay fecha de baja, se comprueba que la variación sea menor a la fecha de baja
                    if (SelectedFicha.DatosContrato.FechaBaja != null)
                    {
                        // Only day variations from the end date's month onward, in that year or
                        // later ones, are checked. Months before the end month are not looked at.
                        variacionesDias = variacionesDias.Where(x => x.Anyo > SelectedFicha.DatosContrato.FechaBaja.Value.Year
                                                   || (x.Anyo == SelectedFicha.DatosContrato.FechaBaja.Value.Year
                                                   && x.Mes >= SelectedFicha.DatosContrato.FechaBaja.Value.Month)).ToList();
                    }
                    else // si no hay fecha de baja, entonces se comprueba que las variaciones sean a años vista actual
                    {
                        // Without an end date, only day variations in the current calendar year
                        // are checked. A variation in any other year is ignored here.
                        variacionesDias = variacionesDias.Where(x => x.Anyo == DateTime.Now.Year).ToList();
                    }
                    // comprobamos que ninguna variación sea posterior a la fecha de baja
                    if (variacionesDias != null)
                    {
                        // The loop returns on the first failing day, so only one error is shown
                        // per save attempt.
                        foreach (var variacionDiaHora in variacionesDias)
                        {
                            if (variacionDiaHora != null && variacionDiaHora.Dias != null)
                            {
                                // obtenemos los periodos de variación para el periodo
                                IList<VariacionPeriodoITDto> periodosPeriodo = null;
                                // Only IT periods in the same year and month as this day variation
                                // can clash with its days.
                                if (bases != null)
                                {
                                    periodosPeriodo = bases.Where(x =>
                                            x.Anyo == variacionDiaHora.Anyo &&
                                            x.Mes == variacionDiaHora.Mes
                                    ).ToList();
                                }

                                foreach (var dia in variacionDiaHora.Dias)
                                {
                                    // Any single day after the contract end date rejects the whole
                                    // variation, even when other days fall before it.
                                    if (SelectedFicha.DatosContrato.FechaBaja != null && dia.Fecha > SelectedFicha.DatosContrato.FechaBaja.Value)
                                    {
                                        DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Variaciones, string.Format("La variación \"{0}\" para el periodo {1}/{2} tiene días posteriores a la fecha de baja.",
                                                                                                               variacionDiaHora.Descripcion,
                                                                                                               variacionDiaHora.Mes.ToString("00"),
                                                                                                               variacionDiaHora.Anyo.ToString("0000")));
                                        return false;
                                    }
                                    // no tenemos mucho margen de maniobra con las variaciones que pongan el día al 100%

                                    if (dia.Cantidad == 100m && periodosPeriodo != null)
                                    {
                                        // The 100% check is the one guarded by the preceding if: a
                                        // day at full quantity must not fall inside any IT period
                                        // of that month.
                                        foreach (var vi in periodosPeriodo)
                                        {

                                            // The IT period runs from the start of its FechaBaja
                                            // day to the end of its FechaAlta day, or to the end
                                            // of the FechaBaja month while the period has no
                                            // FechaAlta. For example, an IT leave from day 10 with
                                            // no return date covers day 10 to month end, so a 100%
                                            // day on day 15 is rejected.
                                            var fechaDia = dia.Fecha.StartOfDay();
                                            var fechaDesde = vi.FechaBaja.StartOfDay();
                                            var fechaHasta = vi.FechaAlta == null ? vi.FechaBaja.EndOfMonth() : vi.FechaAlta.Value.EndOfDay();

                                            // Between is given start-of-day and end-of-day bounds,
                                            // so a 100% day on the first or last day of the IT
                                            // period also counts as overlapping.
                                            if (fechaDia.Between(fechaDesde, fechaHasta))
                                            {
                                                DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Variaciones, string.Format("La variación \"{0}\" para el periodo {1}/{2} tiene días solapados con la variación {3}.",
                                                                                                               variacionDiaHora.Descripcion,
                                                                                                               variacionDiaHora.Mes.ToString("00"),
                                                                                                               variacionDiaHora.Anyo.ToString("0000"),
                                                                                                               vi.Descripcion));
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // si tenemos variaciones por periodos, se comprueba que las variaciones no tengan fecha de alta posterior
                // a la fecha de baja
                if (bases != null && bases.Count > 0)
                {
                    // IT periods are only checked against the end date when the contract has one;
                    // an open contract accepts any IT period.
                    if (SelectedFicha.DatosContrato.FechaBaja != null)
                    {
                        // Only IT periods in the end date's year, in the end month or later, are
                        // checked.
                        IList<VariacionPeriodoITDto> variacionBaseByYearAndMonth = bases.Where(x => x.Anyo == SelectedFicha.DatosContrato.FechaBaja.Value.Year
                                      && x.Mes >= SelectedFicha.DatosContrato.FechaBaja.Value.Month).ToList();
                        if (variacionBaseByYearAndMonth != null)
                        {
                            foreach (var item in variacionBaseByYearAndMonth)
                            {
                                if (item != null)
                                {
                                    // An IT period passes only if it has a FechaAlta on or before
                                    // the contract end. For example, with the contract ending on
                                    // day 20, a period closing on day 25 of that month, or one
                                    // with no FechaAlta at all, is rejected.
                                    if (item.FechaAlta != null && item.FechaAlta.Value <= SelectedFicha.DatosContrato.FechaBaja.Value)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Variaciones, string.Format("La variacion \"{0}\" para el periodo {1}/{2} no tiene fecha de alta anterior a la fecha de baja de la ficha.",
                                                                                                        item.Descripcion,
                                                                                                        item.Mes.ToString("00"),
                                                                                                        item.Anyo.ToString("0000")));
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when every check passed or there was nothing to check.
            return true;
        }

        /// <summary>
        /// The checks run in a fixed order and the first blocking failure returns false. The
        /// payment split check only notifies and does not stop validation.
        /// </summary>
        private bool ValidateFicha()
        {
            // Every other ficha of the worker is compared with the edited one, so an overlap with
            // any of them blocks the save.
            foreach (var ficha in SelectedItem.Fichas)
            {
                if (ficha.Id != SelectedFicha.Id)
                {
                    // List fichas keep their dates as "dd/MM/yyyy" strings. An empty start becomes
                    // DateTime.MinValue and an empty end DateTime.MaxValue, so a missing date
                    // means the range is open on that side.
                    var fichaInicioDate = string.IsNullOrEmpty(ficha.FechaAlta) ? DateTime.MinValue : DateTime.ParseExact(ficha.FechaAlta, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    var fichaFinDate = string.IsNullOrEmpty(ficha.FechaBaja)
                        ? DateTime.MaxValue
                        : DateTime.ParseExact(ficha.FechaBaja, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                    // The edited ficha's range comes from its contract data rather than from its
                    // string fields, so it reflects the values being saved.
                    var selectedFichaInicioDate = SelectedFicha.DatosContrato.FechaAlta ?? DateTime.MinValue;
                    var selectedFichaFinDate = SelectedFicha.DatosContrato.FechaBaja ?? DateTime.MaxValue;

                    // All comparisons are inclusive, so ranges that only touch count as
                    // overlapping. For example, another ficha ending on day D and the edited one
                    // starting on day D is rejected. The last case catches two fichas that both
                    // have no end date.
                    if ((selectedFichaInicioDate <= fichaInicioDate && selectedFichaFinDate >= fichaInicioDate) ||
                         (selectedFichaInicioDate >= fichaInicioDate && selectedFichaFinDate <= fichaFinDate) ||
                         (selectedFichaFinDate >= fichaInicioDate && selectedFichaFinDate <= fichaFinDate) ||
                         (selectedFichaInicioDate <= fichaInicioDate && selectedFichaFinDate >= fichaFinDate) ||
                         (selectedFichaInicioDate <= fichaFinDate && selectedFichaFinDate >= fichaFinDate) ||
                         (fichaFinDate == DateTime.MaxValue && selectedFichaFinDate == DateTime.MaxValue))
                    {

                        string message = string.Format(Resources.Labels.FechaAltaDebeSerPosteriorAFechaBajaDeFichaAnterior, SelectedFicha.Numero);

                        DisplayMessagesHelper.ShowMessageBox(string.Empty, message, System.Windows.MessageBoxImage.Hand);

                        // On an overlap, the list entry for the edited ficha gets its string dates
                        // rewritten from the contract dates, so the list shows what the user
                        // entered. A null date becomes an empty string.
                        var selectedFicha = SelectedItem.Fichas.Where(f => f.Id == SelectedFicha.Id).FirstOrDefault();

                        if (selectedFicha != null)
                        {
                            selectedFicha.FechaAlta = SelectedFicha.DatosContrato.FechaAlta == null ? string.Empty : SelectedFicha.DatosContrato.FechaAlta.Value.ToString("dd/MM/yyyy");
                            selectedFicha.FechaBaja = SelectedFicha.DatosContrato.FechaBaja == null ? string.Empty : SelectedFicha.DatosContrato.FechaBaja.Value.ToString("dd/MM/yyyy");
                        }

                        return false;
                    }
                }
            }

            // Only one ficha per worker may be open-ended. If the edited ficha has no end date,
            // any other ficha without one blocks the save.
            if (string.IsNullOrEmpty(SelectedFicha.FechaBaja))
            {
                int countRest = SelectedItem.Fichas.Where(f => f.Id != SelectedFicha.Id && string.IsNullOrEmpty(f.FechaBaja)).Count();
                if (countRest > 0)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.TrabajadorNoPuedeTenerVariasFichasActivas, System.Windows.MessageBoxImage.Hand);
                    return false;
                }
            }

            // Validar tiempo parcial y horas por semana están completos
            if ((SelectedFicha.DatosContrato.ContratoTiempoParcial
                && (
                    SelectedFicha.DatosContrato.CoeficienteTiempoParcial == null
                    || SelectedFicha.DatosContrato.CoeficienteTiempoParcial <= 0
                    || SelectedFicha.DatosContrato.HorasTrabajoDia == null
                    || SelectedFicha.DatosContrato.HorasTrabajoDia <= 0
                    || SelectedFicha.DatosContrato.HorasTrabajoSemana == null
                    || SelectedFicha.DatosContrato.HorasTrabajoSemana <= 0)))
            {
                // A part-time contract needs a positive coefficient, positive daily hours and
                // positive weekly hours. A null or zero value in any of the three blocks the save.
                DisplayMessagesHelper.ShowMessageBox(string.Format("{0} {1}", Resources.Labels.Ficha, SelectedFicha.Numero), Resources.Dialogs.ValidationContratoTiempoParcial, System.Windows.MessageBoxImage.Hand);
                return false;
            }

            #region Mostrar el Mensaje si hay diferencias entre las Horas por Semana y Total; sólo bloquea si no es contrato a tiempo parcial

            // TotalHoras is recomputed before the comparison so it reflects the current contract
            // data and not a value from before the edit.
            SelectedFicha.DatosContrato.ActualizarTotalDeHoras();
            decimal? totalHoras = SelectedFicha.DatosContrato.TotalHoras;

            if (SelectedFicha.DatosContrato.HorasTrabajoSemana != null && SelectedFicha.DatosContrato.HorasTrabajoSemana != totalHoras)
            {
                // The warning box is shown through the application dispatcher so it runs on the UI
                // thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                  DevExpress.Xpf.Core.DXMessageBox.Show(string.Format(Resources.Dialogs.SumaHorasNoCoincideConLasHorasDeLaJornada, SelectedFicha.DatosContrato.HorasTrabajoSemana),
                                                       Resources.Dialogs.Warning));

                // A mismatch between weekly hours and the total blocks only full-time contracts.
                // Part-time contracts get the warning and continue. No check is made when
                // HorasTrabajoSemana is null.
                if (!SelectedFicha.DatosContrato.ContratoTiempoParcial)
                {
                    return false;
                }
            }

            #endregion

            #region Mostrar el Mensaje que hijos menores es obligatorio si situacion familiar es 1 (Titular de familia numerosa) TIPO:BUG

            // For this family situation at least one qualifying descendant is required.
            if (SelectedFicha.DatosIrpf.SituacionFamiliar != null)
            {
                // A descendant qualifies if born after the current year minus 18, or born earlier
                // but with a disability. Because && binds tighter than ||, the disability
                // condition applies only to the older descendants. For example, in year Y someone
                // born in Y-17 always counts, while someone born in Y-18 counts only with a
                // disability.
                if (SelectedFicha.DatosIrpf.SituacionFamiliar.Value == SituacionFamiliar.SolteroViudoDivorciadoSeparado)
                {
                    if (SelectedFicha.DatosIrpf.Descendientes == null
                        || SelectedFicha.DatosIrpf.Descendientes.Where(d => d.AnyoNacimiento > DateTime.Now.Year - 18 || d.AnyoNacimiento <= DateTime.Now.Year - 18 && d.SituacionMinusvalia != DiscapacidadEnum.SinDiscapacidad).Count() == 0)
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.ObligatorioHijoPorEnteroSituacionFamiliar1, System.Windows.MessageBoxImage.Hand);
                        return false;
                    }
                }
            }

            #endregion

            // Validate must run before IsValid is read, so that IsValid and Error reflect the
            // current field values.
            SelectedFicha.Validate();

            if (!SelectedFicha.IsValid)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(SelectedFicha.Error, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            // Amounts are treated as percentages that must total exactly 100. The check runs only
            // with a payment method, at least one account entry and at least one entered amount.
            if (SelectedFicha.DatosParametros.FormasPago.FormaDePago != null)
            {
                if (SelectedFicha.DatosParametros.FormasPago.DatosCCCPago != null && SelectedFicha.DatosParametros.FormasPago.DatosCCCPago.Count > 0)
                {
                    if (SelectedFicha.DatosParametros.FormasPago.DatosCCCPago.Any(x => x.Importe != null))
                    {
                        decimal totalImporte = 0;
                        foreach (var item in SelectedFicha.DatosParametros.FormasPago.DatosCCCPago)
                        {
                            // For example, entries of 60 and 40 total 100 and pass, while 60 and
                            // 30 raise the notification. The method still goes on to the
                            // department check either way.
                            totalImporte += item.Importe.Safe();
                        }
                        if (totalImporte != 100)
                        {
                            DisplayMessagesHelper.ShowNotificationCustom(Resources.Labels.Error, Resources.Labels.ErrorImporteMaximoTipoPorcentaje, true);
                        }
                    }
                }
            }

            // For each department the code adds up its share and the shares of every other
            // department whose range contains its start or end date. A total above 100 in any such
            // group blocks the save.
            foreach (var dep in SelectedFicha.Departamentos)
            {
                IList<DepartamentoAsociadoDto> hasDepartamentosByFechas = new List<DepartamentoAsociadoDto>();

                hasDepartamentosByFechas.Add(dep);

                // A missing start or end widens the range to DateTime.MinValue or
                // DateTime.MaxValue, so a department without an end stays in effect for every
                // later date.
                var fechaInicio = dep.FechaInicio ?? DateTime.MinValue;
                var fechaFin = dep.FechaFin ?? DateTime.MaxValue;

                foreach (var depAsociado in SelectedFicha.Departamentos)
                {
                    var fecha = depAsociado.FechaInicio ?? DateTime.MinValue;
                    var fechaF = depAsociado.FechaFin ?? DateTime.MaxValue;
                    // The department is already in the group, so the reference check keeps it from
                    // being added a second time.
                    if (dep != depAsociado)
                    {
                        // For example, department A at 60% with no end and department B at 50%
                        // starting inside A's range: B's start falls in A's range, so the group
                        // totals 110 and validation fails.
                        if (fechaInicio.Between(fecha, fechaF) || fechaFin.Between(fecha, fechaF))
                        {
                            hasDepartamentosByFechas.Add(depAsociado);
                        }
                    }
                }

                if (hasDepartamentosByFechas.Sum(x => x.Participacion) > 100)
                {
                    DisplayMessagesHelper.ShowMessageBoxError("Error de validación", "La suma de porcentajes de departamentos no puede superar el 100% en un mismo periodo");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Called once the ficha's changes should count as saved: the change flags on the list row
        /// and on the worker are cleared, so they no longer show pending changes.
        /// </summary>
        private void ResetFichaChanges()
        {
            if (SelectedFichaList != null)
            {
                SelectedFichaList.SetHasChanges(false);
                // The Id is copied from SelectedFicha before InitSelectedFicha runs, while
                // SelectedFicha is still the ficha just handled, so the list row carries the same
                // Id as the edited ficha.
                SelectedFichaList.Id = SelectedFicha.Id;
            }

            SelectedItem.SetHasChanges(false);

            // Runs last, after the flags are cleared and the Id is copied.
            InitSelectedFicha();
        }
        #endregion
    }
}
