/*
 * Holds the advanced search criteria for workers as bindable properties. When Buscar runs, it
 * passes all of them at once to the worker service and shows the result. By default only workers
 * are searched, not professionals.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The advanced search of workers: the workers (and professionals) matching the identification, personal,
    /// contract and registration-date criteria given.
    /// </summary>
    [AccessPermissionRestriction("AccesoBuscarTrabajadores")]
    public class BusquedaAvanzadaTrabajadorViewModel : DXDockingScreen
    {
        public BusquedaAvanzadaTrabajadorViewModel(ITrabajadorService trabajadorService)
        {
            TrabajadorService = trabajadorService;
            // Workers are searched by default; professionals are included only when
            // IncluirProfesionales is set.
            IncluirTrabajadores = true;
        }

        private ITrabajadorService TrabajadorService { get; set; }

        public bool IncluirTrabajadores { get; set; }
        public bool IncluirProfesionales { get; set; }
        public string NIF { get; set; }
        public string NAF { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string Telefono { get; set; }
        public TipoSexo? Sexo { get; set; }
        public TipoEstadoCivil? EstadoCivil { get; set; }
        public ContratoConTiposDto Contrato { get; set; }
        public bool ContratoTiempoParcial { get; set; }
        public LimiteGrupoTarifaDto Tarifa { get; set; }
        public TipoNivelFormativo? NivelFormativo { get; set; }
        public DateTime? AltaDesde { get; set; }
        public DateTime? AltaHasta { get; set; }
        public DateTime? BajaDesde { get; set; }
        public DateTime? BajaHasta { get; set; }

        /// <summary>
        /// Each search replaces the whole collection, so the setter notifies the binding.
        /// </summary>
        private ObservableCollection<TrabajadorListDto> resultados;
        public ObservableCollection<TrabajadorListDto> Resultados
        {
            get { return resultados; }
            set { resultados = value; NotifyOfPropertyChange(() => Resultados); }
        }

        public void Buscar()
        {
            // The service call runs inside RunWithLoading, which returns its result. Every
            // criterion is passed as it stands, in the order the service expects; swapping two of
            // the string criteria would still compile but would search the wrong field.
            Resultados = new ObservableCollection<TrabajadorListDto>(RunWithLoading(() => TrabajadorService.BuscarTrabajadores(IncluirTrabajadores, IncluirProfesionales,
                NIF, NAF, Codigo, Nombre, Telefono, Sexo, EstadoCivil, Contrato, ContratoTiempoParcial, Tarifa, NivelFormativo, AltaDesde, AltaHasta, BajaDesde, BajaHasta)));
        }
    }
}
