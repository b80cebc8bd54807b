/*
 * View model for a month calendar whose checkable days are collected into a day-and-hour variation
 * of a worker. Initialization builds the month grid and, for strike or employer lockout, derives a
 * rest coefficient from weekly working days. Each check or uncheck runs through OnDayChanged,
 * which adds or removes the date on the shared Variacion, creating and registering that variation
 * in Variaciones on the first check of a new one. It then refreshes the day count, the description
 * and, for strikes, the coefficient. OnIsEnableDay limits which weekdays can be picked for the two
 * DomingoSalesiano types.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{

    public class GrupoCheckDiaYHoraViewModel : GrupoDiaYHoraBaseModel, IGrupoDiaYHoraModel
    {
        #region fields

        /// <summary>
        /// Rest coefficient used while no variation is attached; it is also copied into the
        /// variation on each day change of a strike.
        /// </summary>
        private decimal coeficiente;
        private int numDiasSeleccionado;
        private Visibility mostrarInfoHuelga;

        #endregion

        #region constructors

        public GrupoCheckDiaYHoraViewModel(ObservableCollection<VariacionBaseDto> variaciones,
            TipoDiaYHoraEnum tipo,
            int anyo,
            MesesDelAnyo mes,
            DatosContratoDto datosContrato,
            DatosIdentificacionDto datosIdentificacion,
            FichaDto ficha,
            ITrabajadorService trabajadorService,
            IEmpresaLaboralService empresaLaboralService,
            ICategoriaService categoriaService) : base(variaciones,
            tipo,
            anyo,
            mes,
            datosContrato,
            datosIdentificacion,
            ficha,
            trabajadorService,
            empresaLaboralService,
            categoriaService)
        {
        }

        #endregion

        #region override methods

        protected override void OnInicializar()
        {
            MostrarInfoHuelga = Visibility.Collapsed;

            // The grid is cleared and rebuilt on every initialization, so earlier checks shown in
            // it are discarded.
            if (Days == null)
            {
                Days = new BindableCollection<DiaPopup>();
            }

            Days.Clear();

            // Reference date for the calendar, taken from the current date together with the
            // chosen year and month.
            var referencia = DateTimeExtensions.ObtenerReferencia(DateTime.Now, Anyo, (int) Mes);

            BuilCalendar<DiaPopup>(referencia);

            if (Tipo == TipoDiaYHoraEnum.HuelgaOCierrePatronal)
            {
                MostrarInfoHuelga = Visibility.Visible;

                // The calendar depends on the work centre, so with no identification data or
                // centre no coefficient is derived and the strike info is still shown.
                var calendario = (DatosIdentificacion != null) && (DatosIdentificacion.CentroTrabajo != null) ? EmpresaLaboralService.GetCalendarioDeCentro(DatosIdentificacion.CentroTrabajo.Id, Anyo) : null;

                if (calendario != null)
                {
                    var categoria = (DatosIdentificacion.CategoriaConvenio != null) ? CategoriaService.GetById(DatosIdentificacion.CategoriaConvenio.Id) : null;

                    if ((DatosIdentificacion != null) && ((DatosIdentificacion.CentroTrabajo != null) && calendario != null || (categoria != null && categoria.DiasTrabajo.HasValue)))
                    {
                        // Working days per week come first from the contract, then from the
                        // agreement category, then from the centre calendar.
                        decimal desde = (decimal) (DatosContrato.DiasTrabajoSemana.HasValue ? DatosContrato.DiasTrabajoSemana.Value
                                        : categoria != null && categoria.DiasTrabajo.HasValue ? categoria.DiasTrabajo.Value
                                        : calendario != null ? calendario.DiasTrabajo : 0);

                        decimal diasDescanso = 7 - desde;
                        // Coefficient spreads rest days over working days: with 5 working days,
                        // rest is 2 and the coefficient is 1 + 2/5 = 1.4; with 6 it is 1 + 1/6,
                        // about 1.1667.
                        coeficiente = decimal.One + (diasDescanso/desde);

                        NotifyOfPropertyChange(() => CoeficienteDescanso);
                    }
                }
            }

            // With no variation attached the counter starts at zero; otherwise
            // OnSeleccionarVariacion restores it.
            if (Variacion == null)
            {
                NumDiasSeleccionados = 0;
            }
        }

        /// <summary>
        /// Reads and writes the attached variation when one exists, and the local field only while
        /// none does.
        /// </summary>
        public decimal CoeficienteDescanso
        {
            get
            {
                if (Variacion == null)
                {
                    return coeficiente;
                }

                return Variacion.CoeficienteDescanso;
            }
            set
            {
                if (Variacion == null)
                {
                    coeficiente = value;
                    NotifyOfPropertyChange(() => CoeficienteDescanso);
                    return;
                }

                if (Variacion.CoeficienteDescanso != value)
                {
                    Variacion.CoeficienteDescanso = value;
                }

                NotifyOfPropertyChange(() => CoeficienteDescanso);
            }
        }

        protected override void OnDayChanged(DiaPopup dia)
        {
            // Events raised while the grid is being built during initialization are ignored.
            if (!Inicializado)
            {
                return;
            }

            if (Days == null)
            {
                return;
            }

            if (dia.IsSelected)
            {
                AnyadirDiaALaVariacion(dia);
            }

            if (!dia.IsSelected)
            {
                EliminarDiaALaVariacion(dia);
            }

            // The count is taken from the grid, not from Variacion.Dias, so it matches the checked
            // cells even when nothing was removed from the variation.
            var count = Days.Count(x => x.IsSelected);
            NumDiasSeleccionados = count;

            var tipoDescripcion = ResourceProviderFactory.TranslateLabel(Tipo.ToString());

            if (Variacion != null)
            {
                // Description and total are rewritten on every change, e.g. three checked days
                // give "3 días de" followed by the translated type label.
                Variacion.Descripcion = $"{count} días de {tipoDescripcion}";
                Variacion.TotalDias = count;

                if (Tipo == TipoDiaYHoraEnum.HuelgaOCierrePatronal)
                {
                    Variacion.CoeficienteDescanso = coeficiente;
                }
            }
        }

        public override void OnSeleccionarVariacion()
        {
            if (Variacion != null)
            {
                // Restores the counter from the stored total when an existing variation is
                // selected.
                NumDiasSeleccionados = (int) Variacion.TotalDias;

                if (Variacion.Tipo == TipoDiaYHoraEnum.HuelgaOCierrePatronal)
                {
                    NotifyOfPropertyChange(() => CoeficienteDescanso);
                }
            }
        }

        private void EliminarDiaALaVariacion(DiaPopup dia)
        {
            // A new variation has no stored days yet, so there is nothing to remove.
            if (EsNueva)
            {
                return;
            }

            if (Variacion.Dias == null)
            {
                return;
            }

            // Days are matched to the grid cell by date.
            var found = Variacion.Dias.FirstOrDefault(x => x.Fecha == dia.Date);

            if (found != null)
            {
                Variacion.Dias.Remove(found);
            }
        }

        public override bool OnIsEnableDay(DateTime d, DateTime targetDate)
        {
            if (Tipo == TipoDiaYHoraEnum.DomingoSalesianoSabado)
            {
                // Saturdays and Sundays cannot be picked for this type; all other weekdays can.
                return (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
            }

            if (Tipo == TipoDiaYHoraEnum.DomingoSalesianoDomingo)
            {
                // Only Sundays are excluded for this type.
                return (d.DayOfWeek != DayOfWeek.Sunday);
            }

            // Every day is selectable for every other type.
            return true;
        }

        #endregion

        #region private methods

        private void AnyadirDiaALaVariacion(DiaPopup dia)
        {
            // The first checked day of a new variation creates it for the current year, month and
            // type and adds it to the shared collection, so later days go to the same object.
            if (EsNueva)
            {
                Variacion = new VariacionDiaYHoraDto
                {
                    Anyo = Anyo,
                    Mes = (int) Mes,
                    Tipo = Tipo
                };

                Variaciones.Add(Variacion);
            }

            if (Variacion.Dias == null)
            {
                Variacion.Dias = new List<DiaVariacionDto>();
            }


            var diaDto = new DiaVariacionDto
            {
                Fecha = dia.Date
            };

            // The duplicate check depends on how DiaVariacionDto defines equality, since a fresh
            // instance is compared each time.
            if (!Variacion.Dias.Contains(diaDto))
            {
                Variacion.Dias.Add(diaDto);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shows the strike information only for strike or employer lockout; initialization hides
        /// it first.
        /// </summary>
        public Visibility MostrarInfoHuelga
        {
            get
            {
                return mostrarInfoHuelga;
            }
            set
            {
                if (mostrarInfoHuelga == value)
                {
                    return;
                }
                mostrarInfoHuelga = value;
                NotifyOfPropertyChange(() => MostrarInfoHuelga);
            }
        }

        /// <summary>
        /// Number of checked days bound to the view; setting the same value raises no notification.
        /// </summary>
        public int NumDiasSeleccionados
        {
            get
            {
                return numDiasSeleccionado;
            }
            set
            {
                if (numDiasSeleccionado == value)
                {
                    return;
                }
                numDiasSeleccionado = value;
                NotifyOfPropertyChange(() => NumDiasSeleccionados);
            }
        }

        #endregion
    }
}
