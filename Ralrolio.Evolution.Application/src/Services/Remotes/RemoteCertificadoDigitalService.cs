/*
 * Manages digital certificates by forwarding each ICertificadoDigitalService call through the
 * inherited Invoke. The generic base is parameterised by Certificado, CertificadoDto and the
 * contract, and whatever it supplies is inherited alongside these four operations.
 */
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;
using System.ServiceModel;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, IgnoreExtensionDataObject = true,
        UseSynchronizationContext = false)]
    public class RemoteCertificadoDigitalService : RemoteBaseService<Certificado, CertificadoDto, ICertificadoDigitalService>, ICertificadoDigitalService
    {
        public RemoteCertificadoDigitalService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        #region ICertificadoDigitalService members
        /// <summary>
        /// The outcome comes back as a string from the invoked side, and this class does not
        /// inspect it.
        /// </summary>
        public string EliminarCertificadoDigital(CertificadoDto certificado)
        {
            return Invoke<ICertificadoDigitalService, string>(p => p.EliminarCertificadoDigital(certificado));
        }

        public IList<CertificadoDto> GetCertificados(RalrolioUserDto user)
        {
            return Invoke<ICertificadoDigitalService, IList<CertificadoDto>>(p => p.GetCertificados(user));
        }

        /// <summary>
        /// filePath and pwd are forwarded as plain strings and the file is never opened here, so
        /// the path only has meaning to the code that receives it.
        /// </summary>
        public string ModificarCertificadoDigital(string filePath, string pwd, CertificadoDto certificado)
        {
            return Invoke<ICertificadoDigitalService, string>(p => p.ModificarCertificadoDigital(filePath, pwd, certificado));
        }

        /// <summary>
        /// Takes the same arguments as ModificarCertificadoDigital; only the target operation
        /// differs.
        /// </summary>
        public string SubirCertificadoDigital(string filePath, string pwd, CertificadoDto certificado)
        {
            return Invoke<ICertificadoDigitalService, string>(p => p.SubirCertificadoDigital(filePath, pwd, certificado));
        }

        #endregion
    }
}
