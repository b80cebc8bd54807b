/*
 * Provides a short worker list. GetItems fills the AllList cache through
 * GetAllTrabajadoresListShort, and Filtrar rebuilds ItemsList from that cache by date range and
 * leave status. Only a change of SelectedEmpresa clears the cache; the date and leave setters
 * re-filter the cached rows. There is no centro filter and no ficha reduction here, so every row
 * that passes both checks is shown.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class ListViewModelProviderByEmpresaShort : ListViewModelProvider<TrabajadorDto, TrabajadorListDto>
    {
        private ITrabajadorService TrabajadorService { get; set; }

        private bool ocultarTrabajadoresEnBaja;
        public bool OcultarTrabajadoresEnBaja
        {
            get
            {
                return ocultarTrabajadoresEnBaja;
            }
            set
            {
                if (value != ocultarTrabajadoresEnBaja)
                {
                    ocultarTrabajadoresEnBaja = value;
                    GetItems();
                }
            }
        }

        private DateTime? fechaDesde;
        public DateTime? FechaDesde
        {
            get { return fechaDesde.ValueOrNull(); }
            set
            {
                if (value != fechaDesde)
                {
                    fechaDesde = value;
                    GetItems();
                }
            }
        }

        private DateTime? fechaHasta;
        public DateTime? FechaHasta
        {
            get { return fechaHasta.ValueOrNull(); }
            set
            {
                if (value != fechaHasta)
                {
                    fechaHasta = value;
                    GetItems();
                }
            }
        }

        public EmpresaSelectableDto selectedEmpresa;
        /// <summary>
        /// A different company, or null, clears AllList so the next load asks the service again.
        /// Assigning the same instance does nothing.
        /// </summary>
        public EmpresaSelectableDto SelectedEmpresa
        {
            get
            {
                return selectedEmpresa;
            }
            set
            {
                if (value != selectedEmpresa)
                {
                  selectedEmpresa = value;
                  AllList = null;
                  GetItems();
                }
            }
        }

        public List<TrabajadorListDto> AllList { get; set; }

        /// <summary>
        /// Fields are set directly, so construction does not load anything.
        /// OcultarTrabajadoresEnBaja starts on.
        /// </summary>
        public ListViewModelProviderByEmpresaShort(ITrabajadorService service,  EmpresaSelectableDto _selectedEmpresa) : base(service)
        {
            TrabajadorService = service;
            selectedEmpresa = _selectedEmpresa;
            ocultarTrabajadoresEnBaja = true;
        }

        public override void GetItems()
        {
            // Loads once per company; later calls only re-run Filtrar on the cached list.
            if ( AllList == null)
            {
                // Null is passed straight to the service, with no loop over company ids.
                if ( SelectedEmpresa == null)
                    AllList = TrabajadorService.GetAllTrabajadoresListShort(null).ToList();
                else
                    AllList = TrabajadorService.GetAllTrabajadoresListShort(SelectedEmpresa.Id).ToList();
            }

            Filtrar();
        }

        public void Filtrar()
        {
            try {
                IList<TrabajadorListDto> listaFiltrada = new List<TrabajadorListDto>();
                foreach (var item in AllList)
                {
                    // A row is skipped here only when it has an alta before the end of FechaHasta
                    // and a baja before the start of FechaDesde. Example for a range of day 10 to
                    // day 20: alta day 2 with baja day 8 is skipped. Alta day 25 passes this step,
                    // and a row without alta never fails it.
                    if (FechaDesde != null && FechaHasta != null)
                    {
                        if (item.FechaAlta != null && item.FechaAlta.Value.StartOfDay() < FechaHasta.Value.EndOfDay())
                        {
                            if (item.FechaBaja != null && item.FechaBaja.Value.EndOfDay() < FechaDesde.Value.StartOfDay())
                            {
                                continue;
                            }
                        }
                    }
                    // Rows without FechaBaja always pass. Rows with one need ActivoEnDichoPeriodo
                    // to accept the current range, whose bounds may be null.
                    if (OcultarTrabajadoresEnBaja)
                    {
                        if (item.FechaBaja != null && !item.ActivoEnDichoPeriodo(FechaDesde, FechaHasta)) 
                        {
                            continue;
                        }
                    }
                    listaFiltrada.Add(item);
                }
                ItemsList = new ObservableCollection<TrabajadorListDto>(listaFiltrada);
            }
            catch (Core.Domain.Exceptions.UnauthorizedException)
            {
                // An UnauthorizedException while filtering shows an empty list. A null AllList, or
                // an error during loading, is not caught here.
                ItemsList = new ObservableCollection<TrabajadorListDto>();
            }
        }
    }
}
