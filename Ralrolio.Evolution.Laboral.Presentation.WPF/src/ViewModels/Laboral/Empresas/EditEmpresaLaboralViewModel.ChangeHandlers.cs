/*
 * Handles change events for the company-edit view model, working on the shared SelectedCentro and
 * SelectedItem. It checks that department codes are unique within the selected centre and resolves
 * duplicate persons or companies, falling back to a lookup in a local OLE DB database. It also
 * initialises items added to the contract, representative and domicile collections, and keeps
 * paired calculation conditions and signing flags mutually exclusive. New centres get a work
 * calendar assigned automatically from the province of their social domicile.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
    using Ralrolio.Core.Presentation.BaseViewModel;
    using Ralrolio.Core.Presentation.Helpers;
    using Ralrolio.Core.Presentation.Restricters;
    using Ralrolio.Core.Presentation.Messages;

    using Ralrolio.Evolution.Application.Dto;
    using Ralrolio.Evolution.Application.Dto.Configuracion;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
    using Ralrolio.Evolution.Presentation.Helpers;
    using Ralrolio.Evolution.Presentation.ViewModels.Empresas;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Helpers;

    
    using Resources;

    public partial class EditEmpresaLaboralViewModel : BaseEditEmpresaViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>, IEditEmpresaLaboralViewModel, Caliburn.Micro.IHandle<ContextualMenuSelectedItemMessage>
    {
        #region Methods

        /// <summary>
        /// Flags a Codigo error on the changed department when another department of the selected
        /// centre already uses the same code, and clears it otherwise; only the changed
        /// department's error state is updated here.
        /// </summary>
        public void DepartamentoCodigoChanged(object changed)
        {
            DepartamentoDto departamento = (DepartamentoDto)changed;
            // Does nothing when the centre has no department list or the changed item is not a
            // department.
            if (this.SelectedCentro.Departamentos != null && departamento != null)
            {
                // Excludes the changed department itself, so its own code never counts as a
                // repeat.
                IEnumerable<DepartamentoDto> codigoRepetido = from x in this.SelectedCentro.Departamentos where x != departamento select x;
                if (codigoRepetido.Any(y => y.Codigo == departamento.Codigo))
                {
                    departamento.AddError("Codigo", Labels.DepartamentoCodigoRepetido);
                }
                else
                {
                    departamento.RemoveErrors("Codigo");
                }
            }
        }

        /// <summary>
        /// Representatives are handed to ShowSameRepresentante. For any other person, the selector
        /// helper offers matching companies and persons. A chosen company has its general data
        /// copied into the edited company. A null result (nothing chosen or found) triggers the
        /// lookup in the configuration database. Any other result type is ignored.
        /// </summary>
        protected override void ShowSamePersonas(object changed)
        {
            if (changed is RepresentanteDto == false)
            {
                PersonaDto persona = changed as PersonaDto;
                PersonaDto resultado = PersonasSelectorHelper.ShowSameEmpresasAndPersonas(this.PersonaSearcher, persona);
                if (resultado is EmpresaDto)
                {
                    EmpresaDto empresa = resultado as EmpresaDto;
                    this.SelectedItem.Empresa.CopiarEmpresaDatosGenerales(empresa);

                    // Raises the change notification for Empresa so bound views read it again
                    // after the copy.
                    this.NotifyOfPropertyChange(() => this.SelectedItem.Empresa);
                }
                else if (resultado == null)
                {   
                    ///Se busca info en la base de datos de conf
                    this.SetEmpresaFromBaseConf(persona);
                }
            }
            else
            {
                this.ShowSameRepresentante(changed);
            }
        }

        /// <summary>
        /// Evento que se produce al cambiar la lista de contratos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="notifyCollectionChangedEventArgs"></param>
        private void ContratosOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Only Add actions are handled; removals, replacements and resets leave the contracts
            // untouched.
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var contrato in notifyCollectionChangedEventArgs.NewItems)
                {
                    // Items that are not ContratoCentroDto reach InitContrato as null because of
                    // the as cast.
                    this.InitContrato(contrato as ContratoCentroDto);
                }
            }
        }

        /// <summary>
        /// Rebuilds the contract's associated clauses from its master contract. Clauses without
        /// ClausulaAsignada are skipped, and the rest are sorted by Numero and numbered
        /// consecutively from 1. For example, assigned numbers 7, 3 and 9 become order 1 for 3, 2
        /// for 7 and 3 for 9.
        /// </summary>
        private void ProcessClausulas(object o)
        {
            ContratoCentroDto contrato = o as ContratoCentroDto;

            if (contrato != null && contrato.ContratoMaestro != null && contrato.ContratoMaestro.Clausulas != null)
            {
                // A fresh collection replaces the previous one, so earlier associated clauses are
                // discarded.
                contrato.ClausulasAsociadas = new System.Collections.ObjectModel.ObservableCollection<ClausulaContratoCentroDto>();

                //Recorro los id de las cláusulas padre del contrato
                int numeroOrden = 1;
                foreach (var objIdclausulaContratoMaestro in contrato.ContratoMaestro.Clausulas.Where(x => x.ClausulaAsignada != null).OrderBy(x => x.ClausulaAsignada.Numero))
                {
                    ClausulaContratoCentroDto OclausulaContratoCentro = new ClausulaContratoCentroDto();
                    OclausulaContratoCentro.ClausulaContratoMaestro = objIdclausulaContratoMaestro.ClausulaAsignada;
                    OclausulaContratoCentro.NumeroOrden = numeroOrden;

                    numeroOrden++;
                    contrato.ClausulasAsociadas.Add(OclausulaContratoCentro);
                }
            }
        }

        /// <summary>
        /// Runs the load on the thread pool inside a WatchTaskAsync; the method returns once the
        /// completion handler is attached and does not wait for the load.
        /// </summary>
        public async Task LoadPlanesPension()
        {
            WatchTaskAsync<bool> task = new WatchTaskAsync<bool>(Task.Run(() => this.InternalLoadPlanesPension()));
            task.OnTaskCompleted += this.OnLoadPlanesPensionTaskCompleted;
        }

        /// <summary>
        /// Refreshes PlanesPension bindings once the background load finishes.
        /// </summary>
        private void OnLoadPlanesPensionTaskCompleted(bool source, EventArgs eventArgs)
        {
            this.NotifyOfPropertyChange(() => this.PlanesPension);
        }

        /// <summary>
        /// Virtual so derived view models can change the load; the true result only signals
        /// completion to the watcher.
        /// </summary>
        protected virtual async Task<bool> InternalLoadPlanesPension()
        {
            await this.InternalLoadingPlanesPension();
            return true;
        }

        public async Task InternalLoadingPlanesPension()
        {
            // Clears the cached planesPension field; the completion notification then makes
            // bindings read PlanesPension again.
            this.planesPension = null;
        }

        /// <summary>
        /// Refreshes the centre's calculation-condition label, then, when a condition is switched
        /// on, switches off its counterpart. Codes 1 and 2 exclude each other, and so do 20 and 21.
        /// For example, applying 20 sets 21 to not applied. First requires the counterpart to be
        /// present in CondicionesCalculo.
        /// </summary>
        private void CondicionCalculoIsAppliedChanged(object o)
        {
            CondicionCalculoEmpresaDto condicion = (CondicionCalculoEmpresaDto)o;

            if (this.SelectedCentro != null)
            {
                this.SelectedCentro.NotificarLabelCondicionesCalculo();
            }

            // Switching a condition off only refreshes the label.
            if (condicion.IsApplied)
            {
                if (condicion.CondicionCalculo.Codigo == 1)
                {
                    this.SelectedCentro.CondicionesCalculo.First(x => x.CondicionCalculo.Codigo == 2).IsApplied = false;
                }
                else if (condicion.CondicionCalculo.Codigo == 2)
                {
                    this.SelectedCentro.CondicionesCalculo.First(x => x.CondicionCalculo.Codigo == 1).IsApplied = false;
                }
                else if (condicion.CondicionCalculo.Codigo == 20)
                {
                    this.SelectedCentro.CondicionesCalculo.First(x => x.CondicionCalculo.Codigo == 21).IsApplied = false;
                }

                if (condicion.CondicionCalculo.Codigo == 21)
                {
                    this.SelectedCentro.CondicionesCalculo.First(x => x.CondicionCalculo.Codigo == 20).IsApplied = false;
                }
            }
        }

        /// <summary>
        /// Same pattern as for contracts: only Add actions initialise the new representatives.
        /// </summary>
        private void RepresentantesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var representante in notifyCollectionChangedEventArgs.NewItems)
                {
                    this.InitRepresentante(representante as RepresentanteDto);
                }
            }
        }

        /// <summary>
        /// Any action that carries NewItems, such as Add or Replace, initialises each new domicile.
        /// </summary>
        private void DomiciliosOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs != null && notifyCollectionChangedEventArgs.NewItems != null)
            {
                foreach (var item in notifyCollectionChangedEventArgs.NewItems)
                {
                    this.InitDomicilio(item as DomicilioDto);

                    if (this.SelectedCentro.IsNew)
                    {
                        // On new centres each added domicile is also watched for DomicilioSocial
                        // changes, which drive the automatic calendar assignment.
                        this.AddPropertyToListen(() => ((DomicilioDto)item).DomicilioSocial, this.AssignCalendarioLaboral);
                    }
                }
            }
        }

        private void CuentasCotizacion_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Forwards every change in the collection as a CuentasCotizacion property
            // notification.
            this.NotifyOfPropertyChange(() => this.CuentasCotizacion);
        }

        /// <summary>
        /// Keeps at most one representative signing for Social Security: when a second one is
        /// flagged, every other representative is cleared. For example, with A flagged, flagging B
        /// gives a count of 2 and clears A. Unflagging leaves the count at 1 or less, so nothing
        /// changes.
        /// </summary>
        private void SoloUnCargoFirmaSeguridadSocial(object changed)
        {
            if (this.SelectedCentro.Representantes.Where(x => x.FirmaSeguridadSocial).Count() > 1)
            {
                RepresentanteDto representante = (RepresentanteDto)changed;
                this.SelectedCentro.Representantes.Where(x => x != representante).ToList().ForEach(x => { x.FirmaSeguridadSocial = false; });
            }
        }

        /// <summary>
        /// Same rule as for Social Security, applied to the IRPF signing flag.
        /// </summary>
        private void SoloUnoCargoFirmaIRPF(object changed)
        {
            if (this.SelectedCentro.Representantes.Where(x => x.FirmaIrpf).Count() > 1)
            {
                RepresentanteDto representante = (RepresentanteDto)changed;
                this.SelectedCentro.Representantes.Where(x => x != representante).ToList().ForEach(x => { x.FirmaIrpf = false; });
            }
        }


        /// <summary>
        /// Asigna el calendario del centro, segun la comunidad y año actual
        /// </summary>
        /// <param name="o"></param>
        private void AssignCalendarioLaboral(object o)
        {
            // Only new centres get a calendar automatically; existing centres keep theirs.
            if (!this.SelectedCentro.IsNew)
            {
                return;
            }

            DomicilioDto domicilio = (DomicilioDto)o;
            
            // Requires a province and a postal code of at least four characters before looking
            // anything up.
            if (domicilio.Provincia == null || domicilio.CodigoPostal.Length < 4)
            {
                return;
            }

            // Only a domicile whose DomicilioSocial description starts with "Social" determines
            // the calendar.
            if (domicilio.DomicilioSocial == null || !domicilio.DomicilioSocial.Descripcion.StartsWith("Social"))
            {
                return;
            }
            
            DatosCalendarioDto datos = ((IEmpresaLaboralService)this.Service).CreateDatosCalendario();
            // Picks the first calendar for the current year whose Codigo matches the community
            // code of the domicile's province.
            datos.Calendario = this.CalendarioService.GetAll().FirstOrDefault(x => x.Anyo == DateTime.Now.Year && x.Codigo == domicilio.Provincia.CodigoComunidad);

            if (datos.Calendario != null)
            {
                bool accept = true;
                // Looks for a calendar the centre already has for that same year.
                DatosCalendarioDto calendarioAnterior = this.SelectedCentro.DatosCalendario.Where(cal => cal.Calendario.Anyo == datos.Calendario.Anyo).FirstOrDefault();

                // The same calendar is already assigned, so nothing changes.
                if (calendarioAnterior != null && calendarioAnterior.Calendario.Codigo == datos.Calendario.Codigo)
                {
                    return;
                }
                else if (calendarioAnterior != null)
                {
                    // A different calendar exists for that year, so the user confirms the swap;
                    // the message shows the year, the old description and the new one.
                    accept = DisplayMessagesHelper.ShowConfirmationBox(string.Empty, string.Format(Labels.CambiarCalendario, calendarioAnterior.Calendario.Anyo, calendarioAnterior.Calendario.Descripcion, datos.Calendario.Descripcion));
                }

                if (accept)
                {
                    // On acceptance the earlier calendar for the year is replaced by the new one.
                    this.SelectedCentro.DatosCalendario.Remove(calendarioAnterior);
                    this.SelectedCentro.DatosCalendario.Add(datos);
                }
            }
        }
        #endregion Methods


        /// <summary>
        /// Fills the edited company from the first Empresas row whose nif matches the person's
        /// NIF/CIF. The database path comes from the common preferences, and the lookup runs only
        /// when that file exists and LocationData is available. Any exception while reading is
        /// swallowed, leaving whatever fields were already set.
        /// </summary>
        private void SetEmpresaFromBaseConf(PersonaDto persona)
        {
            ///Busco dirección de la bd conf
            PreferenciaDto preferencia = GetPreferenciasComun();
            if (preferencia != null && !string.IsNullOrEmpty(preferencia.RutaBaseConf) && File.Exists(preferencia.RutaBaseConf) && LocationData!=null)
            {
                // Location data is loaded synchronously before any record is read, ahead of the
                // province and town lookups below.
                LocationData.LoadSync();

                OleDbConnection connection = new OleDbConnection();
                connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + preferencia.RutaBaseConf + ";";

                OleDbDataReader rs = null;
                try
                {
                    connection.Open();

                    // OLE DB binds the ? placeholder by position, so the parameter name does not
                    // affect matching.
                    OleDbCommand myCommand = new OleDbCommand("select top 1 * from Empresas where nif = ?", connection);
                    myCommand.Parameters.AddWithValue("@nif", persona.NifCif ?? string.Empty);

                    rs = myCommand.ExecuteReader();
                    // With top 1 the loop body runs at most once.
                    while (rs.Read())
                    {
                        ///Nombre de Empresa.
                        this.SelectedItem.Empresa.NombreEmpresa = rs["Nombre"].ToString();
                        
                        /// Si Cif, RazonSocial
                        /// si nifcij Nombre

                        if (NifCifValidationFunctions.ValidateCIF(persona.NifCif))
                        {
                            // A valid CIF sends the name to RazonSocial; any other identifier
                            // sends it to Nombre.
                            this.SelectedItem.Empresa.RazonSocial = this.SelectedItem.Empresa.NombreEmpresa;
                        }
                        else
                        {
                            this.SelectedItem.Empresa.Nombre= this.SelectedItem.Empresa.NombreEmpresa;
                        }

                        ///Via
                        this.SelectedItem.Empresa.DomicilioFiscal.TipoVia = this.GetTipoViaFromBaseConf(rs["Sigla"].ToString());

                        this.SelectedItem.Empresa.DomicilioFiscal.NombreVia = rs["Domicilio"].ToString();

                        this.SelectedItem.Empresa.DomicilioFiscal.Numero = rs["Numero"].ToString();

                        this.SelectedItem.Empresa.DomicilioFiscal.Escalera = rs["Esc"].ToString();

                        this.SelectedItem.Empresa.DomicilioFiscal.Piso = rs["Piso"].ToString();

                        this.SelectedItem.Empresa.DomicilioFiscal.Puerta = rs["Pta"].ToString();
                        
                        this.SelectedItem.Empresa.DomicilioFiscal.CodigoPostal = rs["CodigoPostal"].ToString();

                        // The province is resolved first because the town lookup is filtered by
                        // it.
                        var provincia = this.GetProvinciaFromBaseConf(rs["Provincia"].ToString());
                        this.SelectedItem.Empresa.DomicilioFiscal.Provincia = provincia;

                        var poblacion = this.GetPoblacionFromBaseConf(rs["Poblacion"].ToString(), this.SelectedItem.Empresa.DomicilioFiscal.Provincia);
                        // When no town is found, PoblacionId and PoblacionNombre keep their
                        // previous values.
                        if (poblacion != null)
                        {
                            this.SelectedItem.Empresa.DomicilioFiscal.PoblacionId = poblacion.Id;
                            this.SelectedItem.Empresa.DomicilioFiscal.PoblacionNombre =poblacion.Nombre;
                        }

                        this.SelectedItem.Empresa.DomicilioFiscal.PoblacionNombre = this.SelectedItem.Empresa.DomicilioFiscal.PoblacionNombre;


                        ///Telefono, Fax, y eMail
                        this.SelectedItem.Empresa.DomicilioFiscal.Telefono = rs["Telefono"].ToString();
                        this.SelectedItem.Empresa.DomicilioFiscal.Movil = this.SelectedItem.Empresa.DomicilioFiscal.Movil;
                        this.SelectedItem.Empresa.DomicilioFiscal.Email = rs["EMail"].ToString();
                        this.SelectedItem.Empresa.DomicilioFiscal.Fax = rs["Fax"].ToString();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The reader is closed only if it was created and is still open; the
                    // connection is closed whether or not Open succeeded.
                    if (rs != null && !rs.IsClosed)
                    {
                        rs.Close();
                    }

                    connection.Close();
                }
            }

        }
    }
}
