using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Certificados
{
    /// <summary>
    /// Proxy that passes each call through Invoke to the remote ICertificadoEmpresaService, which
    /// it also implements. Arguments go out unchanged and unchecked.
    /// </summary>
    public class RemoteCertificadoEmpresaService : InvokationService, ICertificadoEmpresaService
    {
        #region Constructor
        public RemoteCertificadoEmpresaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #endregion

        #region Métodos Públicos
        public IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, TipoModeloCertificadoEmpresaEnum? tipoCertificado)
        {
            return Invoke<ICertificadoEmpresaService, IList<LineaBaseCotizacionCertificadoEmpresaDto>>(p => p.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas, tipoCertificado));
        }

        /// <summary>
        /// Optional defaults are bound where the call is compiled, so a call through
        /// ICertificadoEmpresaService uses the interface's defaults, not these. Named arguments
        /// must spell TipoCertificado with its capital T.
        /// </summary>
        public CertificadoEmpresaDto GetDatosCertificadoEmpresa(int empresaId, int centroId, int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas = false, TipoModeloCertificadoEmpresaEnum? TipoCertificado = null, DateTime? fechaFinSuspensionERE = null, string numeroERE = null)
        {
            return Invoke<ICertificadoEmpresaService, CertificadoEmpresaDto>(p => p.GetDatosCertificadoEmpresa(empresaId, centroId, trabajadorId, fichaId, datos, refundirFichas,TipoCertificado, fechaFinSuspensionERE, numeroERE));
        }

        /// <summary>
        /// A literal null as the fifth argument matches both this overload and the one taking
        /// TipoModeloCertificadoEmpresaEnum?, so the call is ambiguous and will not compile. Cast
        /// the null or use a named argument. With only four arguments, this overload is chosen.
        /// </summary>
        public IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, DateTime? fechaInicio = null, DateTime? fechaFin = null, int? dias = null)
        {
            return Invoke<ICertificadoEmpresaService, IList<LineaBaseCotizacionCertificadoEmpresaDto>>(p => p.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas,fechaInicio, fechaFin, dias));
        }

        /// <summary>
        /// Item2 is a nullable date, so callers must handle a missing value.
        /// </summary>
        public Tuple<string, DateTime?> GetCCCFechaAlta(int idTrabajador, int idFicha)
        {
            return Invoke<ICertificadoEmpresaService, Tuple<string, DateTime?>>(p => p.GetCCCFechaAlta(idTrabajador, idFicha));
        }

        public DomicilioDto GetDomicilioFiscalDto(int idEmpresa)
        {
            return Invoke<ICertificadoEmpresaService, DomicilioDto>(p => p.GetDomicilioFiscalDto(idEmpresa));
        }

        public RepresentanteDto GetRepresentanteDto(int idCentro, DateTime? periodoInicial)
        {
            return Invoke<ICertificadoEmpresaService, RepresentanteDto>(p => p.GetRepresentanteDto(idCentro, periodoInicial));
        }
        public Tuple<bool, decimal> GetCoeficienteTiempoParcial(int idTrabajador, DateTime day)
        {
            return Invoke<ICertificadoEmpresaService, Tuple<bool, decimal>>(p => p.GetCoeficienteTiempoParcial(idTrabajador, day));
        }

        public VariacionDiaYHoraDto FindVariacionExpedienteRegulacion(int fichaId, DateTime periodo)
        {
            return Invoke<ICertificadoEmpresaService, VariacionDiaYHoraDto>(p => p.FindVariacionExpedienteRegulacion(fichaId, periodo));
        }

        public string GetCodigoSeguridadSocial(int idCentro)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GetCodigoSeguridadSocial(idCentro));
        }
        /// <summary>
        /// COMUNICACION_UNICATYPE is written out in full to pin it to the XML Certificados
        /// namespace.
        /// </summary>
        public Dictionary<string, Ralrolio.Evolution.Laboral.Domain.XML.Certificados.COMUNICACION_UNICATYPE> GetPeriodosActividadFijosDiscontinuos_ERE(EmpresaListDto empresa, IList<TrabajadorListadoCalendarioDto> trabajadoresSelected, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE)
        {
            return Invoke<ICertificadoEmpresaService, Dictionary<string, Ralrolio.Evolution.Laboral.Domain.XML.Certificados.COMUNICACION_UNICATYPE>>(p => p.GetPeriodosActividadFijosDiscontinuos_ERE(empresa, trabajadoresSelected, periodo, tipoActividad, numeroERE));
        }
        /// <summary>
        /// global:: selects the ERE_TYPE declared outside any namespace, so a same-named type
        /// closer to this namespace cannot shadow it.
        /// </summary>
        public global::ERE_TYPE GetERE_TYPE(ProcedimientoEREDto procedimientoERE)
        {
            return Invoke<ICertificadoEmpresaService, global::ERE_TYPE>(p => p.GetERE_TYPE(procedimientoERE));
        }
        #endregion

    }

    /// <summary>
    /// Same pattern, forwarding to IModelosTAService. GetDatosTA2S takes a concrete List, not an
    /// IList.
    /// </summary>
    public class RemoteModelosTAService : InvokationService, IModelosTAService
    {
        #region Constructor
        public RemoteModelosTAService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {


        }
        #endregion

        #region Métodos

        public IList<DatosTA2SDto> GetDatosTA2S(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial )
        {
            return Invoke<IModelosTAService, IList<DatosTA2SDto>>(p => p.GetDatosTA2S(trabajadores,periodoInicial));
        }



        #endregion

    }
}
