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
        public RemoteAsesorDeskService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// One activo value applies to every company in the list. Activating some companies and
        /// deactivating others takes two calls.
        /// </summary>
        public string AltaBajaEmpresas(IList<EmpresaLaboralAsesorDeskListDto> empresas, bool activo)
        {
            return Invoke<IAsesorDeskService, string>(p => p.AltaBajaEmpresas(empresas, activo));
        }

        public bool AsesorDeskIsActive()
        {
            return Invoke<IAsesorDeskService, bool>(p => p.AsesorDeskIsActive());
        }

        public bool CanUpDocumentoLaboral(string cifEmpresa, bool enviarPorPortalAsesor)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.CanUpDocumentoLaboral(cifEmpresa, enviarPorPortalAsesor));
        }

        public DatosAsesoriaAsesorDeskDto GetDatosAsesoria()
        {
            return Invoke<IAsesorDeskService, DatosAsesoriaAsesorDeskDto>(p => p.GetDatosAsesoria());
        }

        public IList<string> GetEmpresasActivas()
        {
            return Invoke<IAsesorDeskService, IList<string>>(p => p.GetEmpresasActivas());
        }

        public IList<EmpresaLaboralAsesorDeskListDto> GetEmpresasLaboralAsesorDesk()
        {
            return Invoke<IAsesorDeskService, IList<EmpresaLaboralAsesorDeskListDto>>(p => p.GetEmpresasLaboralAsesorDesk());
        }

        public IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(EmpresaLaboralAsesorDeskListDto empresaLaboral, CentroListDto centro, ConvenioEmpresaDto convenio, DateTime periodo)
        {
            return Invoke<IAsesorDeskService, IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto>>(p => p.GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(empresaLaboral, centro, convenio, periodo));
        }

        public bool IsActivaEmpresaAsesorDesk(string cifEmpresa)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.IsActivaEmpresaAsesorDesk(cifEmpresa));
        }

        public bool IsActivaEmpresaPortalAsesor(string cifEmpresa)
        {
            return Invoke<IAsesorDeskService, bool>(p => p.IsActivaEmpresaPortalAsesor(cifEmpresa));
        }

        public string SaveOrUpdateCentro(string cifEmpresa, string codigoCentro, string nombreCentro, bool activo)
        {
            return Invoke<IAsesorDeskService, string>(p => p.SaveOrUpdateCentro(cifEmpresa, codigoCentro, nombreCentro, activo));
        }

        public string SaveOrUpdateConceptos(string cifEmpresa, string codigoConvenio, IList<ConceptoSalarialConvenio> conceptos)
        {
            return Invoke<IAsesorDeskService, string>(p => p.SaveOrUpdateConceptos(cifEmpresa, codigoConvenio, conceptos));
        }

        public string SaveOrUpdateConvenio(string cifEmpresa, string codigoConvenio, string nombreConvenio, string anyoConvenio, bool activo)
        {
            return Invoke<IAsesorDeskService, string>(p => p.SaveOrUpdateConvenio(cifEmpresa, codigoConvenio, nombreConvenio, anyoConvenio, activo));
        }

        public string SaveOrUpdateEmpresa(EmpresaLaboral empresaLaboral)
        {
            return Invoke<IAsesorDeskService, string>(p => p.SaveOrUpdateEmpresa(empresaLaboral));
        }

        public string SaveOrUpdateTrabajador(Trabajador trabajador)
        {
            return Invoke<IAsesorDeskService, string>(p => p.SaveOrUpdateTrabajador(trabajador));
        }

        /// <summary>
        /// The period is a single argument for the whole list. Every variation sent in one call is
        /// saved under that same period.
        /// </summary>
        public string SaveVariacionesConceptosSalariales(IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> trabajadoresWithConceptosVariables, DateTime periodo)
        {
            return Invoke<IAsesorDeskService, string>(p => p.SaveVariacionesConceptosSalariales(trabajadoresWithConceptosVariables, periodo));
        }

        /// <summary>
        /// Every optional argument is forwarded explicitly, so the server receives exactly what the
        /// caller passed. Callers going through IAsesorDeskService use that interface's defaults,
        /// not the ones declared here.
        /// </summary>
        public string UpDocumentoLaboral(string cifEmpresa, string titulo, DateTime periodo, string fileName, string extension, byte[] fileBytes, TipoDocumentoAsesorDeskEnum tipoDocumentoEnum, string periodoString = null, int? idTrabajador = null, string nifTrabajador = null, string codigoCentro = null, bool showOnlyMessagesError = false)
        {
            return Invoke<IAsesorDeskService, string>(p => p.UpDocumentoLaboral(cifEmpresa, titulo, periodo, fileName, extension, fileBytes, tipoDocumentoEnum, periodoString, idTrabajador, nifTrabajador, codigoCentro, showOnlyMessagesError));
        }

        /// <summary>
        /// Several arguments share a type: six strings, two decimals and two byte arrays. The file
        /// names come zip first, pdf second, while the byte arrays come pdf first, zip second. Pair
        /// them by name and keep the order identical to the interface, because a swapped pair still
        /// compiles.
        /// </summary>
        public string UpDocumentosLaboralNominas(string cifEmpresa, string codigoCentro, string titulo, DateTime periodo, decimal liquidoTotal, decimal segurosSociales, bool showOnlyMessagesError, string result, string fileNameZip, string fileNamePdf, byte[] fileBytesPdf, byte[] fileBytesZip)
        {
            return Invoke<IAsesorDeskService, string>(p => p.UpDocumentosLaboralNominas(cifEmpresa, codigoCentro, titulo, periodo, liquidoTotal, segurosSociales, showOnlyMessagesError, result, fileNameZip, fileNamePdf, fileBytesPdf, fileBytesZip));
        }
    }
}
