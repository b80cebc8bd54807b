/*
 * Forwards every IAsesorDeskService operation to a remote implementation. Each member wraps its
 * own arguments in a lambda that calls the same-named contract member, passes it to the inherited
 * Invoke, and returns what Invoke returns. Operations with no result use the Invoke form with one
 * type argument, and value-returning ones add the result type. The class has no fields of its own,
 * so calls share no state here beyond what the base class holds. No call order is enforced here;
 * for example, no upload method calls CanUpDocumentoLaboral first.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.WCF.Client;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.AsesorDesk
{
    /// <summary>
    /// Proxy for the advisory portal sync. Each member sends its arguments to the server through
    /// Invoke and returns the server's result. Company tax IDs, centre and agreement codes are
    /// neither checked nor normalised here.
    /// </summary>
    public class RemoteAsesorDeskService: InvokationService, IAsesorDeskService
    {
        /// <summary>
        /// The provider goes only to the base constructor, and this class keeps nothing of its own
        /// from it.
        /// </summary>
        public RemoteAsesorDeskService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// One activo value applies to every company in the list. Activating some companies and
        /// deactivating others takes two calls.
        /// </summary>
        public void AltaBajaEmpresas(IList<EmpresaLaboralAsesorDeskListDto> empresas, bool activo)
        {
            // The operation returns nothing, so the one-type-argument Invoke is used and the
            // caller gets no success flag. AltaBajaEmpresa, which handles a single company,
            // returns a bool.
            Invoke<IAsesorDeskService>(p => p.AltaBajaEmpresas(empresas, activo));
        }

        public bool AsesorDeskIsActive()
        {
            return Invoke<IAsesorDeskService, bool>(p => p.AsesorDeskIsActive());
        }

        public bool CanUpDocumentoLaboral(string cifEmpresa, bool enviarPorPortalAsesor)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.CanUpDocumentoLaboral(cifEmpresa, enviarPorPortalAsesor));
        }

        public DatosAsesoriaAsesorDesk GetDatosAsesoria()
        {
            return Invoke<IAsesorDeskService, DatosAsesoriaAsesorDesk>(p => p.GetDatosAsesoria());
        }

        /// <summary>
        /// The "LAB" default applies only to callers whose variable is typed as this class. A
        /// caller holding IAsesorDeskService gets the interface's default, because C# takes
        /// optional values from the static type at the call site. This method returns domain
        /// entities, while GetEmpresasLaboralAsesorDesk returns DTOs.
        /// </summary>
        public IList<EmpresaLaboralAsesorDeskList> GetEmpresasActivas(string codPrograma = "LAB")
        {
            return Invoke<IAsesorDeskService, IList<EmpresaLaboralAsesorDeskList>>(p => p.GetEmpresasActivas(codPrograma));
        }

        public IList<EmpresaLaboralAsesorDeskListDto> GetEmpresasLaboralAsesorDesk()
        {
            return Invoke<IAsesorDeskService, IList<EmpresaLaboralAsesorDeskListDto>>(p => p.GetEmpresasLaboralAsesorDesk());
        }

        /// <summary>
        /// The result's element type is the one SaveVariacionesConceptosSalariales accepts, so a
        /// list read here can be passed straight to it. The periodo is forwarded as given, with no
        /// rounding to a month here.
        /// </summary>
        public IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(EmpresaLaboralAsesorDeskListDto empresaLaboral, CentroListDto centro, ConvenioEmpresaDto convenio, DateTime periodo)
        {
            return Invoke<IAsesorDeskService, IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto>>(p => p.GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(empresaLaboral, centro, convenio, periodo));
        }

        /// <summary>
        /// The "LAB" default follows the same call-site rule as in GetEmpresasActivas.
        /// </summary>
        public bool IsActivaEmpresaAsesorDesk(string cifEmpresa, string codPrograma = "LAB")
        {
            return Invoke<IAsesorDeskService, bool>(p => p.IsActivaEmpresaAsesorDesk(cifEmpresa, codPrograma));
        }

        public bool IsActivaEmpresaPortalAsesor(string cifEmpresa)
        {
            // Unlike IsActivaEmpresaAsesorDesk, this method takes no program code, so only the tax
            // ID reaches the server.
            return Invoke<IAsesorDeskService, bool>(p => p.IsActivaEmpresaPortalAsesor(cifEmpresa));
        }

        public bool SaveOrUpdateCentro(string cifEmpresa, string codigoCentro, string nombreCentro, bool activo, bool showOnlyMessagesError = false)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.SaveOrUpdateCentro(cifEmpresa, codigoCentro, nombreCentro, activo, showOnlyMessagesError));
        }

        public void SaveOrUpdateConceptos(string cifEmpresa, string codigoConvenio, IList<ConceptoSalarialConvenio> conceptos, bool showOnlyMessagesError = false)
        {
            // The operation returns nothing, unlike SaveOrUpdateCentro and SaveOrUpdateConvenio,
            // which return a bool. The caller gets no result flag from this call.
            Invoke<IAsesorDeskService>(p => p.SaveOrUpdateConceptos(cifEmpresa, codigoConvenio, conceptos, showOnlyMessagesError));
        }

        public bool SaveOrUpdateConvenio(string cifEmpresa, string codigoConvenio, string nombreConvenio, string anyoConvenio, bool activo, bool showOnlyMessagesError = false)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.SaveOrUpdateConvenio(cifEmpresa, codigoConvenio, nombreConvenio, anyoConvenio, activo, showOnlyMessagesError));
        }

        public bool SaveOrUpdateEmpresa(EmpresaLaboral empresaLaboral, bool showOnlyMessagesError = false)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.SaveOrUpdateEmpresa(empresaLaboral, showOnlyMessagesError));
        }

        public void SaveOrUpdateTrabajador(Trabajador trabajador, bool showOnlyMessgesError = false)
        {
            Invoke<IAsesorDeskService>(p => p.SaveOrUpdateTrabajador(trabajador, showOnlyMessgesError));
        }

        /// <summary>
        /// The period is a single argument for the whole list. Every variation sent in one call is
        /// saved under that same period.
        /// </summary>
        public void SaveVariacionesConceptosSalariales(IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> trabajadoresWithConceptosVariables, DateTime periodo)
        {
            Invoke<IAsesorDeskService>(p => p.SaveVariacionesConceptosSalariales(trabajadoresWithConceptosVariables, periodo));
        }

        /// <summary>
        /// Only the filePath string is passed on, and this class opens no file. Omitted
        /// periodoString, idTrabajador and codigoCentro are sent as null.
        /// </summary>
        public bool UpDocumentoLaboral(string cifEmpresa, string titulo, DateTime periodo, string filePath, TipoDocumentoAsesorDeskEnum tipoDocumentoEnum, string periodoString = null, int? idTrabajador = null, string codigoCentro = null, bool showOnlyMessagesError = false)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.UpDocumentoLaboral(cifEmpresa, titulo, periodo, filePath, tipoDocumentoEnum, periodoString, idTrabajador, codigoCentro, showOnlyMessagesError));
        }

        public bool UpDocumentosLaboralNominas(string cifEmpresa, string codigoEmpresa, string codigoCentro, string titulo, DateTime periodo, string fileName, string pathRoot, IList<string> filesPaths, decimal liquidoTotal, decimal segurosSociales, bool showOnlyMessgesError = false)
        {
            // pathRoot and filesPaths are sent as separate arguments and are not joined here.
            // liquidoTotal and segurosSociales are forwarded unchanged as decimals.
            return Invoke<IAsesorDeskService, bool>(p => p.UpDocumentosLaboralNominas(cifEmpresa, codigoEmpresa, codigoCentro, titulo, periodo, fileName, pathRoot, filesPaths, liquidoTotal, segurosSociales, showOnlyMessgesError));
        }

        public string CIFAsesoria
        {
            // Nothing is cached, so each read of this property makes a new Invoke call. Read it
            // once into a local when it is needed several times.
            get { return Invoke<IAsesorDeskService, string>(p => p.CIFAsesoria); }
        }

        public bool UpDocumentoLaboralNominasToEmpresaAndTrabajador(DateTime periodo, string cifEmpresa, int idEmpresa, string codigoEmpresa, string codigoCentro, int idCentro, IList<TrabajadorListadoDto> trabajadores)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.UpDocumentoLaboralNominasToEmpresaAndTrabajador(periodo, cifEmpresa, idEmpresa, codigoEmpresa, codigoCentro, idCentro, trabajadores));
        }

        /// <summary>
        /// This method takes one worker plus a list of file paths.
        /// UpDocumentoLaboralNominasToEmpresaAndTrabajador takes a list of workers and no paths.
        /// </summary>
        public bool UpDocumentoLaboralTrabajador(DateTime periodo, string cifEmpresa, string codigoEmpresa, string codigoCentro, TrabajadorListadoDto trabajador, IList<string> filesPaths, TipoDocumentoAsesorDeskEnum tipoDocumentoEnum)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.UpDocumentoLaboralTrabajador(periodo, cifEmpresa, codigoEmpresa, codigoCentro, trabajador, filesPaths, tipoDocumentoEnum));
        }

        public bool AltaBajaEmpresa(EmpresaLaboral empresaLaboral, bool activo, bool showOnlyMessagesError = false)
        {
            // Unlike AltaBajaEmpresas, this method handles one company entity and returns the
            // server's bool result.
            return Invoke<IAsesorDeskService, bool>(p => p.AltaBajaEmpresa(empresaLaboral, activo, showOnlyMessagesError));
        }
    }
}
