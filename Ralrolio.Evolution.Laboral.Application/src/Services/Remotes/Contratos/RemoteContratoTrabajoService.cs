/*
 * Forwards every contract operation to a service implementing IContratoTrabajoService. Each method
 * wraps its arguments in a lambda and hands it to the inherited Invoke. Where present, the second
 * generic argument of Invoke fixes the type the caller gets back. The class keeps no fields of its
 * own, so calls share no state and may be made in any order.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Contratos
{
    /// <summary>
    /// Passes each call through Invoke to the remote IContratoTrabajoService, which this class also
    /// implements, so overloads and signatures must stay in step with that interface. Arguments go
    /// out as received, with no null or empty checks here.
    /// </summary>
    public class RemoteContratoTrabajoService : InvokationService, IContratoTrabajoService
    {
        #region Constructor
        /// <summary>
        /// Only forwards the configuration provider to InvokationService, and whatever Invoke needs
        /// to reach the service comes from there.
        /// </summary>
        public RemoteContratoTrabajoService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #endregion


        #region Métodos
        
        public ComunicacionAmpliacionODisminucionDeJornada AmpliacionDisminucionDeJornada(TrabajadorListadoDto trabajadorListado)
        {
            return (Invoke<IContratoTrabajoService, ComunicacionAmpliacionODisminucionDeJornada>(p => p.AmpliacionDisminucionDeJornada(trabajadorListado)));
        }
        /// <summary>
        /// Uses the Invoke form that takes no result type, so the caller gets nothing back.
        /// </summary>
        public void GenerarProrroga(IList<TrabajadorListadoDto> trabajadores)
        {
            Invoke<IContratoTrabajoService>(p => p.GenerarProrroga(trabajadores));
        }
        /// <summary>
        /// One overload takes ids and the other takes the loaded entities. Both return the same DTO
        /// type.
        /// </summary>
        public ContratoTrabajoDto GetDatosContrato(int trabajadorId, int fichaId)
        {
            return Invoke<IContratoTrabajoService, ContratoTrabajoDto>(p => p.GetDatosContrato(trabajadorId, fichaId));
        }
        public ContratoTrabajoDto GetDatosContrato(Trabajador trabajador, Ficha ficha)
        {
            return Invoke<IContratoTrabajoService, ContratoTrabajoDto>(p => p.GetDatosContrato(trabajador, ficha));
        }
        /// <summary>
        /// Receives the current map of contract modalities and hands back a map of the same type.
        /// Callers should use the returned map.
        /// </summary>
        public Dictionary<ModalidadContratoEnum, string> GetModalidadesContrato(ContratoTrabajoDto contratoTrabajo, Dictionary<ModalidadContratoEnum, string> modalidadesContrato)
        {
            return Invoke<IContratoTrabajoService, Dictionary<ModalidadContratoEnum, string>>(p => p.GetModalidadesContrato(contratoTrabajo, modalidadesContrato));
        }
        /// <summary>
        /// Returns nothing, so any change made to contratoTrabajo or modalidadesContrato is not
        /// handed back through a result of this method.
        /// </summary>
        public void SetModalidadContrato(int codigo, ContratoTrabajoDto contratoTrabajo, Dictionary<ModalidadContratoEnum, string> modalidadesContrato)
        {
            Invoke<IContratoTrabajoService>(p => p.SetModalidadContrato(codigo, contratoTrabajo, modalidadesContrato));
        }
        public FileDto GetFirmaEmpresa(string cifEmpresa)
        {
            return Invoke<IContratoTrabajoService, FileDto>(p => p.GetFirmaEmpresa(cifEmpresa));
        }
        public IList<TrabajadorProrrogaDto> GetDatosProrrogaFromTrabajadores(IList<TrabajadorListadoDto> trabajadores)
        {
            return Invoke<IContratoTrabajoService, IList<TrabajadorProrrogaDto>>(p => p.GetDatosProrrogaFromTrabajadores(trabajadores));
        }
        /// <summary>
        /// This third GetDatosContrato overload returns the XML DATOS_CONTRATOTYPE instead of
        /// ContratoTrabajoDto.
        /// </summary>
        public DATOS_CONTRATOTYPE GetDatosContrato(string numRegistroContrato, ContratoTrabajoDto datos)
        {
            return Invoke<IContratoTrabajoService, DATOS_CONTRATOTYPE>(p => p.GetDatosContrato(numRegistroContrato, datos));
        }
        #endregion

        /// <summary>
        /// The default of copiaBasica applies only when the call goes through a
        /// RemoteContratoTrabajoService reference. A call made through IContratoTrabajoService
        /// takes the interface's own default, because C# binds optional values at the call site.
        /// </summary>
        public string GenerarContratoTrabajoPdf(ContratoTrabajoDto datos, string ruta, string codigoEmpresa, string codigoCentro, string codigoTrabajador, int numeroFicha,TipoComunicacionContratoEnum tipoComunicacion, string copiaBasica = "")
        {
            return Invoke<IContratoTrabajoService, string>(p => p.GenerarContratoTrabajoPdf(datos, ruta, codigoEmpresa, codigoCentro, codigoTrabajador, numeroFicha, tipoComunicacion, copiaBasica));
        }

        /// <summary>
        /// The whole list travels in one Invoke, so a batch of contracts costs a single call.
        /// </summary>
        public string GenerarContratoTrabajoXml(IList<ContratoTrabajoDto> datosList, string pathContratos)
        {
            return Invoke<IContratoTrabajoService, string>(p => p.GenerarContratoTrabajoXml(datosList, pathContratos));
        }

        /// <summary>
        /// The argument order here is the path first and then the list, the reverse of
        /// GenerarContratoTrabajoXml.
        /// </summary>
        public string ValidarContratoTrabajoXml(string ruta, IList<ContratoTrabajoDto> datosList)
        {
            return Invoke<IContratoTrabajoService, string>(p => p.ValidarContratoTrabajoXml(ruta, datosList));
        }

        /// <summary>
        /// The sequence is passed on as received and is not turned into a list here, so a lazily
        /// built sequence is only evaluated when the receiving side reads it.
        /// </summary>
        public string GenerarAmpliacioDisminucionJornada(IEnumerable<TrabajadorListadoDto> trabajadores, string directorio)
        {
            return Invoke<IContratoTrabajoService, string>(p => p.GenerarAmpliacioDisminucionJornada(trabajadores, directorio));
        }

        /// <summary>
        /// This method and GenerarNotificacionProrrogaXML take the same arguments, but only this
        /// one returns a string.
        /// </summary>
        public string GenerarNotificacionProrrogaPdf(List<TrabajadorListadoDto> trabajadores, string rutaCompleta)
        {
            return Invoke<IContratoTrabajoService, string>(p => p.GenerarNotificacionProrrogaPdf(trabajadores, rutaCompleta));
        }

        public void GenerarNotificacionProrrogaXML(List<TrabajadorListadoDto> trabajadores, string rutaCompleta)
        {
            Invoke<IContratoTrabajoService>(p => p.GenerarNotificacionProrrogaXML(trabajadores, rutaCompleta));
        }

        /// <summary>
        /// p1 to p5 are forwarded strictly by position, so their order must match
        /// IContratoTrabajoService's declaration exactly.
        /// </summary>
        public string GenerarHorasComplementariasPDF(ContratoTrabajoDto contratoTrabajoDto, string p1, string p2, string p3, string p4, int p5, TipoComunicacionContratoEnum tipoComunicacionContratoEnum)
        {
            return Invoke<IContratoTrabajoService, string>(p => p.GenerarHorasComplementariasPDF(contratoTrabajoDto, p1, p2, p3, p4, p5, tipoComunicacionContratoEnum));
        }
    }
}
