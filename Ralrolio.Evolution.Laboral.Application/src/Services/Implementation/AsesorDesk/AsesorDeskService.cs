/*
 * Keeps the local payroll data in step with the asesorDESK web service. Companies, work centres,
 * agreements, salary concepts and workers are pushed out, and documents and payslips are uploaded.
 * Monthly variable concept values are pulled back and written into worker files. Most calls pass
 * the adviser CIF, which is read once from the common preferences and cached. Each call returns a
 * text result: IsSaveOrUpdate turns it into a bool and ShowMessageResult shows it to the user.
 * CIFEmpresa and CodigoConvenio carry values from SaveOrUpdateConceptos into its mapping callback,
 * so they must be set before the concepts are mapped.
 */
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Dto;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Application.Helpers;
using System;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsesorDesk
{
    /// <summary>
    /// Besides its dependencies, an instance holds the adviser CIF and preference caches plus the
    /// two fields read by the concept mapping callback, so overlapping SaveOrUpdateConceptos calls
    /// on one instance would overwrite each other's company and agreement values.
    /// </summary>
    public class AsesorDeskService : IAsesorDeskService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Properties

        /// <summary>
        /// Filled on the first read of CIFAsesoria and reused afterwards; nothing in this class
        /// clears it.
        /// </summary>
        string cifAsesoria;
        /// <summary>
        /// Loaded on the first read of PreferenciaComun and kept for the lifetime of the instance.
        /// </summary>
        Preferencia preferenciaComun;
        /// <summary>
        /// Sent as the program code by Cliente_AltaCompleto, Cliente_AltaPrograma and
        /// Cliente_BajaPrograma, and used as the default filter of GetEmpresasActivas.
        /// </summary>
        const string COD_PROGRAMA = "LAB";
        IRepositoryFactory RepositoryFactory { get; set; }
        ITypeAdapter TypeAdapter { get; set; }
        IPreferenciaService PreferenciaService { get; set; }
        IAuthorizationManager AuthorizationManager { get; set; }
        IListadoService ListadoService { get; set; }
        INominasService NominasService { get; set; }
        IVariacionesBinder VariacionesBinder { get; set; }
        /// <summary>
        /// The first read takes NifAsesoria from the common preferences; an empty value throws
        /// InvalidOperationException, so any web service call built with this property fails before
        /// reaching the service. While no value is found, every read tries the preferences again;
        /// once a value is found it stays cached.
        /// </summary>
        public string CIFAsesoria
        {
            get
            {
                // An empty cache counts the same as a missing one, so an empty CIF is never
                // returned.
                if (string.IsNullOrEmpty(cifAsesoria))
                {
                    cifAsesoria = PreferenciaComun.NifAsesoria;
                    if (string.IsNullOrEmpty(cifAsesoria)) throw new InvalidOperationException("Error. El CIF de la asesoría debe estar cumplimentado.");
                }
                return cifAsesoria;
            }
        }
        /// <summary>
        /// Hidden parameters for WithCIFAsesoriaCIFClienteActivo, whose signature only receives the
        /// source and target concept; SaveOrUpdateConceptos sets both just before mapping.
        /// </summary>
        string CIFEmpresa { get; set; }
        string CodigoConvenio { get; set; }
        /// <summary>
        /// Lazy getter: the preference service is called only when the cache is still null.
        /// </summary>
        private Preferencia PreferenciaComun
        {
            get
            {
                if (preferenciaComun == null)
                {
                    preferenciaComun = PreferenciaService.GetPreferenciasComunEntity();
                }
                return preferenciaComun;
            }
        }
        
        /// <summary>
        /// Web service client created once in the constructor; all remote calls in this class go
        /// through this instance.
        /// </summary>
        WSLaboralPruebas.wsLaboral WSAsesorDesk { get; set; }


        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the dependencies and creates the client; no remote call is made and the
        /// adviser CIF is not resolved until first use.
        /// </summary>
        public AsesorDeskService(IRepositoryFactory repositoryFactory, IPreferenciaService preferenciaService, IAuthorizationManager authorizationManager,
            ITypeAdapter typeAdapter, IVariacionesBinder variacionesBinder, IListadoService listadoService, INominasService nominasService)
        {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
            PreferenciaService = preferenciaService;
            AuthorizationManager = authorizationManager;
            VariacionesBinder = variacionesBinder;
            ListadoService = listadoService;
            NominasService = nominasService;
            WSAsesorDesk = new WSLaboralPruebas.wsLaboral();
        }

        #endregion

        #region Metodos públicos

        /// <summary>
        /// The service answers with a status string, and only the exact text "1" counts as active;
        /// any other value, including null, gives false. Reading CIFAsesoria here can throw when
        /// the preference is empty.
        /// </summary>
        public bool AsesorDeskIsActive()
        {
            string result = WSAsesorDesk.Asesoria_Estado(CIFAsesoria);
            return result == "1";
        }

        /// <summary>
        /// Projects the worker through the type adapter, stamps the adviser CIF, the company CIF
        /// and the local worker id, and sends the result as a DataTable to Empleado_Grabar. Nothing
        /// is returned; the outcome is only reported through notifications.
        /// </summary>
        public void SaveOrUpdateTrabajador(Trabajador trabajador, bool showOnlyMessagesError = false)
        {
            TrabajadorAsesorDesk trabajadorAsesorDesk = trabajador.ProjectedAs<TrabajadorAsesorDesk>(TypeAdapter);
            trabajadorAsesorDesk.CIFAsesoria = CIFAsesoria;
            // The portal files the worker under its company and its payroll id (read back as IdLaboralEmpleado).
            trabajadorAsesorDesk.CIFCliente = trabajador.Empresa.Empresa.NifCif;
            trabajadorAsesorDesk.IdLaboral = trabajador.Id;
            // A null table means no call is made and no notice is shown.
            DataTable table = trabajadorAsesorDesk.CopyToDataTable<TrabajadorAsesorDesk>();
            if (table != null)
            {
                DataTable result = WSAsesorDesk.Empleado_Grabar(table);
                if (result != null)
                {
                    // Each result row has its own message and platform name, so one save can
                    // produce several notices. Rows with "OK" are silent when
                    // showOnlyMessagesError is true, and failures are always shown.
                    IList<TrabajadorAsesorDeskResult> resultado = result.ToListEntities<TrabajadorAsesorDeskResult>();
                    if (resultado != null)
                    {
                        foreach (TrabajadorAsesorDeskResult empleado in resultado)
                        {
                            ShowMessageResult(TipoMensajeEnum.Trabajador, empleado.Mensaje, showOnlyMessagesError, trabajador.ToString(), empleado.Plataforma);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the whole file into memory and looks up the service document type whose Nombre
        /// equals the enum's value attribute. It then uploads the file either as a worker document
        /// or as a company document. Returns true only when the service answers "OK".
        /// </summary>
        public bool UpDocumentoLaboral(string cifEmpresa, string titulo, DateTime periodo, string filePath, Domain.Entities.AsesorDesk.TipoDocumentoAsesorDeskEnum tipoDocumentoEnum, string periodoString = null,
            int? idTrabajador = null, string codigoCentro = null, bool showOnlyMessagesError = false)
        {
            // For a path ending in "nomina.pdf", fileName is "nomina" and extension is "pdf" with
            // the dot removed.
            byte[] file = System.IO.File.ReadAllBytes(filePath);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
            string extension = System.IO.Path.GetExtension(filePath).Replace(".", "");
            // The list id passed to Documentos_ListaTipos is 19 when a worker id is given and 20
            // otherwise, matching the branch taken below.
            int idTipoWS = idTrabajador.HasValue ? 19 : 20;
            DataTable tipos = WSAsesorDesk.Documentos_ListaTipos(CIFAsesoria, idTipoWS);
            IList<TipoDocumentoAsesorDesk> tiposDocumentos = tipos.ToListEntities<TipoDocumentoAsesorDesk>();
            // The upload needs a match here: with no matching name the result is null and reading
            // IdTipo below throws.
            TipoDocumentoAsesorDesk tipoDocumentoAsesorDesk = tiposDocumentos.Where(x => x.Nombre == tipoDocumentoEnum.GetValueAttribute()).FirstOrDefault();
            if (idTrabajador.HasValue)
            {
                // The worker branch always sends the year as text and periodo's month name;
                // periodoString and codigoCentro are not used on this path.
                string result = WSAsesorDesk.Documentos_NuevoLaboralEmpleado(CIFAsesoria, cifEmpresa, titulo, fileName, extension, file,
                    Convert.ToInt32(tipoDocumentoAsesorDesk.IdTipo), periodo.Year.ToString(), periodo.MonthName(), idTrabajador.Value);
                ShowMessageResult(TipoMensajeEnum.DocumentoTrabajador, result, showOnlyMessagesError, titulo);
                return IsSaveOrUpdate(result);

            }
            else
            {
                // The company branch lets periodoString replace the month name when it is given,
                // and it also sends the centre code through Safe().
                string periodoSend = string.IsNullOrEmpty(periodoString) ? periodo.MonthName() : periodoString;
                string result = WSAsesorDesk.Documentos_NuevoLaboralEmpresa(CIFAsesoria, cifEmpresa, titulo, fileName, extension, file,
                    Convert.ToInt32(tipoDocumentoAsesorDesk.IdTipo), periodo.Year.ToString(), periodoSend, codigoCentro.Safe());
                ShowMessageResult(TipoMensajeEnum.DocumentoEmpresa, result, showOnlyMessagesError, titulo);
                return IsSaveOrUpdate(result);
            }
        }

        /// <summary>
        /// Merges all payslip files into fileName.pdf and packs them into fileName.zip under
        /// pathRoot; for fileName "X" and pathRoot "/tmp" the files are "/tmp/X.pdf" and
        /// "/tmp/X.zip". Returns true only when the service answers "OK".
        /// </summary>
        public bool UpDocumentosLaboralNominas(string cifEmpresa, string codigoEmpresa, string codigoCentro, string titulo, DateTime periodo, string fileName,
            string pathRoot, IList<string> filesPaths, decimal liquidoTotal, decimal segurosSociales, bool showOnlyMessagesError = false)
        {
            string fileNameCompress = $"{fileName}.zip";
            string fileNamePdf = $"{fileName}.pdf";
            string fileFullPathCompress = Path.Combine(pathRoot, fileNameCompress);
            string fileFullPathPdf = Path.Combine(pathRoot, fileNamePdf);
            try
            {
                // All payslips are merged into one PDF and also packed into one zip. Both are
                // uploaded in a single call together with the net total and social security cost,
                // both converted to double.
                // The payslips stay (they are zipped next and go up to each worker), and the merged PDF is not opened.
                PdfHelper.UnirPdfs(fileFullPathPdf, filesPaths, false, false);
                byte[] inPdf = System.IO.File.ReadAllBytes(fileFullPathPdf);
                
                // The zip holds the same individual files that were merged into the PDF.
                Core.Application.Helpers.FileHelper.Compress(fileFullPathCompress, filesPaths);
                byte[] inCompress = System.IO.File.ReadAllBytes(fileFullPathCompress);
                // titulo is passed twice, once for the zip and once for the PDF. The year is sent
                // as text and the month by name, as in UpDocumentoLaboral.
                string result = WSAsesorDesk.Documentos_NuevoLaboralEmpresaNominas(CIFAsesoria, cifEmpresa, titulo, fileNameCompress, inCompress, titulo, fileNamePdf, inPdf,
                    Convert.ToDouble(liquidoTotal), Convert.ToDouble(segurosSociales), periodo.Year.ToString(), periodo.MonthName(), codigoCentro.Safe());
                ShowMessageResult(TipoMensajeEnum.DocumentoEmpresa, result, showOnlyMessagesError, titulo);
                return IsSaveOrUpdate(result);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        /// <summary>
        /// Generates the period's payslip files in the temp folder and uploads them merged to the
        /// company. It then uploads each listed worker's own files. Returns true only when the
        /// company upload and every worker upload succeed. When no files are generated, nothing is
        /// uploaded and the result is false.
        /// </summary>
        public bool UpDocumentoLaboralNominasToEmpresaAndTrabajador(DateTime periodo, string cifEmpresa, int idEmpresa, string codigoEmpresa, string codigoCentro, int idCentro, IList<TrabajadorListadoDto> trabajadores)
        {
            string pathRoot = System.IO.Path.GetTempPath();
            // Base name of the company zip and PDF; the month is not zero-padded, so year Y, month
            // 3, CIF C, company 001 and centre 01 give "Y_3_C_001_01_Nominas".
            string tituloEmpresa = $"{periodo.Year}_{periodo.Month}_{cifEmpresa}_{codigoEmpresa}_{codigoCentro}_Nominas";
            string titulo= $"Nóminas del periodo {periodo.Month}/{periodo.Year} de la empresa {codigoEmpresa} con NIF/CIF {cifEmpresa} y centro {codigoCentro}";
            IList<string> filesPaths = NominasService.CrearFicherosSueldos(periodo, idEmpresa, idCentro, pathRoot);
            if (filesPaths != null && filesPaths.Count > 0)
            {
                // Both totals are read for the same company, period and centre as the generated
                // files and go up with the company upload.
                decimal liquidoTotal = ListadoService.GetLiquidoTotalSueldos(idEmpresa, periodo, idCentro);
                decimal segurosSociales = ListadoService.GetCosteSegurosSociales(idEmpresa, periodo, idCentro);
                bool succededNominaA3Empresa = UpDocumentosLaboralNominas(cifEmpresa, codigoEmpresa, codigoCentro, titulo, periodo, tituloEmpresa, pathRoot, filesPaths, liquidoTotal, segurosSociales);
                IList<bool> succededsNominasTrabajadoresA3 = new List<bool>();
                // Workers are uploaded even when the company upload failed; all results are
                // collected and combined only at the end.
                foreach (TrabajadorListadoDto t in trabajadores)
                {
                    bool succededNominaA3Trabajador = UpDocumentoLaboralTrabajador(periodo, cifEmpresa, codigoEmpresa, 
                        codigoCentro, t, filesPaths, Domain.Entities.AsesorDesk.TipoDocumentoAsesorDeskEnum.Nominas);
                    succededsNominasTrabajadoresA3.Add(succededNominaA3Trabajador);
                }
                // With an empty worker list All returns true, so the result is just the company
                // upload's result.
                return succededNominaA3Empresa && succededsNominasTrabajadoresA3.All(x => x);
            }
            
            return false;
        }
        
        /// <summary>
        /// Selects this worker's files by looking for a name fragment built from the same parts as
        /// the generated file names (year, month, company CIF and code, centre, worker code, file
        /// number), then uploads each file as a worker document. The returned value is the result
        /// of the last upload only, and false when no file matches.
        /// </summary>
        public bool UpDocumentoLaboralTrabajador(DateTime periodo, string cifEmpresa, string codigoEmpresa, string codigoCentro, TrabajadorListadoDto trabajador, IList<string> filesPaths, Domain.Entities.AsesorDesk.TipoDocumentoAsesorDeskEnum tipoDocumentoEnum)
        {
            bool succeded = false;
            string fileNameTrabajador = $"{periodo.Year}_{periodo.Month}_{cifEmpresa}_{codigoEmpresa}_{codigoCentro}_{trabajador.CodigoTrabajador}_{trabajador.NumeroFicha}";
            var filesTrabajador = filesPaths.Where(x => x.Contains(fileNameTrabajador)).ToList();
            foreach (string fileTrabajador in filesTrabajador)
            {
                // The document label is the last underscore-separated part of the file name, with
                // dots removed: for "A_B_Recibo.pdf" it is "Recibo". It leads the upload title.
                string codigo = Path.GetFileNameWithoutExtension(fileTrabajador).Replace(".", "").Split('_').ToList().LastOrDefault();
                string title = $"{codigo} del periodo {periodo.MonthName()}/{periodo.Year} del trabajador {trabajador.NombreCompleto} con NIF {trabajador.NifCif} y número de ficha {trabajador.NumeroFicha}";
                // Success notices are suppressed (true) so a run over many workers only shows
                // failures; the worker branch of UpDocumentoLaboral builds its own month name from
                // periodo.
                succeded = UpDocumentoLaboral(cifEmpresa, title, periodo, fileTrabajador, tipoDocumentoEnum, periodo.MonthName(), trabajador.Id, codigoCentro, true);
            }
            return succeded;
        }

        /// <summary>
        /// Registers the company under the program code with its name and fiscal address data. A
        /// missing town or province is sent as an empty string, and the trailing arguments are
        /// fixed. Returns true only on "OK".
        /// </summary>
        public bool SaveOrUpdateEmpresa(EmpresaLaboral empresaLaboral, bool showOnlyMessagesError = false)
        {
            string result = WSAsesorDesk.Cliente_AltaCompleto(COD_PROGRAMA, CIFAsesoria, empresaLaboral.Empresa.NifCif, empresaLaboral.Empresa.GetRazonSocialPersonaJuridica().Safe(),
                                                empresaLaboral.Empresa.DomicilioFiscal.Email.Safe(), empresaLaboral.Empresa.DomicilioFiscal.ComponerDireccion().Safe(), empresaLaboral.Empresa.DomicilioFiscal.CodigoPostal.Safe(),
                                                empresaLaboral.Empresa.DomicilioFiscal.Poblacion != null ? empresaLaboral.Empresa.DomicilioFiscal.Poblacion.Nombre.Safe() : string.Empty,
                                                empresaLaboral.Empresa.DomicilioFiscal.Provincia != null ? empresaLaboral.Empresa.DomicilioFiscal.Provincia.Nombre.Safe() : string.Empty,
                                                empresaLaboral.Empresa.DomicilioFiscal.Telefono.Safe(), empresaLaboral.Empresa.DomicilioFiscal.Movil.Safe(), empresaLaboral.Empresa.DomicilioFiscal.Fax.Safe(),
                                                0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            ShowMessageResult(TipoMensajeEnum.Empresa, result, showOnlyMessagesError, empresaLaboral.ToString());
            return IsSaveOrUpdate(result);
        }

        /// <summary>
        /// activo goes to the service as 1 or 0 through Convert.ToInt32.
        /// </summary>
        public bool SaveOrUpdateCentro(string cifEmpresa, string codigoCentro, string nombreCentro, bool activo, bool showOnlyMessagesError = false)
        {
            string result = WSAsesorDesk.CentroTrabajo_Grabar(CIFAsesoria, cifEmpresa, codigoCentro, nombreCentro, Convert.ToInt32(activo));
            ShowMessageResult(TipoMensajeEnum.Centro, result, showOnlyMessagesError, codigoCentro + " NIF/CIF: " + cifEmpresa);
            return IsSaveOrUpdate(result);
        }

        /// <summary>
        /// The agreement's name and year are joined into one field: "Metal" and "A" are sent as
        /// "Metal - A".
        /// </summary>
        public bool SaveOrUpdateConvenio(string cifEmpresa, string codigoConvenio, string nombreConvenio, string anyoConvenio, bool activo, bool showOnlyMessagesError = false)
        {

            string result = WSAsesorDesk.Convenio_Grabar(CIFAsesoria, cifEmpresa, codigoConvenio, nombreConvenio + " - " + anyoConvenio, Convert.ToInt32(activo));
            ShowMessageResult(TipoMensajeEnum.Convenio, result, showOnlyMessagesError, codigoConvenio + " - " + nombreConvenio + " - " + anyoConvenio);
            return IsSaveOrUpdate(result);
        }

        /// <summary>
        /// Does nothing for a null or empty list. Otherwise it stores the company CIF and agreement
        /// code for the mapping callback, turns each concept into a service row, sends all rows in
        /// one Concepto_Grabar call and reports each result row.
        /// </summary>
        public void SaveOrUpdateConceptos(string cifEmpresa, string codigoConvenio, IList<ConceptoSalarialConvenio> conceptos, bool showOnlyMessagesError = false)
        {
            if (conceptos != null && conceptos.Count > 0)
            {
                CIFEmpresa = cifEmpresa;
                CodigoConvenio = codigoConvenio;
                // CopyToDataTable calls WithCIFAsesoriaCIFClienteActivo for each concept, so
                // CIFEmpresa and CodigoConvenio must already hold this call's values.
                DataTable table = conceptos.CopyToDataTable<ConceptoSalarialConvenio, ConceptoSalarialAsesorDesk>(WithCIFAsesoriaCIFClienteActivo);
                if (table != null)
                {
                    DataTable result = WSAsesorDesk.Concepto_Grabar(table);
                    if (result != null)
                    {
                        IList<ConceptoSalarialAsesorDeskResult> resultado = result.ToListEntities<ConceptoSalarialAsesorDeskResult>();
                        if (resultado != null)
                        {
                            foreach (ConceptoSalarialAsesorDeskResult concepto in resultado)
                            {
                                ShowMessageResult(TipoMensajeEnum.Concepto, concepto.Mensaje, showOnlyMessagesError, concepto.CodigoConcepto + " NIF/CIF:" + cifEmpresa + " Cod. convenio:" + conceptos[0].Codigo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the fields that the concept itself does not carry. Activo is "1" only when the
        /// concept is both variable and flagged for asesorDESK: Variable true with AsesorDESK false
        /// gives "0".
        /// </summary>
        void WithCIFAsesoriaCIFClienteActivo(ConceptoSalarialConvenio conceptoConvenio, ConceptoSalarialAsesorDesk conceptoAsesorDesk)
        {
            conceptoAsesorDesk.CIFAsesoria = CIFAsesoria;
            conceptoAsesorDesk.CIFCliente = CIFEmpresa;
            conceptoAsesorDesk.CodigoConvenio = CodigoConvenio;
            conceptoAsesorDesk.Activo = conceptoConvenio.Variable && conceptoConvenio.AsesorDESK ? "1" : "0";
        }

        void WithCIFCliente(ConceptoSalarialAsesorDesk obj, string cifEmpresa)
        {
            obj.CIFCliente = cifEmpresa;
        }

        #region Empresas

        /// <summary>
        /// Any exception from the listing call is swallowed, including the one thrown by
        /// CIFAsesoria when the CIF is missing. In those cases, and when the table is null or has
        /// no rows, the result is an empty list, so callers never get null.
        /// </summary>
        private IList<EmpresaLaboralAsesorDeskList> GetEmpresas()
        {
            IList<EmpresaLaboralAsesorDeskList> result = new List<EmpresaLaboralAsesorDeskList>();
            try
            {
                DataTable table = WSAsesorDesk.Cliente_Lista(CIFAsesoria);
                if (table != null && table.Rows.Count > 0)
                    result = table.ToListEntities<EmpresaLaboralAsesorDeskList>();
            }
            catch (Exception)
            {
                //No se ha encontrado ninguna empresa vinculada a la asesoría
            }
            
            return result;
        }

        /// <summary>
        /// Keeps only the companies whose Programas contains the given code; a null or empty code
        /// returns every company from the service.
        /// </summary>
        public IList<EmpresaLaboralAsesorDeskList> GetEmpresasActivas(string codPrograma = COD_PROGRAMA)
        {
            IList<EmpresaLaboralAsesorDeskList> result = GetEmpresas();
            if (!string.IsNullOrEmpty(codPrograma))
                result = result.Where(x => x.Programas.Contains(codPrograma)).ToList();
            return result;
        }

        /// <summary>
        /// Only the first row is mapped; the result is null when the service returns no rows. The
        /// cached adviser CIF is copied onto the result.
        /// </summary>
        public DatosAsesoriaAsesorDesk GetDatosAsesoria()
        {
            DatosAsesoriaAsesorDesk result = null;
            DataTable datos = WSAsesorDesk.Cliente_Datos(CIFAsesoria);
            if (datos != null && datos.Rows.Count > 0)
            {
                result = datos.Rows[0].ToEntity<DatosAsesoriaAsesorDesk>();
                // Reads the cached adviser CIF; it is set on the result rather than read from the
                // service row.
                result.CIFAsesoria = this.CIFAsesoria;
            }
            return result;
        }

        /// <summary>
        /// Only links the company to the program or unlinks it; unlike SaveOrUpdateEmpresa, no
        /// company data is sent.
        /// </summary>
        public bool AltaBajaEmpresa(EmpresaLaboral empresaLaboral, bool activo, bool showOnlyMessagesError = false)
        {
            string result = string.Empty;
            if (activo)
                result = WSAsesorDesk.Cliente_AltaPrograma(COD_PROGRAMA, CIFAsesoria, empresaLaboral.Empresa.NifCif);
            else
                result = WSAsesorDesk.Cliente_BajaPrograma(COD_PROGRAMA, CIFAsesoria, empresaLaboral.Empresa.NifCif);
            ShowMessageResult(TipoMensajeEnum.Empresa, result, showOnlyMessagesError, empresaLaboral.ToString());
            return IsSaveOrUpdate(result);
        }

        /// <summary>
        /// Loads all local companies, drops those the authorization manager reports as not
        /// accessible, and then copies each remaining company's program list from the service.
        /// Matching is by CIF, ignoring case. Companies not found on the service keep whatever
        /// WithProgramas would otherwise have set.
        /// </summary>
        public IList<EmpresaLaboralAsesorDeskListDto> GetEmpresasLaboralAsesorDesk()
        {
            var lst = RepositoryFactory.GetAll<EmpresaLaboral>().ToList();
            //Modificamos la llamada para que trabaje con el framework de seguridad
            var result = lst.ProjectedAsCollection<EmpresaLaboral, EmpresaLaboralAsesorDeskListDto>(TypeAdapter);

            // Access is resolved in one call for all company ids, and the list is then filtered in
            // memory.
            IList<int> empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(result.Select(x => x.EmpresaId).ToList());
            result = result.Where(x => !empresasWithoutAccess.Any(y => y == x.EmpresaId)).ToList();

            // The service list is fetched once and reused for every company in the loop.
            var empresas = GetEmpresas();
            foreach (var empresa in result)
            {
                var emp = empresas.Where(x => x.NIFCIF.ToUpper() == empresa.NIFCIF.ToUpper()).FirstOrDefault();
                if (emp != null)
                {
                    empresa.WithProgramas(emp.Programas);
                }
            }

            return result;
        }

        /// <summary>
        /// Compares CIFs without regard to case among the companies active for the program. The
        /// default "LAB" is the same value as COD_PROGRAMA. Each call fetches the full company list
        /// from the service again.
        /// </summary>
        public bool IsActivaEmpresaAsesorDesk(string cifEmpresa, string codPrograma = "LAB")
        {
            bool result = false;
            EmpresaLaboralAsesorDeskList empresa = GetEmpresasActivas(codPrograma).Where(x => x.NIFCIF.ToUpper() == cifEmpresa.ToUpper()).FirstOrDefault();
            result = empresa != null;
            return result;
        }

        /// <summary>
        /// The adviser portal is asesorDESK under its other name.
        /// </summary>
        public bool IsActivaEmpresaPortalAsesor(string cifEmpresa)
        {
            return IsActivaEmpresaAsesorDesk(cifEmpresa);
        }

        /// <summary>
        /// A document can go up when asesorDESK is active and the company is active on the chosen portal.
        /// </summary>
        public bool CanUpDocumentoLaboral(string cifEmpresa, bool enviarPorPortalAsesor)
        {
            // The && short-circuits, so the company list is not fetched when the service reports
            // the adviser as inactive.
            return AsesorDeskIsActive() && (enviarPorPortalAsesor ? IsActivaEmpresaPortalAsesor(cifEmpresa) : IsActivaEmpresaAsesorDesk(cifEmpresa));
        }

        /// <summary>
        /// For each selected company it reloads the entity. Activation pushes the company and then
        /// its centres, agreements, concepts and workers in that order; each level runs only if its
        /// parent step succeeded. Deactivation only unlinks the company from the program. One
        /// summary notice is shown at the end, and a null list shows nothing.
        /// </summary>
        public void AltaBajaEmpresas(IList<EmpresaLaboralAsesorDeskListDto> empresas, bool activo)
        {
            // Holds the result of the latest call made for the current company and is reused at
            // each level of the push.
            bool mensaje = true;
            if (empresas != null)
            {
                ResultMessage resultMensaje = new ResultMessage();

                foreach (EmpresaLaboralAsesorDeskListDto empresaLaboral in empresas)
                {
                    // Loads by the DTO's Id, so the full entity with its centres and agreements is
                    // available for the push.
                    EmpresaLaboral empresa = RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboral.Id);
                    if (activo)
                    {
                        // Passing true suppresses the per-call success notices; failures still
                        // appear individually, and the summary follows at the end.
                        mensaje = SaveOrUpdateEmpresa(empresa, true);
                        if (mensaje)
                        {
                            // Center and working centers
                            IList<EmpresaLaboral> empresasSync = new List<EmpresaLaboral>();
                            empresasSync.Add(empresa);
                            // Puts the main centre first and then the other centres: a company
                            // with a main centre and two more makes three SaveOrUpdateCentro
                            // calls.
                            var centros = empresasSync.Select(x => new List<Centro>() { x.MainCentro }.Concat(x.Centros)).SelectMany(x => x);
                            foreach (Centro centro in centros)
                            {
                                // A failed centre skips its own agreements but not the centres
                                // after it.
                                mensaje = SaveOrUpdateCentro(empresa.Empresa.NifCif, centro.Codigo, centro.Nombre, activo, true);
                                if (mensaje)
                                {
                                    //Convenios
                                    foreach (ConvenioEmpresa convenioEmpresa in centro.Convenios)
                                    {
                                        // A failed agreement skips its concepts, and concept
                                        // results do not change mensaje.
                                        mensaje = SaveOrUpdateConvenio(empresa.Empresa.NifCif, convenioEmpresa.Codigo, convenioEmpresa.Descripcion, convenioEmpresa.Anyo, activo, true);
                                        if (mensaje)
                                        {
                                            if (convenioEmpresa.ConceptosSalariales != null && convenioEmpresa.ConceptosSalariales.Count > 0)
                                                SaveOrUpdateConceptos(empresa.Empresa.NifCif, convenioEmpresa.Codigo, convenioEmpresa.ConceptosSalariales, true);
                                        }
                                    }
                                }
                            }

                            // Worker results are not added to the summary; they only raise their
                            // own error notices.
                            // Read before each worker's navigation properties are loaded (one command at a time on the connection).
                            var trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Id == empresaLaboral.Id).ToList();
                            if (trabajadores.Count() > 0)
                            {
                                foreach (Trabajador trabajador in trabajadores)
                                {
                                    SaveOrUpdateTrabajador(trabajador, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        mensaje = AltaBajaEmpresa(empresa, activo, true);
                    }
                    // Records mensaje as it stands after the last call made for this company: the
                    // last centre or agreement result when activating, the company result when
                    // that failed, or the unlink result when deactivating.
                    resultMensaje.AddError(mensaje);
                }
                // The error flag comes from the collected results; the text passed is the success
                // message used when building the summary.
                DisplayMessagesHelper.ShowNotificationCustom("asesorDESK", resultMensaje.BuildMessage(activo ? "Activación de empresas realizada correctamente" : "Desactivación de empresas realizada correctamente"), resultMensaje.HasErrors());
            }
        }

        #endregion

        #region Trabajadores

        /// <summary>
        /// Asks the service for the month's variable values of one company and stamps each returned
        /// row with periodo's month and year. The result is an empty list, never null, when the
        /// service returns nothing.
        /// </summary>
        IList<VariacionConceptoSalarialAsesorDesk> GetConceptosSalarialesVariablesAsesorDesk(string cifEmpresa, DateTime periodo)
        {
            IList<VariacionConceptoSalarialAsesorDesk> result = new List<VariacionConceptoSalarialAsesorDesk>();
            DataTable datos = WSAsesorDesk.VariablesIncidenciasMes_Lista(CIFAsesoria, cifEmpresa, periodo.Month, periodo.Year);
            if (datos != null && datos.Rows.Count > 0)
            {
                result = datos.ToListEntities<VariacionConceptoSalarialAsesorDesk>();
                if (result != null)
                    result.ToList().ForEach(x => { x.Mes = periodo.Month; x.Anyo = periodo.Year; });
            }
            return result;
        }

        /// <summary>
        /// Narrows the company's rows to the given agreement code and to periodo's year and month.
        /// </summary>
        IList<VariacionConceptoSalarialAsesorDesk> GetConceptosSalarialesVariablesAsesorDesk(EmpresaLaboralAsesorDeskListDto empresaLaboral, CentroListDto centro, ConvenioEmpresaDto convenio, DateTime periodo)
        {
            IList<VariacionConceptoSalarialAsesorDesk> result;
            result = GetConceptosSalarialesVariablesAsesorDesk(empresaLaboral.NIFCIF, periodo);
            if (result != null)
                result = result.Where(x => x.CodigoConvenio == convenio.Codigo && x.Anyo == periodo.Year && x.Mes == periodo.Month).ToList();
            return result;
        }

        /// <summary>
        /// Combines the service's monthly values with local data to build one entry per worker.
        /// Each entry lists every asesorDESK concept of the worker's agreement and carries the
        /// value and download id where the service has one. Local workers with no service value
        /// still get entries so they show up. The result is in the shape that
        /// SaveVariacionesConceptosSalariales expects back.
        /// </summary>
        public IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(EmpresaLaboralAsesorDeskListDto empresaLaboral, CentroListDto centro, ConvenioEmpresaDto convenio, DateTime periodo)
        {
            IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> trabajadoresVariaciones = new List<TrabajadorVariacionConceptoSalarialAsesorDeskDto>();
            List<VariacionConceptoSalarialAsesorDesk> variacionesConceptos = GetConceptosSalarialesVariablesAsesorDesk(empresaLaboral, centro, convenio, periodo).ToList();
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = periodo.EndOfMonth();
            // A worker qualifies when one file is in the centre, belongs to the agreement's code
            // and year, and overlaps the month. A file starting on the 15th with no end date
            // qualifies, while one that ended the day before the month started does not.
            IList<Trabajador> trabajadores = RepositoryFactory.GetAll<Trabajador>()
                                        .Where(trabajador => trabajador.Fichas
                                        .Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id
                                                        && (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin)
                                                        && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)
                                                        && ficha.DatosIdentificacion.ConvenioColectivo.Codigo == convenio.Codigo
                                                        && ficha.DatosIdentificacion.ConvenioColectivo.Anyo == convenio.Anyo).Count() > 0)
                                        .ToList();
            foreach (Trabajador trabajador in trabajadores)
            {
                //Miro a ver si tiene algun concepto salarial del trabajador con variacion
                if (!variacionesConceptos.Any(x => x.IdLaboralEmpleadoInt == trabajador.Id))
                {
                    // Placeholder rows without Valor are added for each asesorDESK concept of the
                    // worker's first matching file, so the worker appears in the grouping below.
                    var fichas = trabajador.Fichas.Where(x => x.DatosIdentificacion.ConvenioColectivo.Codigo == convenio.Codigo && x.DatosIdentificacion.ConvenioColectivo.Anyo == convenio.Anyo).ToList();
                    IList<ConceptoSalarialConvenio> conceptosSalariales = new List<ConceptoSalarialConvenio>(fichas.Select(x => x.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales).FirstOrDefault().ToList());
                    foreach (ConceptoSalarialConvenio concepto in conceptosSalariales.Where(x => x.AsesorDESK).ToList())
                    {
                        VariacionConceptoSalarialAsesorDesk variacionConceptoSalarialAsesorDesk = new VariacionConceptoSalarialAsesorDesk();
                        variacionConceptoSalarialAsesorDesk.IdLaboralEmpleado = trabajador.Id.ToString();
                        variacionConceptoSalarialAsesorDesk.Mes = periodo.Month;
                        variacionConceptoSalarialAsesorDesk.Anyo = periodo.Year;
                        variacionConceptoSalarialAsesorDesk.CodigoCentroTrabajo = convenio.Codigo;
                        variacionConceptoSalarialAsesorDesk.CodigoConcepto = concepto.Codigo.ToString();
                        variacionConceptoSalarialAsesorDesk.CodigoCentroTrabajo = centro.Codigo;
                        variacionesConceptos.Add(variacionConceptoSalarialAsesorDesk);
                    }
                }
            }
            // Groups the service rows and the placeholders by worker id; a worker who appears only
            // in service rows is included too, because it is loaded by id below.
            var variacionesPorTrabajador = variacionesConceptos.GroupBy(x => x.IdLaboralEmpleadoInt);
            foreach (var v in variacionesPorTrabajador)
            {
                Trabajador trabajador = RepositoryFactory.GetById<Trabajador>(v.Key);
                // Uses the last file that falls in the month; workers with no file in the month
                // are left out of the result.
                var ficha = trabajador.GetFichasDelPeriodo(periodo.StartOfMonth(), periodo.EndOfMonth()).LastOrDefault();
                if (ficha != null)
                {
                    IList<ConceptoSalarialConvenio> conceptosSalariales = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.AsesorDESK).ToList();
                    IList<VariacionConceptoSalarialAsesorDesk> variaciones = v.ToList();
                    TrabajadorAsesorDeskListDto trabajadorAsesorListDto = trabajador.ProjectedAs<TrabajadorAsesorDeskListDto>().WithFichaId(ficha.Id);
                    TrabajadorVariacionConceptoSalarialAsesorDeskDto trabajadorWithConceptosSalarialesVariablesAsesorDeskDto
                        = new TrabajadorVariacionConceptoSalarialAsesorDeskDto() { Trabajador = trabajadorAsesorListDto, FichaId = ficha.Id , CodigoEmpresa = trabajador.Empresa.Empresa.Codigo };
                    // Every asesorDESK concept of that file gets an entry, ordered by description,
                    // whether or not the service sent a value for it.
                    foreach (ConceptoSalarialConvenio concepto in conceptosSalariales.OrderBy(x => x.Descripcion))
                    {
                        var vcsA = concepto.ProjectedAs<ConceptoSalarialDto>();
                        VariacionConceptoSalarialAsesorDeskDto variacionConceptoSalarialTrabajadorDto = new VariacionConceptoSalarialAsesorDeskDto() { Concepto = vcsA, ImporteUnidad = concepto.ImporteUnidad };
                        var vcs = variaciones.Where(x => x.CodigoConcepto == concepto.Codigo.ToString()).FirstOrDefault();
                        if (vcs != null)
                        {
                            variacionConceptoSalarialTrabajadorDto.Valor = vcs.Valor;
                            variacionConceptoSalarialTrabajadorDto.IdDescarga = vcs.IdDescarga;

                            // The entry's download id ends up as the one from the last matched
                            // concept that has one.
                            trabajadorWithConceptosSalarialesVariablesAsesorDeskDto.IdDescarga = vcs.IdDescarga;
                        }
                        trabajadorWithConceptosSalarialesVariablesAsesorDeskDto.Variaciones.Add(variacionConceptoSalarialTrabajadorDto);
                    }
                    trabajadoresVariaciones.Add(trabajadorWithConceptosSalarialesVariablesAsesorDeskDto);
                }
            }
            return trabajadoresVariaciones;
        }

        /// <summary>
        /// For each worker entry, it loads the file with its variations and writes one variation
        /// per concept that has a value, replacing any existing variation for the same concept and
        /// month. It then tells the service that one download id has been taken. A null or empty
        /// list does nothing, including no call to the service.
        /// </summary>
        public void SaveVariacionesConceptosSalariales(IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> trabajadoresWithConceptosVariables, DateTime periodo)
        {
            if (trabajadoresWithConceptosVariables != null && trabajadoresWithConceptosVariables.Count > 0)
            {
                foreach (TrabajadorVariacionConceptoSalarialAsesorDeskDto trabajadorWithConceptosSalarialesVariablesAsesorDeskDto in trabajadoresWithConceptosVariables)
                {
                    Ficha ficha = RepositoryFactory.GetById<Ficha>(trabajadorWithConceptosSalarialesVariablesAsesorDeskDto.FichaId, x => x.Variaciones);
                    foreach (VariacionConceptoSalarialAsesorDeskDto variacionAsesorDeskDto in trabajadorWithConceptosSalarialesVariablesAsesorDeskDto.Variaciones)
                    {
                        if (variacionAsesorDeskDto.Valor != null)
                        {
                            TipoConceptoSalarialEnum TipoConceptoSalarialEnum = TipoConceptoSalarialEnum.Concepto;
                            ClaveCalculoConceptoSalarial claveCalculoConceptoSalarial = ClaveCalculoConceptoSalarial.F;
                            decimal valor = 0;
                            // Default case: fixed key F, valor 0, the informed amount is the sent
                            // value, and the reduced amount applies the file's salary reduction
                            // percentage; a value of 200 with 25 percent gives a reduced amount of
                            // 50.
                            decimal importeInformado = variacionAsesorDeskDto.Valor.Safe();
                            decimal? importeReducido = (variacionAsesorDeskDto.Valor.Safe() * ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios) / 100;
                            // Percentage concepts keep the sent value as valor under key J and
                            // take both amounts from the worker's own concept with the same code.
                            // If the worker has no such concept, the amounts are 0 and null: a
                            // value of 5 with a worker concept informed at 1000 gives valor 5 and
                            // importeInformado 1000.
                            if (variacionAsesorDeskDto.ImporteUnidad == ImporteUnidadEnum.Porcentaje)
                            {
                                //Tenemos que usar la clave de cálculo 21 constante (ConstanteCuadroPagos)
                                IEnumerable<ConceptoSalarialTrabajador> conceptosSalarialesTrabajador = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                                    .Where(x => x.ConceptoSalarialMaestro.Codigo == variacionAsesorDeskDto.Concepto.Codigo);
                                ConceptoSalarialTrabajador concepto = conceptosSalarialesTrabajador.FirstOrDefault();
                                TipoConceptoSalarialEnum = TipoConceptoSalarialEnum.Concepto;
                                claveCalculoConceptoSalarial = ClaveCalculoConceptoSalarial.J;
                                valor = variacionAsesorDeskDto.Valor.Safe();
                                importeInformado = concepto != null ? concepto.ImporteInformado : 0;
                                importeReducido = concepto != null ? concepto.ImporteReducido : null;
                            }
                            VariacionConceptoSalarialTrabajadorDto variacionDto = new VariacionConceptoSalarialTrabajadorDto(periodo.Year, periodo.Month, TipoConceptoSalarialEnum,
                                                                                   valor, importeInformado, importeReducido, variacionAsesorDeskDto.Concepto, claveCalculoConceptoSalarial);

                            // Only the period's salary concept variations are searched, so
                            // variations of other months or of other types are never replaced.
                            List<VariacionConceptoSalarialTrabajador> variacionesConceptos = ficha.Variaciones.Where(x => x.Anyo == periodo.Year && x.Mes == periodo.Month).OfType<VariacionConceptoSalarialTrabajador>().ToList();
                            var variacionExistente = variacionesConceptos.Where(x => x.Concepto.Codigo == variacionAsesorDeskDto.Concepto.Codigo).FirstOrDefault();
                            if (variacionExistente != null)
                            {
                                // Removing before adding keeps at most one variation per concept
                                // and month for this file.
                                ficha.RemoveVariacion(variacionExistente);
                            }

                            var variacion = VariacionesBinder.GetVariacionFromDto(variacionDto);

                            ficha.Variaciones.Add(variacion);
                            // The file is saved after each variation rather than once per worker.
                            RepositoryFactory.SaveOrUpdate(ficha);
                        }
                    }

                }
                // Builds the one-column, one-row table expected by
                // VariablesIncidenciasMes_MarcarDescargado.
                DataTable table = new DataTable("ConceptosVariables");
                DataColumn column;
                column = new DataColumn("IdDescarga");
                table.Columns.Add(column);
                DataRow
                row = table.NewRow();
                // Only one id is sent: the first non-empty IdDescarga in the list; when none is
                // set, no call is made.
                var trabDtom = trabajadoresWithConceptosVariables.Where(x => !string.IsNullOrEmpty(x.IdDescarga)).FirstOrDefault();
                if (trabDtom != null)
                {
                    row["IdDescarga"] = trabDtom.IdDescarga;
                    table.Rows.Add(row);
                    var result = WSAsesorDesk.VariablesIncidenciasMes_MarcarDescargado(table);
                    // Success is always announced here (false), using the separate title of the
                    // ConceptosVariables case.
                    ShowMessageResult(TipoMensajeEnum.ConceptosVariables, result, false, null);
                }
                
            }
        }
        #endregion


        #endregion

        #region Métodos privados

        /// <summary>
        /// A null or empty message shows nothing. "OK" shows a success notice chosen by message
        /// type, unless showOnlyMessagesError is set. Any other text is an error and is always
        /// shown, with the entity description appended on a new line.
        /// </summary>
        private static void ShowMessageResult(TipoMensajeEnum tipoMensaje, string mensaje, bool showOnlyMessagesError, string entity, string plataforma = null)
        {
            if (!string.IsNullOrEmpty(mensaje))
            {
                string messenger = "AsesorDESK";
                switch (mensaje)
                {
                    case "OK":
                        if (!showOnlyMessagesError)
                        {
                            switch (tipoMensaje)
                            {
                                case TipoMensajeEnum.Trabajador:
                                    DisplayMessagesHelper.ShowNotificationCustom(messenger, $"Trabajador {entity} actualizado en la plataforma {plataforma}", false);
                                    break;
                                case TipoMensajeEnum.Empresa:
                                    DisplayMessagesHelper.ShowNotificationCustom(messenger, "Empresa " + entity + " actualizado", false);
                                    break;
                                case TipoMensajeEnum.Centro:
                                    DisplayMessagesHelper.ShowNotificationCustom(messenger, "Centro " + entity + " actualizado", false);
                                    break;
                                case TipoMensajeEnum.Convenio:
                                    DisplayMessagesHelper.ShowNotificationCustom(messenger, "Convenio " + entity + " actualizado", false);
                                    break;
                                case TipoMensajeEnum.Concepto:
                                    DisplayMessagesHelper.ShowNotificationCustom(messenger, "Concepto " + entity + " actualizado", false);
                                    break;
                                case TipoMensajeEnum.ConceptosVariables:
                                    DisplayMessagesHelper.ShowNotificationCustom($"Conceptos variables", "Se han guardado correctamente los conceptos variables", false);
                                    break;
                                // Covers the document types (company and worker) and any other
                                // value not listed above.
                                default:
                                    DisplayMessagesHelper.ShowNotificationCustom(messenger, "Documento " + entity + " subido", false);
                                    break;
                            }
                        }
                        break;
                    default:
                        mensaje = mensaje + Environment.NewLine + entity;
                        DisplayMessagesHelper.ShowNotificationCustom(messenger, mensaje, true);
                        break;
                }
                
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive text "OK" counts as success; null, empty or any error
        /// text gives false.
        /// </summary>
        private bool IsSaveOrUpdate(string mensaje) => mensaje == "OK" ? true : false;

        #endregion

    }
}
