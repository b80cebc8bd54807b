/*
 * Contract for managing certificates. It lists the CertificadoDto entries for a user, and can
 * upload, modify or delete one, each change returning a string. Upload and modify take a file path
 * and a pwd along with the DTO. Delete takes only the DTO.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Security;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    public interface ICertificadoDigitalService : IBaseService<CertificadoDto>, ITransientDependency, IDbContextScoped
    {
        IList<CertificadoDto> GetCertificados(RalrolioUserDto user);

        string SubirCertificadoDigital(string filePath, string pwd, CertificadoDto certificado);

        string ModificarCertificadoDigital(string filePath, string pwd, CertificadoDto certificado);

        string EliminarCertificadoDigital(CertificadoDto certificado);
    }
}
