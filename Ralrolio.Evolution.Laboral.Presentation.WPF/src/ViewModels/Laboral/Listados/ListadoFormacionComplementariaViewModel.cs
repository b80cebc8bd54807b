/*
 * Supplies the data for a report listing workers' complementary training, filtered by period, by
 * one chosen training and by a current-only flag. The constructor loads every training into the
 * selection list and turns on the inactive-worker checks inherited from the base view model.
 * Choosing or clearing the training also turns the "workers without the selected training" option
 * on or off. GetReportDataSource sends the selected workers and every filter to the training
 * service, and throws when nothing comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;


namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
	[AccessPermissionRestrictionAttribute("AccesoListadoFormacionComplementaria")]
	public class ListadoFormacionComplementariaViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoFormacionComplementariaViewModel
	{
		private DateTime? periodoInicioFormacion;
		private DateTime? periodoFinFormacion;
		private FormacionComplementariaDto formacionComplementaria;
		private IList<FormacionComplementariaDto> formacionescomplementarias;
		private bool isEnabledMostrarTrabSinFormacionSeleccionada;
		private bool mostrarTrabajadoresSinLaFormacionSeleccionada;
		private bool soloMostrarFormacionesVigentes;

		/// <summary>
		/// The full training list is loaded once, here, so the selector is filled before the view
		/// binds. Trainings added later will not appear until a new instance is created.
		/// </summary>
		public ListadoFormacionComplementariaViewModel(IListadoService listadoService, IFormacionComplementariaService formacionService, IFormacionComplementariaTrabajadorService formacionTrabajadorService,
			IPreferenciaService preferenciaService)
			: base(listadoService, preferenciaService, null)
		{
			this.FormacionService = formacionService;
			this.FormacionTrabajadorService = formacionTrabajadorService;

			this.SetReportName("ListadoFormacionComplementariaReport");

			MostrarChecksBaja = true;
			MostrarCheckTrabajadoresBaja = true;
			// The base field is written directly rather than through a property.
			this.visualizarTrabajadoresConFechaDeBaja = true;

			Formacionescomplementarias = FormacionService.GetAll();
		}

		public IFormacionComplementariaService FormacionService { get; set; }

		public IFormacionComplementariaTrabajadorService FormacionTrabajadorService { get; set; }

		/// <summary>
		/// Like every setter below, it notifies only on a real change, so setting the same value
		/// twice raises no event.
		/// </summary>
		public DateTime? PeriodoInicioFormacion
		{
			get { return periodoInicioFormacion; }
			set
			{
				if (periodoInicioFormacion != value)
				{
					periodoInicioFormacion = value;
					this.NotifyOfPropertyChange(nameof(PeriodoInicioFormacion));
				}
			}
		}

		public DateTime? PeriodoFinFormacion
		{
			get { return periodoFinFormacion; }
			set
			{
				if (periodoFinFormacion != value)
				{
					periodoFinFormacion = value;
					this.NotifyOfPropertyChange(nameof(PeriodoFinFormacion));
				}
			}
		}

		/// <summary>
		/// When the training is cleared, the "without training" flag is reset through its field.
		/// Notification is then raised by hand, and the option is disabled. For example: pick a
		/// training, tick the option, then clear the training. The option becomes false and greyed
		/// out, so the report never asks for workers lacking a training when none is chosen.
		/// </summary>
		public FormacionComplementariaDto FormacionComplementaria
		{
			get { return formacionComplementaria; }
			set
			{
				if (value != formacionComplementaria)
				{
					formacionComplementaria = value;
					this.NotifyOfPropertyChange(nameof(FormacionComplementaria));

					if (value == null)
					{
						this.mostrarTrabajadoresSinLaFormacionSeleccionada = false;
						NotifyOfPropertyChange(() => MostrarTrabajadoresSinLaFormacionSeleccionada);
						IsEnabledMostrarTrabSinFormacionSeleccionada = false;
					}
					else
					{
						// Only the enabled state changes here. An earlier false value of the
						// option is kept until the user ticks it.
						IsEnabledMostrarTrabSinFormacionSeleccionada = true;
					}
				}
			}
		}

		public IList<FormacionComplementariaDto> Formacionescomplementarias
		{
			get { return formacionescomplementarias; }
			set
			{
				if (value != formacionescomplementarias)
				{
					formacionescomplementarias = value;
					this.NotifyOfPropertyChange(nameof(Formacionescomplementarias));
				}
			}
		}

		public bool IsEnabledMostrarTrabSinFormacionSeleccionada
		{
			get { return isEnabledMostrarTrabSinFormacionSeleccionada; }
			set
			{
				if (value != isEnabledMostrarTrabSinFormacionSeleccionada)
				{
					isEnabledMostrarTrabSinFormacionSeleccionada = value;
					this.NotifyOfPropertyChange(nameof(IsEnabledMostrarTrabSinFormacionSeleccionada));
				}
			}
		}

		public bool MostrarTrabajadoresSinLaFormacionSeleccionada
		{
			get { return mostrarTrabajadoresSinLaFormacionSeleccionada; }
			set
			{
				if (value != mostrarTrabajadoresSinLaFormacionSeleccionada)
				{
					mostrarTrabajadoresSinLaFormacionSeleccionada = value;
					this.NotifyOfPropertyChange(nameof(MostrarTrabajadoresSinLaFormacionSeleccionada));
				}
			}
		}

		public bool SoloMostrarFormacionesVigentes
		{
			get { return soloMostrarFormacionesVigentes; }
			set
			{
				if (value != soloMostrarFormacionesVigentes)
				{
					soloMostrarFormacionesVigentes = value;
					this.NotifyOfPropertyChange(nameof(SoloMostrarFormacionesVigentes));
				}
			}
		}

		/// <summary>
		/// Null period bounds and a null training are passed to the service as they are.
		/// </summary>
		public override object GetReportDataSource()
		{
			// Only workers whose IsSelected is true are sent. With none selected, an empty list
			// still reaches the service.
			var formacionTrabajadorList = FormacionTrabajadorService.GetFormacionesListado(Trabajadores.Where(x => x.IsSelected).ToList(),
				PeriodoInicioFormacion, PeriodoFinFormacion, FormacionComplementaria, SoloMostrarFormacionesVigentes, MostrarTrabajadoresSinLaFormacionSeleccionada);

			// An empty result throws ReportEmptyException with the localized "no data" label
			// instead of returning an empty list.
			if (formacionTrabajadorList.Count == 0)
			{
				throw new ReportEmptyException(Labels.InformeSinDatos);
			}

			return formacionTrabajadorList;
		}
	}
}
