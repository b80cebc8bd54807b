/*
 * Edits one month of per-day hour amounts for a worker's day-and-hour variation, shown as a
 * calendar of hour cells. Hours reach the cells in three ways: the user types them, they are
 * copied from the contract's presence hours for each weekday, or a total is spread evenly over the
 * month's working days. Each cell change goes through OnDayChanged, which adds or removes the day
 * in the current VariacionDiaYHoraDto, recomputes the selected total and rewrites the variation's
 * description and TotalHoras. The variation is created and added to the shared Variaciones
 * collection when the first day is selected while EsNueva holds. It is removed from that
 * collection when its last day is deselected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    public class GrupoImporteDiaYHoraViewModel : GrupoDiaYHoraBaseModel, IGrupoDiaYHoraModel
    {
        /// <summary>
        /// Sum of Importe over the selected cells, recomputed by ActualizarTotalHorasSeleccionadas
        /// and copied into the variation's TotalHoras.
        /// </summary>
        private decimal numHorasSeleccionadas;
        /// <summary>
        /// Total entered by the user for DistribuirHoras; when it is null or zero, that method does
        /// nothing.
        /// </summary>
        private decimal? totalHorasDistribuir;
        /// <summary>
        /// Set in OnInicializar and visible only for the two overtime types.
        /// </summary>
        private Visibility mostrarOpcionCopiar;

        public GrupoImporteDiaYHoraViewModel(
            ObservableCollection<VariacionBaseDto> variaciones,
            TipoDiaYHoraEnum tipo,
            int anyo,
            MesesDelAnyo mes,
            DatosContratoDto datosContrato,
            DatosIdentificacionDto datosIdentificacion,
            FichaDto ficha,
            ITrabajadorService trabajadorService,
            IEmpresaLaboralService empresaLaboralService,
            ICategoriaService categoriaService)
            : base(variaciones, tipo, anyo, mes, datosContrato, datosIdentificacion, ficha, trabajadorService, empresaLaboralService, categoriaService)
        {
        }

        public decimal NumHorasSeleccionadas
        {
            get { return numHorasSeleccionadas; }
            set
            {
                if (numHorasSeleccionadas == value)
                {
                    return;
                }

                numHorasSeleccionadas = value;
                NotifyOfPropertyChange(() => NumHorasSeleccionadas);
            }
        }

        public decimal? TotalHorasDistribuir
        {
            get
            {
                if (!totalHorasDistribuir.HasValue)
                {
                    return totalHorasDistribuir;
                }

                return totalHorasDistribuir;
            }
            set
            {
                if (value != totalHorasDistribuir)
                {
                    totalHorasDistribuir = value;
                }
            }
        }

        public Visibility MostrarOpcionCopiar
        {
            get { return mostrarOpcionCopiar; }
            set
            {
                if (mostrarOpcionCopiar == value)
                {
                    return;
                }

                mostrarOpcionCopiar = value;
                NotifyOfPropertyChange(() => MostrarOpcionCopiar);
            }
        }

        /// <summary>
        /// Fills each target-month cell with the contract's presence hours for its weekday and
        /// marks it selected. Cells from adjacent months shown in the calendar are left untouched,
        /// and nothing happens without a contract, since the hours come from DatosContrato.
        /// </summary>
        public void CopiarHoras()
        {
            if (Days == null)
            {
                return;
            }

            if (DatosContrato == null)
            {
                return;
            }

            foreach (var day in Days)
            {
                if (!day.IsTargetMonth)
                {
                    continue;
                }

                CopiarHorasDeLaDistribucionDeJornada(day);
                day.SetAsSelected();
            }
        }

        /// <summary>
        /// Spreads TotalHorasDistribuir evenly over the target-month days whose weekday has
        /// positive presence hours, gives zero to the other days, and selects every target-month
        /// cell.
        /// </summary>
        public void DistribuirHoras()
        {
            if (!TotalHorasDistribuir.HasValue || totalHorasDistribuir.Value == 0)
            {
                return;
            }

            if (DatosContrato == null)
            {
                return;
            }

            // Counts only the days that DistribuirHorasMes will fill, so the per-day share matches
            // them. With no working days the method ends here, before the division.
            var numDias = GetNumerosDiasADistribuir();
            if (numDias == 0)
            {
                return;
            }

            var horasPorDia = (TotalHorasDistribuir.Value / numDias).Redondear();
            // saldo is the amount still unassigned, and a positive balance caps each day at what
            // remains. If rounding pushes the share above the balance, the later days are cut down
            // to it, and a negative total leaves every day at zero. Example: 20 hours over 4
            // working days gives 5 per day, and saldo runs 20, 15, 10, 5, 0 with no day trimmed.
            var saldo = TotalHorasDistribuir.Value;

            foreach (DiaPopupHora day in Days)
            {
                if (!day.IsTargetMonth)
                {
                    continue;
                }

                // Sets Importe to the share, or to zero for weekdays without presence hours,
                // before the balance check adjusts it.
                DistribuirHorasMes(day, horasPorDia);
                if (saldo < 0)
                {
                    day.Importe = 0;
                }
                else if (saldo > 0)
                {
                    if (saldo < day.Importe)
                    {
                        day.Importe = saldo;
                    }
                }

                saldo -= day.Importe.Safe();
                day.SetAsSelected();
            }
        }

        public VariacionDiaYHoraDto GetVariacion()
        {
            return Variacion;
        }

        /// <summary>
        /// Rebuilds the calendar on each initialisation; the collection is created if missing and
        /// cleared so cells from an earlier build don't remain.
        /// </summary>
        protected override void OnInicializar()
        {
            if (Days == null)
            {
                Days = new BindableCollection<DiaPopup>();
            }

            Days.Clear();

            // The reference date combines the current date with the chosen year and month.
            // BuilCalendar fills Days with DiaPopupHora cells, which the hour methods cast to.
            var referenceDate = DateTimeExtensions.ObtenerReferencia(DateTime.Now, Anyo, (int)Mes);
            BuilCalendar<DiaPopupHora>(referenceDate);

            // The copy option stays collapsed except for ImporteHoraExtra and
            // ImporteHoraExtraCursoRescate.
            MostrarOpcionCopiar = Visibility.Collapsed;
            if (Tipo == TipoDiaYHoraEnum.ImporteHoraExtra || Tipo == TipoDiaYHoraEnum.ImporteHoraExtraCursoRescate)
            {
                MostrarOpcionCopiar = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the stored total of an existing variation as the selected hours.
        /// </summary>
        public override void OnSeleccionarVariacion()
        {
            if (Variacion != null)
            {
                NumHorasSeleccionadas = Variacion.TotalHoras;
            }
        }

        /// <summary>
        /// Loads a stored day's Cantidad into the cell's Importe; cells of other types are ignored.
        /// </summary>
        protected override void OnDaySelected(DiaPopup dia, DiaVariacionDto diaVariacion)
        {
            var diaHora = dia as DiaPopupHora;
            if (diaHora == null)
            {
                return;
            }

            diaHora.Importe = diaVariacion.Cantidad;
        }

        /// <summary>
        /// Keeps the variation in step with each cell change; changes reported before Inicializado
        /// is set are ignored.
        /// </summary>
        protected override void OnDayChanged(DiaPopup dia)
        {
            if (!Inicializado)
            {
                return;
            }

            if (Days == null)
            {
                return;
            }

            var diaHora = dia as DiaPopupHora;
            if (diaHora == null)
            {
                return;
            }

            if (dia.IsSelected)
            {
                // Only ImporteHoraExtra checks the entry against the day's presence hours. For
                // example, 10 hours typed on a Monday with 8 contract hours asks whether to use 8
                // instead. Accepting replaces Importe and ends this call before the day is
                // recorded and the totals are recalculated; declining keeps the typed amount.
                if (this.Tipo == TipoDiaYHoraEnum.ImporteHoraExtra)
                {
                    var horasPorDia = this.ObtenerNumHorasPorDia(diaHora.Date);
                    if (diaHora.Importe > horasPorDia && DisplayMessagesHelper.ShowConfirmationBox(Labels.Aviso, string.Format("Se ha indicado un número de horas superior a la  distribución de jornada ({0} horas). ¿Desea cambiar las {1} horas introducidas  por {0} horas?", horasPorDia, diaHora.Importe)))
                    {
                        diaHora.Importe = horasPorDia;
                        return;
                    }
                }

                // A selected cell is added to the variation, or updated there, with its current
                // hours; a deselected cell is removed from it.
                AnyadirDiaALaVariacion(diaHora);
            }

            if (!dia.IsSelected)
            {
                EliminarDiaALaVariacion(diaHora);
            }

            // The total and the description are refreshed after every change. For example, 12
            // selected hours give "12 horas de " followed by the translated type label.
            ActualizarTotalHorasSeleccionadas();

            if (Variacion != null)
            {
                var tipoComoString = ResourceProviderFactory.TranslateLabel(Tipo.ToString());
                Variacion.Descripcion = string.Format("{0} horas de {1}", NumHorasSeleccionadas, tipoComoString);
                Variacion.TotalHoras = NumHorasSeleccionadas;
            }
        }

        /// <summary>
        /// Does nothing for cells that are not hour cells, or when there is no contract.
        /// </summary>
        private void CopiarHorasDeLaDistribucionDeJornada(DiaPopup day)
        {
            var diaHora = day as DiaPopupHora;
            if (diaHora == null)
            {
                return;
            }

            if (DatosContrato == null)
            {
                return;
            }

            var horasPorDia = this.ObtenerNumHorasPorDia(day.Date);
            diaHora.Importe = horasPorDia;
        }

        /// <summary>
        /// Maps a date's weekday to the contract's presence hours; an unset value counts as zero.
        /// </summary>
        private decimal ObtenerNumHorasPorDia(DateTime dia)
        {
            switch (dia.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    return DatosContrato.HorasDePresenciaViernes ?? 0;
                case DayOfWeek.Monday:
                    return DatosContrato.HorasDePresenciaLunes ?? 0;
                case DayOfWeek.Saturday:
                    return DatosContrato.HorasDePresenciaSabado ?? 0;
                case DayOfWeek.Sunday:
                    return DatosContrato.HorasDePresenciaDomingo ?? 0;
                case DayOfWeek.Thursday:
                    return DatosContrato.HorasDePresenciaJueves ?? 0;
                case DayOfWeek.Tuesday:
                    return DatosContrato.HorasDePresenciaMartes ?? 0;
                case DayOfWeek.Wednesday:
                    return DatosContrato.HorasDePresenciaMiercoles ?? 0;
                default:
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoEncuentraHorasPresenciaDiaX"), dia.Date.DayOfWeek));
            }
        }

        /// <summary>
        /// Gives the cell the share horas when the contract has positive presence hours for its
        /// weekday, and zero otherwise. GetNumerosDiasADistribuir uses the same rule to decide
        /// which days to count.
        /// </summary>
        private void DistribuirHorasMes(DiaPopup day, decimal horas)
        {
            var diaHora = day as DiaPopupHora;
            var horasDelDia = horas;

            if (diaHora == null || DatosContrato == null)
            {
                return;
            }

            switch (day.Date.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    horasDelDia = DatosContrato.HorasDePresenciaViernes.HasValue && DatosContrato.HorasDePresenciaViernes.Value > 0 ? horasDelDia : 0;
                    break;
                case DayOfWeek.Monday:
                    horasDelDia = DatosContrato.HorasDePresenciaLunes.HasValue && DatosContrato.HorasDePresenciaLunes.Value > 0 ? horasDelDia : 0;
                    break;
                case DayOfWeek.Saturday:
                    horasDelDia = DatosContrato.HorasDePresenciaSabado.HasValue && DatosContrato.HorasDePresenciaSabado.Value > 0 ? horasDelDia : 0;
                    break;
                case DayOfWeek.Sunday:
                    horasDelDia = DatosContrato.HorasDePresenciaDomingo.HasValue && DatosContrato.HorasDePresenciaDomingo.Value > 0 ? horasDelDia : 0;
                    break;
                case DayOfWeek.Thursday:
                    horasDelDia = DatosContrato.HorasDePresenciaJueves.HasValue && DatosContrato.HorasDePresenciaJueves.Value > 0 ? horasDelDia : 0;
                    break;
                case DayOfWeek.Tuesday:
                    horasDelDia = DatosContrato.HorasDePresenciaMartes.HasValue && DatosContrato.HorasDePresenciaMartes.Value > 0 ? horasDelDia : 0;
                    break;
                case DayOfWeek.Wednesday:
                    horasDelDia = DatosContrato.HorasDePresenciaMiercoles.HasValue && DatosContrato.HorasDePresenciaMiercoles.Value > 0 ? horasDelDia : 0;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoEncuentraHorasPresenciaDiaX"), day.Date.DayOfWeek));
            }

            diaHora.Importe = horasDelDia;
        }

        /// <summary>
        /// Counts the target-month cells whose weekday has positive presence hours. DatosContrato
        /// must not be null here, which DistribuirHoras checks before calling.
        /// </summary>
        private int GetNumerosDiasADistribuir()
        {
            var ret = 0;

            foreach (var day in Days)
            {
                if (!day.IsTargetMonth)
                {
                    continue;
                }

                switch (day.Date.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        ret += DatosContrato.HorasDePresenciaViernes.HasValue && DatosContrato.HorasDePresenciaViernes.Value > 0 ? 1 : 0;
                        break;
                    case DayOfWeek.Monday:
                        ret += DatosContrato.HorasDePresenciaLunes.HasValue && DatosContrato.HorasDePresenciaLunes.Value > 0 ? 1 : 0;
                        break;
                    case DayOfWeek.Saturday:
                        ret += DatosContrato.HorasDePresenciaSabado.HasValue && DatosContrato.HorasDePresenciaSabado.Value > 0 ? 1 : 0;
                        break;
                    case DayOfWeek.Sunday:
                        ret += DatosContrato.HorasDePresenciaDomingo.HasValue && DatosContrato.HorasDePresenciaDomingo.Value > 0 ? 1 : 0;
                        break;
                    case DayOfWeek.Thursday:
                        ret += DatosContrato.HorasDePresenciaJueves.HasValue && DatosContrato.HorasDePresenciaJueves.Value > 0 ? 1 : 0;
                        break;
                    case DayOfWeek.Tuesday:
                        ret += DatosContrato.HorasDePresenciaMartes.HasValue && DatosContrato.HorasDePresenciaMartes.Value > 0 ? 1 : 0;
                        break;
                    case DayOfWeek.Wednesday:
                        ret += DatosContrato.HorasDePresenciaMiercoles.HasValue && DatosContrato.HorasDePresenciaMiercoles.Value > 0 ? 1 : 0;
                        break;
                    default:
                        throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoEncuentraHorasPresenciaDiaX"), day.Date.DayOfWeek));
                }
            }

            return ret;
        }

        /// <summary>
        /// Sums Importe over every selected hour cell in Days, without filtering by month.
        /// </summary>
        private void ActualizarTotalHorasSeleccionadas()
        {
            var selected = Days.Where(x => x.IsSelected);

            var total = 0.0m;
            foreach (var day in selected)
            {
                var dia = day as DiaPopupHora;
                if (dia == null)
                {
                    continue;
                }

                total = total + dia.Importe.Safe();
            }

            // Setting through the property raises the change notification only when the total
            // differs.
            NumHorasSeleccionadas = total;
        }

        /// <summary>
        /// Returns at once while EsNueva holds; otherwise it removes the day whose date matches the
        /// cell.
        /// </summary>
        private void EliminarDiaALaVariacion(DiaPopupHora diaHora)
        {
            if (this.EsNueva)
            {
                return;
            }

            if (this.Variacion.Dias == null)
            {
                return;
            }

            var dia = this.Variacion.Dias.FirstOrDefault(x => x.Fecha == diaHora.Date);
            if (dia != null)
            {
                this.Variacion.Dias.Remove(dia);
            }

            // When the last day goes, the whole variation is removed from the shared Variaciones
            // collection.
            if (this.Variacion.Dias.Count == 0)
            {
                this.Variaciones.Remove(this.Variacion);
            }
        }

        /// <summary>
        /// While EsNueva holds, a new VariacionDiaYHoraDto for this year, month and type is created
        /// and added to Variaciones before the day is stored.
        /// </summary>
        private void AnyadirDiaALaVariacion(DiaPopupHora diaHora)
        {
            if (this.EsNueva)
            {
                this.Variacion = new VariacionDiaYHoraDto { Anyo = this.Anyo, Mes = (int)this.Mes, Tipo = this.Tipo };
                this.Variaciones.Add(this.Variacion);
            }

            if (this.Variacion.Dias == null)
            {
                this.Variacion.Dias = new List<DiaVariacionDto>();
            }

            // Days are matched by date, so selecting a day again updates its Cantidad instead of
            // adding a second entry.
            var dia = this.Variacion.Dias.FirstOrDefault(x => x.Fecha == diaHora.Date);
            if (dia == null)
            {
                dia = new DiaVariacionDto { Fecha = diaHora.Date };
                if (!this.Variacion.Dias.Contains(dia))
                {
                    this.Variacion.Dias.Add(dia);
                }
            }

            // Cantidad is overwritten with the cell's latest Importe on every call.
            dia.Cantidad = diaHora.Importe.Safe();
        }
    }
}
