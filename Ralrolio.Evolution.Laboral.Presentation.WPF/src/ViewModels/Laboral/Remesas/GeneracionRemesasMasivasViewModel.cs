/*
 * Drives bulk generation of SEPA payroll payment batches: the user picks payslip kinds, a payment
 * method, a payment date and a transfer concept, and the base filter class loads companies and
 * centres and calls ObtenerTrabajadores to fill the worker grid. Save validates the selection,
 * groups the selected workers by paying account and stores one batch per account through
 * IRemesaService. CreateFileEmpresaCentroTrabajador writes one XML transfer file per account
 * instead. The payslip-kind flags share state: anticipos and embargos exclude most other kinds,
 * and most toggles reload the companies and rebuild the concept. Incoming batch update and delete
 * messages refresh the worker list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;

using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using System.Security.Cryptography;
using Unity;
using Unity.Resolution;

using Caliburn.Micro;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using System.Resources;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Remesas
{
    /// <summary>
    /// Screen for creating payment batches from payslips; it implements the payroll-payment
    /// view-model contract and listens on the event aggregator for batch updates and deletions.
    /// </summary>
    [AccessPermissionRestriction("AccesoRemesas")]
    [EditPermissionRestriction("CrudRemesas")]
    public class GeneracionRemesasMasivasViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel,
        IPagoNominasNorma34SEPAViewModel, IEditPermissionRestriction,
        IHandle<DtoUpdatedMessage<RemesaDto>>, IHandle<DeleteDtoMessage>
    {
        /// <summary>
        /// Stored from the constructor; Validate resolves its own window manager from the container
        /// when it shows its error dialog.
        /// </summary>
        private IWindowManager WindowManager { get; set; }
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        private TipoFicheroEnum selectedTipoFichero;
        private DateTime fechaPago;
        /// <summary>
        /// Filled lazily by the MetodosPago getter on first read.
        /// </summary>
        Dictionary<MetodoPagoEnum, string> metodosPago;
        MetodoPagoEnum selectedMetodoPago;
        /// <summary>
        /// Payslip-kind flags read by ObtenerTrabajadores and Save. The setters clear each other
        /// through these fields rather than the properties, so the cleared flag's own LoadEmpresas
        /// and concept rebuild do not run; PropertyChanged is raised by hand instead.
        /// </summary>
        bool pagasExtra;
        bool atrasos;
        bool bonus;
        bool anticipos;
        bool embargosJudiciales;
        bool finiquitosImportesNominas;
        bool finiquitosImportesLiquidacion;
        bool refundirTransferencias;
        bool utilizarCuentaBancoCentroTrabajador;
        string concepto = string.Empty;
        /// <summary>
        /// Starts true, so the constructor's call to SetConceptoTransferencia yields a default
        /// concept of the form "PAGO DE NOMINA DE &lt;MES&gt;".
        /// </summary>
        bool nominasDelPeriodo = true;

        /// <summary>
        /// Tipo de salida del fichero
		/// </summary>
        public virtual Dictionary<TipoFicheroEnum, string> TiposFichero { get { return EnumExtensions.GetTranslatedValues<TipoFicheroEnum>(false); } }
        public TipoFicheroEnum SelectedTipoFichero
        {
            get
            {
                return selectedTipoFichero;
            }
            set
            {
                if (value != selectedTipoFichero)
                {
                    selectedTipoFichero = value;
                    NotifyOfPropertyChange(() => SelectedTipoFichero);
                }
            }
        }

        /// <summary>
        /// Fecha de pago utilizada en el fichero
        /// </summary>
        public DateTime FechaPago
        {
            get
            {
                return fechaPago;
            }
            set
            {
                if (value != fechaPago)
                {
                    fechaPago = value;
                    NotifyOfPropertyChange(() => FechaPago);
                }
            }
        }

        /// <summary>
        /// The first read builds the translated list and selects TRF; if TRF is already selected,
        /// the setter's equality check skips the reload, otherwise LoadEmpresas runs from inside
        /// this getter.
        /// </summary>
        public Dictionary<MetodoPagoEnum, string> MetodosPago
        {
            get
            {
                if (metodosPago == null)
                {
                    metodosPago = EnumExtensions.GetTranslatedValues<MetodoPagoEnum>(false);
                    SelectedMetodoPago = MetodoPagoEnum.TRF;
                }
                return metodosPago;
            }
        }

        /// <summary>
        /// Changing the method reloads companies because the worker query in ObtenerTrabajadores
        /// filters by SelectedMetodoPago; setting the same value does nothing.
        /// </summary>
        public MetodoPagoEnum SelectedMetodoPago
        {
            get
            {
                return selectedMetodoPago;
            }
            set
            {
                if (value != selectedMetodoPago)
                {
                    selectedMetodoPago = value;
                    NotifyOfPropertyChange(() => SelectedMetodoPago);
                    LoadEmpresas();
                }
            }
        }

        /// <summary>
        /// SetConceptoTransferencia only appends text, so the concept is cleared first; otherwise
        /// the old " DE &lt;MES&gt;" suffix would remain and the new month would be added after it.
        /// </summary>
        public override DateTime PeriodoInicial
        {
            get
            {
                return base.PeriodoInicial;
            }
            set
            {
                base.PeriodoInicial = value;
                Concepto = string.Empty;
                SetConceptoTransferencia();
            }
        }

        /// <summary>
        /// Concepto que se pone en los ficheros que exportamos, por defecto es el mes de pago.
		/// </summary>
        public string Concepto
        {
            get
            {
                return concepto;
            }
            set
            {
                if (value != concepto)
                {
                    concepto = value;
                    NotifyOfPropertyChange(() => Concepto);
                }
            }
        }

        /// <summary>
        /// Si está marcado obtenemos las nóminas de tipo nómina
		/// </summary>
        public bool NominasDelPeriodo
        {
            get
            {
                return nominasDelPeriodo;
            }
            // No equality check: every assignment, even of the same value, reloads companies and
            // rebuilds the concept from empty. Setting true clears anticipos and embargos, which
            // cannot be combined with ordinary payslips.
            set
            {
                nominasDelPeriodo = value;
                if (value)
                {
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);
                }
                NotifyOfPropertyChange(() => NominasDelPeriodo);
                LoadEmpresas();
                Concepto = string.Empty;
                SetConceptoTransferencia();
            }
        }

        /// <summary>
        /// Si está marcado obtenemos las nóminas de tipo paga extra
		/// </summary>
        public bool PagasExtra
        {
            get
            {
                return pagasExtra;
            }
            // Same rules as NominasDelPeriodo: true clears anticipos and embargos, and the concept
            // is rebuilt so "PAGA EXTRA" is added or dropped.
            set
            {
                pagasExtra = value;
                if (value)
                {
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);
                }
                NotifyOfPropertyChange(() => PagasExtra);
                LoadEmpresas();
                Concepto = string.Empty;
                SetConceptoTransferencia();
            }
        }

        /// <summary>
        /// Si está marcado obtenemos las nóminas de tipo atraso
		/// </summary>
        public bool Atrasos
        {
            get
            {
                return atrasos;
            }
            // Clears anticipos and embargos when set, and reloads companies, but leaves the
            // concept unchanged; SetConceptoTransferencia adds no text for arrears.
            set
            {
                atrasos = value;
                if (value)
                {
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);

                }
                NotifyOfPropertyChange(() => Atrasos);
                LoadEmpresas();
            }
        }

        /// <summary>
        /// Si está marcado se obtienen las nóminas de tipo Bonus
		/// </summary>
        public bool Bonus
        {
            get
            {
                return bonus;
            }
            // Behaves like Atrasos: reloads companies, clears anticipos and embargos on true, and
            // leaves the concept alone because it has no bonus text.
            set
            {
                bonus = value;
                if (value)
                {
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);

                }
                NotifyOfPropertyChange(() => Bonus);
                LoadEmpresas();
            }
        }

        /// <summary>
        /// Si está marcado se obtienen las nóminas de tipo anticipos
		/// </summary>
        public bool Anticipos
        {
            get
            {
                return anticipos;
            }
            // Setting true leaves anticipos as the only selected kind by clearing every other
            // flag, including embargos. The concept is not rebuilt here.
            set
            {
                anticipos = value;
                if (value)
                {
                    nominasDelPeriodo = false;
                    NotifyOfPropertyChange(() => NominasDelPeriodo);
                    pagasExtra = false;
                    NotifyOfPropertyChange(() => PagasExtra);
                    atrasos = false;
                    NotifyOfPropertyChange(() => Atrasos);
                    bonus = false;
                    NotifyOfPropertyChange(() => Bonus);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);
                    finiquitosImportesNominas = false;
                    NotifyOfPropertyChange(() => FiniquitosImportesNominas);
                    finiquitosImportesLiquidacion = false;
                    NotifyOfPropertyChange(() => FiniquitosImportesLiquidacion);
                }
                NotifyOfPropertyChange(() => Anticipos);
                LoadEmpresas();
            }
        }

        /// <summary>
        /// Si está marcado se obtienen las nóminas de tipo Embargos Judiciales
		/// </summary>
        public bool EmbargosJudiciales
        {
            get
            {
                return embargosJudiciales;
            }
            // Setting true leaves embargos as the only selected kind. The concept is then rebuilt
            // from empty; for example, with every other flag cleared it becomes "PAGO DE EMBARGO
            // JUDICIAL DE <MES>", because the trailing slash after the last kind is trimmed before
            // the month is added.
            set
            {
                embargosJudiciales = value;
                if (value)
                {
                    nominasDelPeriodo = false;
                    NotifyOfPropertyChange(() => NominasDelPeriodo);
                    pagasExtra = false;
                    NotifyOfPropertyChange(() => PagasExtra);
                    atrasos = false;
                    NotifyOfPropertyChange(() => Atrasos);
                    bonus = false;
                    NotifyOfPropertyChange(() => Bonus);
                    finiquitosImportesNominas = false;
                    NotifyOfPropertyChange(() => FiniquitosImportesNominas);
                    finiquitosImportesLiquidacion = false;
                    NotifyOfPropertyChange(() => FiniquitosImportesLiquidacion);
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                }
                NotifyOfPropertyChange(() => EmbargosJudiciales);
                LoadEmpresas();
                Concepto = string.Empty;
                SetConceptoTransferencia();
            }
        }

        /// <summary>
        /// Si está marcado se obtienen las nóminas de tipo Finiquitos en el mes de importes en nómina
		/// </summary>
        public bool FiniquitosImportesNominas
        {
            get
            {
                return finiquitosImportesNominas;
            }
            // Unlike anticipos and embargos, settlements can be combined with ordinary payslips
            // and extra pays; only those two exclusive kinds are cleared. The concept gains
            // "FINIQUITO" if either settlement flag is set.
            set
            {
                finiquitosImportesNominas = value;
                if (value)
                {
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);
                }
                NotifyOfPropertyChange(() => FiniquitosImportesNominas);
                LoadEmpresas();
                Concepto = string.Empty;
                SetConceptoTransferencia();
            }
        }

        /// <summary>
        /// Si está marcado se obtienen las nóminas de tipo Finiquitos en el mes de importes en liquidación
		/// </summary>
        public bool FiniquitosImportesLiquidacion
        {
            get
            {
                return finiquitosImportesLiquidacion;
            }
            // Same rules as FiniquitosImportesNominas; both settlement flags share a single
            // "FINIQUITO" entry in the concept.
            set
            {
                finiquitosImportesLiquidacion = value;
                if (value)
                {
                    anticipos = false;
                    NotifyOfPropertyChange(() => Anticipos);
                    embargosJudiciales = false;
                    NotifyOfPropertyChange(() => EmbargosJudiciales);
                }
                NotifyOfPropertyChange(() => FiniquitosImportesLiquidacion);
                LoadEmpresas();
                Concepto = string.Empty;
                SetConceptoTransferencia();
            }
        }

        /// <summary>
        /// Refundir los trabajadores transferencias del mismo IBAN
        /// </summary>
        /// <summary>
        /// Pays each worker from the account of his centre instead of the company's.
        /// </summary>
        public bool UtilizarCuentaBancoCentroTrabajador
        {
            get { return utilizarCuentaBancoCentroTrabajador; }
            // Read by ObtenerTrabajadores, Validate, CreateFile and Save to choose between centre
            // accounts and company accounts. Unlike the kind flags, setting it does not call
            // LoadEmpresas.
            set
            {
                utilizarCuentaBancoCentroTrabajador = value;
                NotifyOfPropertyChange(() => UtilizarCuentaBancoCentroTrabajador);
            }
        }

        /// <summary>
        /// The filter shows the payslip kinds and the payment method of the batch.
        /// </summary>
        public bool MostrarPagoNominas { get; set; }

        public bool MostrarMetodoPago { get; set; }

        /// <summary>
        /// Passed to the account lookup and to RefundirTransferenciasByIBAN in ObtenerTrabajadores,
        /// CreateFile and Save; it only raises a change notification when the value differs.
        /// </summary>
        public bool RefundirTransferencias
        {
            get
            {
                return refundirTransferencias;
            }
            set
            {
                if (value != refundirTransferencias)
                {
                    refundirTransferencias = value;
                    NotifyOfPropertyChange(() => RefundirTransferencias);
                }
            }
        }

        private IRemesaService RemesaService { get; set; }
        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Sets display flags, payment date and method before building the default concept, so
        /// SetConceptoTransferencia sees the initial period and NominasDelPeriodo = true.
        /// Subscribing to the aggregator at the end is what routes the Handle methods below.
        /// </summary>
        public GeneracionRemesasMasivasViewModel(IWindowManager windowManager, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, IPreferenciaService preferenciaService, IListadoService listadoService, IRemesaService remesaService, IEventAggregator eventAggregator)
            : base(listadoService, preferenciaService)
        {
            this.RemesaService = remesaService;
            this.EventAggregator = eventAggregator;

            this.MostrarPagoNominas = true;
            this.MostrarNumeroFicha = true;
            this.MostrarMetodoPago = true;
            this.ExpandedCenters = true;

            WindowManager = windowManager;
            this.FechaPago = DateTime.Now;
            this.SelectedMetodoPago = MetodoPagoEnum.TRF;
            this.MostrarChecksBaja = true;
            this.MostrarCheckTrabajadoresBaja = true;
            this.VisualizarEmpresasConFechaDeBaja = false;
            this.ShowSummaryTrabajadores = true;

            SetReportName("ListadoTransferenciasNorma34SEPA01");
            // Se establece el nombre del panel
            this.Tittle = "Pagos";

            SetConceptoTransferencia();

            Activated += OnActivated;

            EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Writes the base field directly and then reloads the workers, because this flag is passed
        /// to GetTrabajadoresConNominasSEPA; every assignment triggers the reload, even one that
        /// leaves the value the same.
        /// </summary>
        public override bool VisualizarTrabajadoresConFechaDeBaja
        {
            get { return base.VisualizarTrabajadoresConFechaDeBaja; }
            set
            {
                this.visualizarTrabajadoresConFechaDeBaja = value;
                NotifyOfPropertyChange(() => VisualizarTrabajadoresConFechaDeBaja);

                this.UpdateTrabajadores();

                this.ActualizarEtiquetas();
            }
        }

        /// <summary>
        /// Only companies and centres that have accounts of the payroll-payment type are offered.
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return this.ListadoService.GetEmpresasCentros(TipoCuentaBanco.PagoNominas);
        }

        /// <summary>
        /// Queries workers with payslips of the selected kinds for PeriodoInicial, keeps the loaded
        /// companies that own at least one of the given centres, then asks the service for each
        /// worker's paying account. Workers without an account are dropped, and the rest are
        /// grouped by account. Each group passes through GetTrabajadoresNoPagados, and the results
        /// are joined. A null service result gives an empty list.
        /// </summary>
        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            IList<TrabajadorListadoDto> Trabajadores = null;
            Trabajadores = RemesaService.GetTrabajadoresConNominasSEPA(centros, PeriodoInicial, nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, UtilizarCuentaBancoCentroTrabajador, bonus, anticipos, visualizarTrabajadoresConFechaDeBaja, SelectedMetodoPago);

            List<TrabajadorListadoDto> lista = new List<TrabajadorListadoDto>();

            if (Trabajadores != null)
            {
                // Buscamos las empresas
                IList<EmpresaLaboralListadoDto> empresas = Empresas.Where(x => x.Centros.Any(y => centros.Any(z => z.Id == y.Id))).ToList();
                if (empresas != null)
                {
                    // Buscamos las cuentas de todos los trabajadores y de ella vemos por empresa.
                    foreach (var item in RemesaService.GetTrabajadoresByCuentaEmpresa(empresas, Trabajadores, null, null, UtilizarCuentaBancoCentroTrabajador, RefundirTransferencias).Where(x => x.CuentaPagoRemesaDto != null).GroupBy(t => t.CuentaPagoRemesaDto))
                    {
                        // Each group holds the workers paid from one account; the key is the
                        // account used to filter by IBAN below.
                        var cuenta = item.Key;
                        var lstTrabajadores = item.ToList<TrabajadorListadoDto>();


                        // Se buscan las empresas de esas cuentas
                        var empresa = empresas.FirstOrDefault(x => lstTrabajadores.Any(y => y.IdEmpresaLaboral == x.Id));
                        // A group whose workers belong to none of the filtered companies adds
                        // nothing to the result.
                        if (empresa != null)
                        {
                            // With centre accounts, a worker remains in the group only if it has
                            // no centre account or its centre account's IBAN matches the group's
                            // account.
                            if (UtilizarCuentaBancoCentroTrabajador)
                            {
                                // Asegurarse de sacar nuevamente los trabajadores asociados a dicha cuenta y que no se hayan pagado ya otras nóminas de tipo diferente (nomina-paga extra-embargos.)
                                lstTrabajadores = lstTrabajadores.Where(x => x.CuentaPagoCentro == null || x.CuentaPagoCentro.IBAN == cuenta.IBAN).ToList();
                            }
                            // The period passed on is the first day of PeriodoInicial's month.
                            IList<TrabajadorListadoDto> trabajadoresNoPagados = GetTrabajadoresNoPagados(PeriodoInicial.StartOfMonth(),
                                empresa, cuenta, this.nominasDelPeriodo, this.pagasExtra,
                                this.embargosJudiciales, this.finiquitosImportesNominas, this.finiquitosImportesLiquidacion,
                                this.atrasos, this.bonus, this.anticipos, this.UtilizarCuentaBancoCentroTrabajador, lstTrabajadores);

                            lista.AddRange(trabajadoresNoPagados);
                        }
                    }
                }
            }




            return lista;
        }

        /// <summary>
        /// Obtenemos los trabajadores con nómina del periodo seleccionado y que no se han pagado todavía.
		/// </summary>
        /// <param name="periodo"></param>
        /// <param name="empresa"></param>
		/// <param name="cuenta"></param>
        /// <param name="nominasDelPeriodo"></param>
        /// <param name="pagasExtra"></param>
        /// <param name="embargosJudiciales"></param>
        /// <param name="finiquitosImportesNominas"></param>
        /// <param name="finiquitosImportesLiquidacion"></param>
        /// <param name="atrasos"></param>
        /// <param name="bonus"></param>
        /// <param name="anticipos"></param>
        /// <param name="lstTrabajadores"></param>
        /// <returns></returns>
        public IList<TrabajadorListadoDto> GetTrabajadoresNoPagados(DateTime periodo, EmpresaLaboralListadoDto empresa,
            CuentaBancoDto cuenta, bool nominasDelPeriodo, bool pagasExtra, bool embargosJudiciales,
            bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool utilizarCuentaBancoCentroTrabajador, List<TrabajadorListadoDto> trabajadores)
        {

            // The result holds exactly the workers passed in, with those that share the same
            // Id-plus-IBAN key emitted next to each other; for example A, B, A becomes A, A, B.
            // Null input gives an empty list, and the other parameters do not affect the result.
            IList<TrabajadorListadoDto> lista = new List<TrabajadorListadoDto>();

            if (trabajadores != null)
            {
                // Se agrupa por trabajador y por IBAN
                var gruposTrabajadores = trabajadores.GroupBy(x => x.Id + x.IBAN).ToDictionary(x => x.Key, x => x.ToList());
                foreach (var item in gruposTrabajadores)
                {
                    foreach (var trabajador in item.Value)
                    {
                        lista.Add(trabajador);
                    }
                }
            }

            return lista;
        }



        /// <summary>
        /// MostrarNumeroFicha is set in the constructor, so this normally reports every worker as
        /// not yet present, whatever the collection holds. Only when MostrarNumeroFicha is off does
        /// a matching Id count as already present.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            // Para este caso siempre se le añade el trabajador
            if (MostrarNumeroFicha)
            {
                return false;
            }
            else
                return trabajadores.Any(tr => tr.Id == t.Id);
        }

        /// <summary>
        /// Runs the base checks first and adds its own only when they pass. In company-account
        /// mode, every selected centre must have a selected bank account. In centre-account mode,
        /// every selected worker must have a centre account. Any failure shows a message and
        /// returns false, which stops Save before anything is stored.
        /// </summary>
        public override bool Validate()
        {
            bool validado = base.Validate();

            if (UtilizarCuentaBancoCentroTrabajador == false)
            {
                // Comprobamos si existen centros que no tengan cuenta bancaria y en ese caso no se puede crear nada.
                if (validado == true)
                {
                    if (this.Empresas.SelectMany(x => x.Centros).Where(y => y.IsSelected && y.SelectedCuentaBanco == null).Count() > 0)
                    {
                        #region Centros sin cuenta bancaria
                        // One error line per centre lacking an account, labelled "Empresa -
                        // Centro", so the user sees them all in a single dialog.
                        List<CentroListadoDto> cBCC = this.Empresas.SelectMany(x => x.Centros).Where(y => y.IsSelected && y.SelectedCuentaBanco == null).ToList();
                        ResultadoCalculoDto resultadoCalculo = new ResultadoCalculoDto(Labels.Error);

                        foreach (CentroListadoDto centro in cBCC)
                        {
                            // Añadir línea de errores
                            LineaResultadoCalculoDto linea = new LineaResultadoCalculoDto(Labels.CentroSinCuentaBancoAsociada, centro.NombreEmpresa + " - " + centro.NombreCentro, string.Empty, string.Empty, string.Empty);
                            resultadoCalculo.AnyadirLinea(linea);
                        }

                        if (resultadoCalculo.HasLineas())
                        {
                            ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(resultadoCalculo);
                            listDialog.IsVisibleImprimir = true;

                            // The dialog goes through the application dispatcher, so it is shown
                            // on the UI thread whichever thread calls Validate.
                            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
                            System.Windows.Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(listDialog));
                        }
                        // Validation fails whenever such centres exist, whether or not the dialog
                        // was shown.
                        validado = false;
                        #endregion
                    }
                }
            }
            else
            {
                // Comprobamos si existen trabajadores sin cuenta bancaria del centro y en ese caso no se puede crear nada.
                if (validado == true)
                {
                    // Only selected workers count; unselected workers without a centre account do
                    // not block generation.
                    if (this.Trabajadores.Where(x => x.IsSelected && x.CuentaPagoCentro == null).Count() > 0)
                    {
                        DisplayMessagesHelper.ShowMessageBox(Labels.Error, Labels.TrabajadorSinCuentaBancoCentro, MessageBoxImage.Warning);

                        validado = false;
                    }
                }
            }




            return validado;
        }

        /// <summary>
        /// Genera un archivo XML por cada cuenta y devuelve la ruta del último generado.
        /// </summary>
        /// <param name="ruta"></param>
        /// <param name="generadoXML"></param>
        /// <param name="empresa"></param>
        /// <param name="centro"></param>
        /// <returns></returns>
        private string CreateFile(string ruta, ref Boolean generadoXML, EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null)
        {
            // The empresa and centro arguments, when given, narrow the account lookup; null means
            // all selected workers of all loaded companies.
            List<TrabajadorListadoDto> trabajadores = RemesaService.GetTrabajadoresByCuentaEmpresa(Empresas, Trabajadores.Where(x => x.IsSelected).ToList(), empresa, centro, UtilizarCuentaBancoCentroTrabajador, RefundirTransferencias);

            /** Separamos por cuenta asociada */
            // Filtramos a los trabajadores los cuales se les vayan a refundir las transferencias
            Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>> listadoTrabajadoresRefundidosporCuenta = RemesaService.RefundirTransferenciasByIBAN(trabajadores, RefundirTransferencias).GroupBy(x => x.CuentaPagoRemesaDto).ToDictionary(x => x.Key, x => x.ToList());
            /**  ---------------------------- */

            #region Generamos un fichero por cada cuenta.

            string lastUri = string.Empty;
            // One XML document per account group; the folder name comes from the first worker's
            // company name, so groups with the same company share a folder.
            foreach (var grupo in listadoTrabajadoresRefundidosporCuenta)
            {
                string resultado = RemesaService.GetXMLTransferenciasNorma34SEPA(this.FechaPago, grupo.Value, grupo.Key, this.SelectedMetodoPago, this.Concepto);

                // Every character outside ASCII letters and digits is removed, e.g. "Acme, S.L."
                // becomes "AcmeSL"; this name is used both as the subfolder and as the file-name
                // prefix.
                string workName = Regex.Replace(grupo.Value[0].NombreEmpresa, @"[^0-9A-Za-z]", string.Empty);
                string rutaFinal = System.IO.Path.Combine(ruta, workName);
                // Creates the company folder under the configured base path the first time it is
                // needed.
                if (!System.IO.Directory.Exists(rutaFinal))
                {
                    System.IO.Directory.CreateDirectory(rutaFinal);
                }

                // The name is the folder name, then the payment date as yyyyMMdd, then the current
                // time down to ten-thousandths of a second. A name already taken within the clock's
                // resolution gets a suffix ("..._1.xml"), so successive files in the loop get distinct names.
                string archivoXmlName = workName + "_" + this.FechaPago.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".xml";
                // Se obtiene la nueva ruta donde currará el nuevo fichero
                string rutaArchivo = System.IO.Path.Combine(rutaFinal, archivoXmlName);
                // Each retry rebuilds the name from the original base name, so suffixes do not
                // stack: "X.xml", then "X_1.xml", then "X_2.xml".
                int sufijo = 1;
                while (System.IO.File.Exists(rutaArchivo))
                {
                    rutaArchivo = System.IO.Path.Combine(rutaFinal, System.IO.Path.GetFileNameWithoutExtension(archivoXmlName) + "_" + sufijo++ + ".xml");
                }
                // Only the path of the last file written is returned; with no groups, the empty
                // string is returned.
                lastUri = rutaArchivo;

                // StreamWriter(path) creates the file with UTF-8 encoding; the loop above ensures
                // the path does not already exist.
                StreamWriter sw = new StreamWriter(rutaArchivo);
                sw.Write(resultado);

                sw.Close();

                // Set once any file has been written, and stays false when there are no account
                // groups.
                generadoXML = true;
            }
            #endregion

            return lastUri;
        }

        /// <summary>
        /// The base folder comes from the remittance service; the return value is the path of the
        /// last XML written, or empty if none was written.
        /// </summary>
        protected override string CreateFileEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = null)
        {
            string ruta = RemesaService.GetRutaNorma34SEPA();

            Boolean generadoXML = false;

            return this.CreateFile(ruta, ref generadoXML, empresa, centro);
        }

        /// <summary>
        /// Only runs after Validate passes. Selected workers are mapped to accounts, their
        /// transfers are merged by IBAN when RefundirTransferencias is set, and workers without an
        /// account are dropped. They are then grouped with CuentaBancoDtoComparer, both in the
        /// grouping and in the dictionary, so accounts that comparer treats as equal share one
        /// batch. One SaveRemesa call is made per account, with all kind flags.
        /// </summary>
        public void Save()
        {
            if (this.Validate())
            {
                /**  Separamos por cuenta asociada y refundimos las transferencias si están marcadas */
                Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>> listadoTrabajadoresPorCuenta = RemesaService.RefundirTransferenciasByIBAN(RemesaService.GetTrabajadoresByCuentaEmpresa(Empresas, Trabajadores.Where(x => x.IsSelected).ToList(), null, null, UtilizarCuentaBancoCentroTrabajador, this.RefundirTransferencias), this.RefundirTransferencias).Where(t => t.CuentaPagoRemesaDto != null).GroupBy(t => t.CuentaPagoRemesaDto, new CuentaBancoDtoComparer()).ToDictionary(g => g.Key, g => g.ToList(), new CuentaBancoDtoComparer());
                /**  ---------------------------- */

                IList<int> remesasId = new List<int>();

                foreach (var item in listadoTrabajadoresPorCuenta)
                {
                    int remesaId = RemesaService.SaveRemesa(this.FechaPago, this.PeriodoInicial, this.Concepto, item.Value, item.Key,
                        NominasDelPeriodo, PagasExtra, EmbargosJudiciales, FiniquitosImportesNominas, FiniquitosImportesLiquidacion, Atrasos, Bonus, Anticipos, this.RefundirTransferencias, UtilizarCuentaBancoCentroTrabajador, this.SelectedMetodoPago);

                    remesasId.Add(remesaId);
                }

                // Damos mensaje informativo
                if (remesasId.Count > 0)
                {
                    // Messages and the worker refresh happen only if at least one batch was
                    // stored; when no selected worker has an account, Save finishes silently.
                    DisplayMessagesHelper.ShowNotificationCustom(Labels.Remesa, Labels.RemesaGuardada);
                    if (DisplayMessagesHelper.ShowMessageConfirmation(Labels.DeseaListarRemesas))
                    {
                        OpenListadoRemesas(remesasId);
                    }

                    this.UpdateTrabajadores();

                }
            }

        }

        /// <summary>
        /// Reuses the batch listing screen if the conductor already has one under its type name;
        /// otherwise it resolves a new one from the container, passing this screen's services. It
        /// then moves it to the same period, pre-selects the batches just saved by Id, and
        /// activates it.
        /// </summary>
        private void OpenListadoRemesas(IList<int> remesasId)
        {
            IScreen screuen = this.Conductor.GetScreenByKey(typeof(ListadoRemesasViewModel).Name);

            ListadoRemesasViewModel listado = null;
            if (screuen == null)
            {
                listado = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(ListadoRemesasViewModel).Name,
                new ParameterOverride("preferenciaService", this.PreferenciaService),
                new ParameterOverride("listadoService", this.ListadoService),
                new ParameterOverride("remesaService", this.RemesaService),
                new ParameterOverride("eventAggregator", this.EventAggregator)) as ListadoRemesasViewModel;
            }
            else
            {
                listado = screuen as
                ListadoRemesasViewModel;
            }

            listado.PeriodoInicial = this.PeriodoInicial;
            foreach (RemesaDto remesa in listado.Remesas)
            {
                if (remesasId.Any(x => x == remesa.Id))
                {
                    remesa.IsSelected = true;
                }
            }

            listado.DisplayName = "Listado de remesas (SEPA)";

            // Cuando se cierre esta pantalla se debe cerrar la de la generacion
            listado.SetCloseAction(this.CloseAction);

            this.Conductor.ActivateItem(listado);

            this.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Only appends, never removes, so callers clear Concept first to drop kinds that were
        /// turned off. With an empty concept, nominas and pagas extra selected and a March period:
        /// "PAGO DE " becomes "PAGO DE NOMINA/", then "PAGO DE NOMINA/PAGA EXTRA/". The trailing
        /// slash is trimmed, and " DE &lt;MES&gt;" is appended. The Contains checks stop a word
        /// from being added twice.
        /// </summary>
        private void SetConceptoTransferencia()
        {
            if (string.IsNullOrEmpty(this.Concepto))
            {
                this.Concepto += "PAGO DE ";
            }

            if (NominasDelPeriodo && !this.Concepto.Contains("NOMINA"))
            {
                this.Concepto += "NOMINA/";
            }
            if (PagasExtra && !this.Concepto.Contains("PAGA EXTRA"))
            {
                this.Concepto += "PAGA EXTRA/";
            }
            if (EmbargosJudiciales && !this.Concepto.Contains("EMBARGO JUDICIAL"))
            {
                this.Concepto += "EMBARGO JUDICIAL/";
            }
            if ((FiniquitosImportesNominas || FiniquitosImportesLiquidacion) && (!this.Concepto.Contains("FINIQUITO")))
            {
                this.Concepto += "FINIQUITO/";
            }

            if (this.Concepto != null && this.Concepto.Length > 0 && this.Concepto[this.Concepto.Length - 1] == '/')
            {
                this.Concepto = this.Concepto.Substring(0, this.Concepto.Length - 1);
            }

            // The month name is uppercased and appended only if that exact " DE <MES>" text is not
            // already present.
            if (!this.Concepto.Contains(" DE " + this.PeriodoInicial.Month.GetMonthName().ToUpper()))
            {
                this.Concepto += " DE " + this.PeriodoInicial.Month.GetMonthName().ToUpper();
            }
        }

        #region Implementación de Mensajería

        /// <summary>
        /// Any delete message reloads the workers, whatever type of item was deleted.
        /// </summary>
        public virtual void Handle(DeleteDtoMessage message)
        {
            this.UpdateTrabajadores();
        }

        /// <summary>
        /// A batch saved or changed elsewhere reloads the workers with the current filters.
        /// </summary>
        public virtual void Handle(DtoUpdatedMessage<RemesaDto> message)
        {
            this.UpdateTrabajadores();
        }

        #endregion

        /// <summary>
        /// Logs the activation together with the concrete type name.
        /// </summary>
        protected virtual void OnActivated(object sender, ActivationEventArgs activationEventArgs)
        {
            var restricterChecker = ContainerBootstrapper.Resolve<IRestrictersChecker>();
            LoggerManager.GetLogger<IScreen>().Info(ResourceProviderFactory.TranslateLabelWithColon("EnActivado") + " " + GetType());
        }


        /// <summary>
        /// Maps the interface member onto the inherited EditDisabledByPermissions property in both
        /// directions.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return EditDisabledByPermissions; }
            set { EditDisabledByPermissions = value; }
        }
    }
}
