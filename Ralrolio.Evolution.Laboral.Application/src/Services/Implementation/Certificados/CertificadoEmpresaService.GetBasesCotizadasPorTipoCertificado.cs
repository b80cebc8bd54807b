namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    using System;
    using System.Collections.Generic;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Dto.Certificados;
    using Domain.Entities.Trabajadores;
    using Domain.Enums.Certificados;
    using Interfaces.Certificados;
    using Ralrolio.Evolution.Laboral.Application.Dto;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Core.Infraestructure.Utils;

    /// <summary>
    /// A service that represent the system CertificadoEmpresa.
    /// </summary>
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Métodos Públicos

        /// <summary>
        /// Metodo para obtener las bases de cotizacion de un trabajador en una ficha particular.
        /// </summary>
        /// <param name="trabajadorId">Identificador del trabajador al que se realiza el certificado</param>      
        /// <param name="fichaId">Identificador de la ficha del trabajador al que se realiza el certificado</param>      
        /// <param name="datos">DTO</param>
        /// <param name="refundirFichas">Indica si se refunden las fichas del trabajador</param>
        /// <param name="tipoCertificado">El tipo de certificado a realizar</param>
        /// <returns>DTO con los meses del trabajador en la ficha, estos se mostrarán en el certificado de la empresa</returns>
        public IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, TipoModeloCertificadoEmpresaEnum? tipoCertificado)
        {
            // Both dates start as null and receive their values only through the out parameters of
            // GetPeriodoDiasCotizados, so the range passed on below is whatever that method
            // settles on.
            DateTime? fechaInicio = null, fechaFin = null;
            // The ficha and the trabajador are loaded here only to work out the period; the
            // overload below receives the identifiers again, not these entities.
            Ficha ficha = this.RepositoryFactory.GetById<Ficha>(fichaId);
            Trabajador trabajador = this.RepositoryFactory.GetById<Trabajador>(trabajadorId);

            // This must run before the bases are read, because it fixes the contribution period
            // from the certificate type and from whether the worker's fichas are merged.
            this.GetPeriodoDiasCotizados(datos, refundirFichas, tipoCertificado, ficha, trabajador, out fechaInicio, out fechaFin);
            
            // The overload taking dates returns the monthly bases limited to the period computed
            // above.
            return this.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas, fechaInicio, fechaFin);
        }
        #endregion        
    }
}
