/*
 * Contract for the AsesorDesk integration. It reports whether the integration and individual
 * companies are active, and pushes workers, companies, centres, agreements and salary concepts. It
 * also uploads payroll and other labour documents, and reads variable salary concepts per worker
 * so they can be saved for a period. Many calls identify the company by its CIF string, and
 * several take an optional flag limiting messages to errors.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk
{
    public interface IAsesorDeskService : ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// CIF of the advisory firm itself, read-only.
        /// </summary>
        string CIFAsesoria { get; }

        bool AsesorDeskIsActive();

        void SaveOrUpdateTrabajador(Trabajador trabajador, bool showOnlyMessgesError = false);

        /// <summary>
        /// Uploads a single file. periodoString, the worker id and the centre code are optional and
        /// default to null.
        /// </summary>
        bool UpDocumentoLaboral
        (
            string cifEmpresa,
            string titulo,
            DateTime periodo,
            string filePath,
            TipoDocumentoAsesorDeskEnum tipoDocumentoEnum,
            string periodoString = null,
            int? idTrabajador = null,
            string codigoCentro = null,
            bool showOnlyMessagesError = false
        );
        /// <summary>
        /// Uploads a set of payroll files found under a root path, together with the net total and
        /// the social security amount.
        /// </summary>
        bool UpDocumentosLaboralNominas(string cifEmpresa, string codigoEmpresa, string codigoCentro, string titulo, DateTime periodo, string fileName, string pathRoot, IList<string> filesPaths, decimal liquidoTotal, decimal segurosSociales, bool showOnlyMessgesError = false);

        /// <summary>
        /// Identifies the company and the centre both by id and by code, and takes the list of
        /// workers.
        /// </summary>
        bool UpDocumentoLaboralNominasToEmpresaAndTrabajador
        (
            DateTime periodo,
            string cifEmpresa,
            int idEmpresa,
            string codigoEmpresa,
            string codigoCentro,
            int idCentro,
            IList<TrabajadorListadoDto> trabajadores
        );

        /// <summary>
        /// Single-worker counterpart that takes its own file list and document type.
        /// </summary>
        bool UpDocumentoLaboralTrabajador
        (
            DateTime periodo,
            string cifEmpresa,
            string codigoEmpresa,
            string codigoCentro,
            TrabajadorListadoDto trabajador,
            IList<string> filesPaths,
            TipoDocumentoAsesorDeskEnum tipoDocumentoEnum
        );

        /// <summary>
        /// Takes the company entity instead of a CIF.
        /// </summary>
        bool SaveOrUpdateEmpresa(EmpresaLaboral empresaLaboral, bool showOnlyMessagesError = false);

        bool SaveOrUpdateCentro(string cifEmpresa, string codigoCentro, string nombreCentro, bool activo, bool showOnlyMessagesError = false);

        bool SaveOrUpdateConvenio(string cifEmpresa, string codigoConvenio, string nombreConvenio, string anyoConvenio, bool activo, bool showOnlyMessagesError = false);

        /// <summary>
        /// Returns nothing, unlike the other company, centre and agreement saves, which return
        /// bool.
        /// </summary>
        void SaveOrUpdateConceptos(string cifEmpresa, string codigoConvenio, IList<ConceptoSalarialConvenio> conceptos, bool showOnlyMessagesError = false);

        /// <summary>
        /// Program code defaults to "LAB", matching IsActivaEmpresaAsesorDesk.
        /// </summary>
        IList<EmpresaLaboralAsesorDeskList> GetEmpresasActivas(string codPrograma = "LAB");

        DatosAsesoriaAsesorDesk GetDatosAsesoria();

        bool IsActivaEmpresaAsesorDesk(string cifEmpresa, string codPrograma = "LAB");

        /// <summary>
        /// activo chooses the state the company is set to.
        /// </summary>
        bool AltaBajaEmpresa(EmpresaLaboral empresaLaboral, bool activo, bool showOnlyMessagesError = false);

        IList<EmpresaLaboralAsesorDeskListDto> GetEmpresasLaboralAsesorDesk();

        /// <summary>
        /// Bulk version over DTOs: one shared activo value for every company in the list, with no
        /// error-only flag.
        /// </summary>
        void AltaBajaEmpresas(IList<EmpresaLaboralAsesorDeskListDto> empresas, bool activo);

        /// <summary>
        /// Returns the list shape that SaveVariacionesConceptosSalariales accepts; both calls are
        /// keyed to a period.
        /// </summary>
        IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk
        (
            EmpresaLaboralAsesorDeskListDto empresaLaboral,
            CentroListDto centro,
            ConvenioEmpresaDto convenio,
            DateTime periodo
        );

        void SaveVariacionesConceptosSalariales(IList<TrabajadorVariacionConceptoSalarialAsesorDeskDto> trabajadoresWithConceptosVariables, DateTime periodo);

        /// <summary>
        /// Result depends both on the company CIF and on the caller's choice of sending through the
        /// adviser portal.
        /// </summary>
        bool CanUpDocumentoLaboral(string cifEmpresa, bool enviarPorPortalAsesor);

        bool IsActivaEmpresaPortalAsesor(string cifEmpresa);
    }
}
