/*
 * Backs the identification tab of a worker's record. It exposes the record, the location data and
 * the lookup lists the view binds to: marital status, sex, work centres, categories and CNO codes.
 * The constructor stores the inputs and then starts background loads of the CNO codes and the
 * street types without awaiting them. Assigning the work centres can fill in the record's work
 * centre when there is only one choice. Categories are read from the record's collective
 * agreement, not from the list the constructor receives.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Presentation.Helpers;
using System.Threading.Tasks;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Caliburn.Micro;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditTrabajadorIdentificacionViewModel : ToolbarEmptyViewModel, IEditTrabajadorIdentificacionViewModel
    {
        private FichaDto selectedFicha;
        private IList<TrabajadorCentroDto> centros;
        /// <summary>
        /// Only written by the CategoriasList setter; the getter reads categories from the record's
        /// agreement instead.
        /// </summary>
        private IList<CategoriaListDto> categoriasList;
        private IList<CodigoCNODto> codigosCnoList;

        /// <summary>
        /// SelectedFicha is assigned before Centros because the Centros setter reads SelectedFicha
        /// to auto-pick a single centre.
        /// </summary>
        public EditTrabajadorIdentificacionViewModel(LocationData locationData, ITrabajadorService trabajadorService, FichaDto ficha, IList<TrabajadorCentroDto> centros, IList<CategoriaListDto> categorias)
        {
            DisplayName = Labels.Identificacion;

            LocationData = locationData;

            TrabajadorService = trabajadorService;
            SelectedFicha = ficha;
            Centros = centros;
            CategoriasList = categorias;

            InitializeViewModel();
        }

        public void InitializeViewModel()
        {
            // Both loads run on thread-pool tasks; CodigosCnoList stays null until LoadCodigosCno
            // assigns it and raises its change.
            Task.Run(() => LoadCodigosCno());

            Task.Run(() => LocationData.LoadTiposVia());
        }

        #region Properties
        public LocationData LocationData { get; set; }

        public ITrabajadorService TrabajadorService { get; set; }

        public FichaDto SelectedFicha
        {
            get { return selectedFicha; }

            set
            {
                // An equal ficha raises no notification.
                if (!Equals(selectedFicha, value))
                {
                    selectedFicha = value;
                    NotifyOfPropertyChange(() => SelectedFicha);
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read from the translated values of TipoEstadoCivil; Sexos below does
        /// the same for TipoSexo.
        /// </summary>
        public Dictionary<TipoEstadoCivil, string> EstadosCiviles
        {
            get { return EnumExtensions.GetTranslatedValues<TipoEstadoCivil>(false); }
        }

        public Dictionary<TipoSexo, string> Sexos
        {
            get { return EnumExtensions.GetTranslatedValues<TipoSexo>(false); }
        }

        public IList<TrabajadorCentroDto> Centros
        {
            get
            {
                // A null list reads as a new empty list, which is then kept, so the getter never
                // returns null.
                if (centros == null)
                {
                    centros = new List<TrabajadorCentroDto>();
                }
                return centros;
            }
            set
            {
                centros = value;
                NotifyOfPropertyChange(() => Centros);

                // With exactly one centre and no work centre chosen yet, that centre becomes the
                // record's work centre. For example, one centre and a null CentroTrabajo sets it
                // to centros[0]. Two centres, or an existing choice, leave the record untouched.
                if (centros != null && centros.Count == 1 && SelectedFicha != null &&
                    SelectedFicha.DatosIdentificacion != null && SelectedFicha.DatosIdentificacion.CentroTrabajo == null)
                {
                    SelectedFicha.DatosIdentificacion.CentroTrabajo = centros[0];
                }

                // Raised even when nothing was assigned; the notification carries the name of the
                // final member in the expression, CentroTrabajo.
                NotifyOfPropertyChange(() => SelectedFicha.DatosIdentificacion.CentroTrabajo);
            }
        }

        public IList<CategoriaListDto> CategoriasList
        {
            get
            {
                // A missing link anywhere from SelectedFicha through DatosIdentificacion to
                // ConvenioColectivo yields a new empty list; otherwise the agreement's own
                // Categorias list is returned.
                if (SelectedFicha == null || SelectedFicha.DatosIdentificacion == null ||
                    SelectedFicha.DatosIdentificacion.ConvenioColectivo == null)
                {
                    return new List<CategoriaListDto>();
                }

                return SelectedFicha.DatosIdentificacion.ConvenioColectivo.Categorias;
            }
            set
            {
                if (Equals(value, categoriasList))
                    return;
                categoriasList = value;
                NotifyOfPropertyChange(() => CategoriasList);
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Runs synchronously; because InitializeViewModel calls it on a background task, the
        /// setter's notification is raised from that task.
        /// </summary>
        public void LoadCodigosCno()
        {
            CodigosCnoList = TrabajadorService.GetCodigosCno();
        }

        /// <summary>
        /// Null until LoadCodigosCno finishes; the setter notifies on every assignment, even of the
        /// same list.
        /// </summary>
        public IList<CodigoCNODto> CodigosCnoList
        {
            get
            {
                return codigosCnoList;
            }
            set
            {
                codigosCnoList = value;
                NotifyOfPropertyChange(() => CodigosCnoList);
            }
        }
        #endregion
    }
}
