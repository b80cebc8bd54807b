/*
 * Lets the user assign one complementary training, dated to a chosen period, to the workers ticked
 * in the inherited company, centre and worker grid. The constructor sets three base-class flags
 * about baja workers, fills the list of trainings from the training service and sets the period to
 * the current date. Save then checks that at least one worker is ticked and that a training is
 * chosen. It then hands the ticked workers, the period and the training to the worker-training
 * service and confirms with a message.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
	using Ralrolio.Core.Presentation.Helpers;
	using Ralrolio.Core.Presentation.Restricters;
	using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
	using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
	using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
	using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/* FORMACIÓN COMPLEMENTARIA */

	[AccessPermissionRestriction("AccesoAsignacionFormacionComplementaria")]
	public class AsignacionFormacionComplementariaViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IFiltroGridEmpresaCentroGridTrabajadorViewModel
	{
		public AsignacionFormacionComplementariaViewModel(IListadoService listadoService,
			IPreferenciaService preferenciaService, IAsesorDeskService asesorDeskService,
			IFormacionComplementariaService formacionService, IFormacionComplementariaTrabajadorService formacionTrabajadorService) :
			base(listadoService, preferenciaService, asesorDeskService)
		{
			FormacionService = formacionService;
			FormacionTrabajadorService = formacionTrabajadorService;

			MostrarChecksBaja = true;
			MostrarCheckTrabajadoresBaja = true;
			VisualizarTrabajadoresConFechaDeBaja = true;
			// The list is fetched from the training service here. FormacionComplementaria stays
			// null until the user picks an entry, and Save refuses to run until one is picked.
			Formacionescomplementarias = FormacionService.GetAll();
			// DateTime.Now includes the time of day, and Save passes the value unchanged to the
			// assignment call.
			PeriodoFormacion = DateTime.Now;
		}

		#region Service

		public IFormacionComplementariaService FormacionService { get; set; }
		public IFormacionComplementariaTrabajadorService FormacionTrabajadorService { get; set; }

		#endregion Service

		#region Propiedades

		private DateTime periodoFormacion;

		public DateTime PeriodoFormacion
		{
			get { return periodoFormacion; }
			set
			{
				if (periodoFormacion != value)
				{
					periodoFormacion = value;
					NotifyOfPropertyChange("PeriodoFormacion");
				}
			}
		}

		private FormacionComplementariaDto formacionComplementaria;

		public FormacionComplementariaDto FormacionComplementaria
		{
			get { return formacionComplementaria; }
			set
			{
				if (value != formacionComplementaria)
				{
					formacionComplementaria = value;
					NotifyOfPropertyChange("FormacionComplementaria");
				}
			}
		}

		private IList<FormacionComplementariaDto> formacionescomplementarias;

		public IList<FormacionComplementariaDto> Formacionescomplementarias
		{
			get { return formacionescomplementarias; }
			set
			{
				if (value != formacionescomplementarias)
				{
					formacionescomplementarias = value;
					NotifyOfPropertyChange("Formacionescomplementarias");
				}
			}
		}

		#endregion Propiedades

		public override void Save()
		{
			// Workers count by their IsSelected flag. With none ticked, the TrabajadoresError
			// message is shown and nothing is saved.
			if (this.Trabajadores.Where(x => x.IsSelected).Count() == 0)
			{
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.TrabajadoresError);
				return;
			}

			if (FormacionComplementaria == null)
			{
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.DebeSeleccionarFormacionAsignar);
				return;
			}

			// ToList turns the ticked workers into a list before the call, rather than passing a
			// lazy query over Trabajadores. The success message follows as soon as the call
			// returns, so a failure can only show up as an exception from the service.
			FormacionTrabajadorService.AsignarFormacionTrabajadores(this.Trabajadores.Where(x => x.IsSelected).ToList(), PeriodoFormacion, FormacionComplementaria);
			DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.FormacionAsignadaCorrectamente);
			return;
		}
	}
}
