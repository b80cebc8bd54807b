/*
 * Builds the worker list for a company and centro screen. GetItems loads TrabajadorListDto rows
 * from ITrabajadorService into the AllList cache, and Filtrar derives ItemsList from that cache.
 * Filtrar applies the date range, leave status, empresa and centro, and can keep only each
 * worker's highest NumeroFicha. Three setters clear AllList before calling GetItems, so the rows
 * are fetched again: SelectedEmpresa and the bonificación and departamento flags. The remaining
 * setters reuse the cache and only re-filter. The constructor sets fields without loading, so a
 * first GetItems call is needed to fill the list.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class ListViewModelProviderByEmpresaCentro : ListViewModelProvider<TrabajadorDto, TrabajadorListDto>
    {
        private ITrabajadorService TrabajadorService { get; set; }

        private CountdownEvent contador;

        public EmpresaSelectableDto selectedEmpresa;
        /// <summary>
        /// Assigning the same instance does nothing. A different value, null included, drops the
        /// cache, so rows are fetched again for that company, or for every company when it is null.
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

        private CentroListDto selectedCentro;
        /// <summary>
        /// There is no equality check here, so assigning the same centro still re-filters. The
        /// cache is kept because loading depends only on the company, and centro is applied inside
        /// Filtrar.
        /// </summary>
        public CentroListDto SelectedCentro
        {
            get
            {
                return selectedCentro;
            }
            set
            {
                selectedCentro = value;
                GetItems();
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

        private bool mostrarSoloUltimaFicha;
        public bool MostrarSoloUltimaFicha
        {
            get
            {
                return mostrarSoloUltimaFicha;
            }
            set
            {
                if (value != mostrarSoloUltimaFicha)
                {
                    mostrarSoloUltimaFicha = value;
                    GetItems();
                }
            }
        }

        private bool mostrarTrabajadoresConBonificacion;
        public bool MostrarTrabajadoresConBonificacion
        {
            get
            {
                return mostrarTrabajadoresConBonificacion;
            }
            set
            {
                if (value != mostrarTrabajadoresConBonificacion)
                {
                    mostrarTrabajadoresConBonificacion = value;
                    // The flag is handed to the service before AllList is cleared, so the reload
                    // in GetItems runs with the new value.
                    TrabajadorService.TrabajadoresConBonificacion = mostrarTrabajadoresConBonificacion;
                    AllList = null;
                    GetItems();
                }
            }
        }

        private bool mostrarTrabajadoresConDepartamento;
        public bool MostrarTrabajadoresConDepartamento
        {
            get
            {
                return mostrarTrabajadoresConDepartamento;
            }
            set
            {
                if (value != mostrarTrabajadoresConDepartamento)
                {
                    mostrarTrabajadoresConDepartamento = value;
                    // Same order as the bonificación flag: the service flag is set first, then the
                    // cache is reset and reloaded.
                    TrabajadorService.TrabajadoresConDepartamento = mostrarTrabajadoresConDepartamento;
                    AllList = null;
                    GetItems();
                }
            }
        }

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

        /// <summary>
        /// Holds the unfiltered rows. Null means not loaded yet, and it is the only signal GetItems
        /// uses to call the service.
        /// </summary>
        public List<TrabajadorListDto> AllList { get; set; }

        /// <summary>
        /// Stores the initial selection in the backing fields, bypassing the setters, so nothing is
        /// loaded here. SoloUltimaFicha and OcultarTrabajadoresEnBaja both start on.
        /// </summary>
        public ListViewModelProviderByEmpresaCentro(ITrabajadorService service, EmpresaSelectableDto _selectedEmpresa, CentroListDto _selectedCentro) : base(service)
        {
            TrabajadorService = service;
            selectedEmpresa = _selectedEmpresa;
            selectedCentro = _selectedCentro;
            mostrarSoloUltimaFicha = true;
            ocultarTrabajadoresEnBaja = true;
        }

        private object lockList = new Object();

        /// <summary>
        /// Calls GetListTrabajadorListDto once per id and flattens the results. Task.WhenAll keeps
        /// the input order, so rows come out grouped by company in the order of empresasIds. An
        /// empty id list gives an empty list.
        /// </summary>
        private async Task<List<TrabajadorListDto>> GetTrabajadores(IList<int> empresasIds)
        {
            return (await Task.WhenAll(empresasIds.Select(async empresaId =>
            {
                return TrabajadorService.GetListTrabajadorListDto(empresaId);
            }))).SelectMany(x => x).ToList();
        }

        /// <summary>
        /// Loads only when AllList is null, then always re-filters, so filter-only changes never
        /// hit the service.
        /// </summary>
        public override void GetItems()
        {
            if ( AllList == null)
            {
                
                if ( SelectedEmpresa == null)
                {
                    AllList = new List<TrabajadorListDto>();

                    // With no company selected, rows for every id from GetEmpresasId are gathered,
                    // waiting synchronously on GetTrabajadores so AllList is complete before
                    // Filtrar runs.
                    IList<int> empresas = TrabajadorService.GetEmpresasId();
                    AllList = GetTrabajadores(empresas).GetAwaiter().GetResult();
                }
                else
                {
                    AllList = TrabajadorService.GetListTrabajadorListDto(SelectedEmpresa.Id).ToList();
                }
            }
               
            {

                Filtrar();
            }
        }

        /// <summary>
        /// Requires AllList to be loaded, since a null AllList makes the foreach throw outside the
        /// catch. Each row passes the date, leave, empresa and centro checks in that order, then
        /// the optional last-ficha reduction. The result replaces ItemsList.
        /// </summary>
        public void Filtrar()
        {
            try {
                IList<TrabajadorListDto> listaFiltrada = new List<TrabajadorListDto>();
                foreach (var item in AllList)
                {
                    // Applies only when both bounds are set. Example for a range of day 10 to day
                    // 20: a row with alta on day 21 is skipped, and so is one with baja on day 9.
                    // A row missing alta or baja passes on that side.
                    if (FechaDesde != null && FechaHasta != null)
                    {
                        DateTime rangoDesde = ((DateTime)FechaDesde).StartOfDay();
                        DateTime rangoHasta = ((DateTime)FechaHasta).EndOfDay();

                        DateTime? fAlta = item.FechaAlta?.StartOfDay();

                        DateTime? fBaja = item.FechaBaja?.EndOfDay();


                        if (fAlta != null && fAlta > rangoHasta)
                        {
                            continue;
                        }
                        if (fBaja != null && fBaja < rangoDesde)
                        {
                            continue;
                        }
                    }
                    // Rows without FechaBaja always pass this step. Rows with one stay only if
                    // ActivoEnDichoPeriodo accepts the current range, whose bounds may be null.
                    if (OcultarTrabajadoresEnBaja)
                    {
                        if (item.FechaBaja != null && !item.ActivoEnDichoPeriodo(FechaDesde, FechaHasta))
                        {
                            continue;
                        }
                    }
                    // A null empresa or centro means no restriction on that field.
                    if (SelectedEmpresa == null || SelectedEmpresa.Id == item.EmpresaId)
                    {
                        if (SelectedCentro == null || (SelectedCentro).Id == item.CentroId)
                        {
                            listaFiltrada.Add(item);
                        }
                    }
                }

                // Runs after the other filters, so the highest ficha is chosen only among
                // surviving rows. Example: worker Id 7 with fichas 1 and 3 keeps only ficha 3; if
                // two rows share the maximum, both stay.
                if (MostrarSoloUltimaFicha)
                {
                    IList<TrabajadorListDto> listaAux = new List<TrabajadorListDto>();

                    Dictionary<int, List<int>> listaFichasTrab = new Dictionary<int, List<int>>();
                    foreach (var item in listaFiltrada)
                    {
                        if (listaFichasTrab.ContainsKey(item.Id))
                        {
                            listaFichasTrab[item.Id].Add(item.NumeroFicha);
                        }
                        else
                        {
                            listaFichasTrab.Add(item.Id, new List<int>() { item.NumeroFicha });
                        }
                    }

                    // Maps each worker Id to its highest NumeroFicha, which the Where below
                    // compares against.
                    Dictionary<int, int> dictFichas = listaFichasTrab.ToDictionary(x => x.Key, x => x.Value.Max());

                    listaFiltrada = listaFiltrada
                        .Where(x => dictFichas[x.Id] == x.NumeroFicha)
                   .ToList();
                }
                ItemsList = new ObservableCollection<TrabajadorListDto>(listaFiltrada);
            }
            catch (Core.Domain.Exceptions.UnauthorizedException)
            {
                // An UnauthorizedException raised during filtering leaves the view with an empty
                // list instead of propagating. Errors from loading in GetItems are not caught
                // here.
                ItemsList = new ObservableCollection<TrabajadorListDto>();
            }
        }
    }
}
