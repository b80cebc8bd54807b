/*
 * Declares the operations that produce employment-contract data and its output files. A contract
 * DTO is built from a worker and a record, by ids or by entities, and is then mapped to the XML
 * contract-data type or written out as PDF or XML files under caller-given paths. Other members
 * cover extensions, working-hour changes, supplementary hours and the company signature.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos
{
    public interface IContratoTrabajoService : ITransientDependency
    {
        /// <summary>
        /// The map of contract modes is passed in with the DTO and a map of the same type is
        /// returned, so the service holds no mode list of its own.
        /// </summary>
        Dictionary<ModalidadContratoEnum, string> GetModalidadesContrato(ContratoTrabajoDto contratoTrabajo, Dictionary<ModalidadContratoEnum, string> modalidadesContrato);
        /// <summary>
        /// Returns nothing, so the chosen mode is visible only through the DTO that was passed in.
        /// </summary>
        void SetModalidadContrato(int codigo, ContratoTrabajoDto contratoTrabajo, Dictionary<ModalidadContratoEnum, string> modalidadesContrato);

        ContratoTrabajoDto GetDatosContrato(int trabajadorId, int fichaId);
        /// <summary>
        /// This overload does the same work as the previous one but takes loaded entities instead
        /// of ids.
        /// </summary>
        ContratoTrabajoDto GetDatosContrato(Trabajador trabajador, Ficha ficha);
        /// <summary>
        /// This overload produces the XML-domain contract type from a hiring key and an already
        /// filled DTO, not from a worker.
        /// </summary>
        Ralrolio.Evolution.Laboral.Domain.XML.Contratos.DATOS_CONTRATOTYPE GetDatosContrato(string claveContratacion, ContratoTrabajoDto datos);
        /// <summary>
        /// The copiaBasica argument defaults to an empty string, so callers can omit it.
        /// </summary>
        string GenerarContratoTrabajoPdf(ContratoTrabajoDto datos, string ruta, string codigoEmpresa, string codigoCentro, string codigoTrabajador, int numeroFicha,TipoComunicacionContratoEnum tipoComunicacion, string copiaBasica = "");
        /// <summary>
        /// Takes a whole list of contracts and one target path, so many contracts go through a
        /// single call.
        /// </summary>
        string GenerarContratoTrabajoXml(IList<ContratoTrabajoDto> datosList, string pathContratos);
        void GenerarProrroga(IList<TrabajadorListadoDto> trabajadores);
        /// <summary>
        /// Takes a path and the same kind of list as the XML generator, so both can be called on
        /// one batch.
        /// </summary>
        string ValidarContratoTrabajoXml(string ruta, IList<ContratoTrabajoDto> datosList);
        ComunicacionAmpliacionODisminucionDeJornada AmpliacionDisminucionDeJornada(TrabajadorListadoDto trabajadorListado);
        string GenerarAmpliacioDisminucionJornada(IEnumerable<TrabajadorListadoDto> trabajadores, string directorio);
        string GenerarNotificacionProrrogaPdf(List<TrabajadorListadoDto> trabajadores, string rutaCompleta);
        /// <summary>
        /// Unlike the PDF variant above, this returns nothing.
        /// </summary>
        void GenerarNotificacionProrrogaXML(List<TrabajadorListadoDto> trabajadores, string rutaCompleta);

        /// <summary>
        /// Takes the DTO, four strings, an int and the communication type, the same order as the
        /// contract PDF method but with no optional last argument.
        /// </summary>
        string GenerarHorasComplementariasPDF(ContratoTrabajoDto contratoTrabajoDto, string p1, string p2, string p3, string p4,
            int p5, TipoComunicacionContratoEnum tipoComunicacionContratoEnum);

        IList<TrabajadorProrrogaDto> GetDatosProrrogaFromTrabajadores(IList<TrabajadorListadoDto> trabajadores);

        FileDto GetFirmaEmpresa(string cifEmpresa);
    }
}
