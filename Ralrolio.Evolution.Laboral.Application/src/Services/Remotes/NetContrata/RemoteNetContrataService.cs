/*
 * Forwards INetContrataService calls through the Invoke inherited from InvokationService, with no
 * entity or DTO type binding. Each method wraps its arguments in a lambda and returns the service
 * result unchanged.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.NetContrata
{
    public class RemoteNetContrataService : InvokationService, INetContrataService
    {
        public RemoteNetContrataService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public RespuestaNetContrata Execute(string cifAsesoria, string serialCertificado, AFIDto afi = null, FDIDto fdi = null, OpcionesNetContrataEnum? opcion = null, string fileXmlPath = null, TrabajadorDto trabajador = null, FichaDto ficha = null, CentroDto centro = null, ConsultaAutorizadoNetContrataDto consultaAutorizado = null, CertificadoEmpresaDto certificadoEmpresa = null)
        {
            // Every optional argument is passed through as received, so an omitted one reaches the
            // service as null; the defaults are applied at the caller, not here.
            return Invoke<INetContrataService, RespuestaNetContrata>(p => p.Execute(cifAsesoria, serialCertificado, afi, fdi, opcion, fileXmlPath, trabajador, ficha, centro, consultaAutorizado, certificadoEmpresa));
        }

        public OpcionesNetContrataEnum? GetOpcion(ContratoTrabajoDto contrato)
        {
            // The result is nullable, so a null from the service passes straight back to the
            // caller.
            return Invoke<INetContrataService, OpcionesNetContrataEnum?>(p => p.GetOpcion(contrato));
        }

        public RespuestaNetContrata GetRespuestaNetContrata<T>(string responseFromServer) where T : RespuestaNetContrata
        {
            // T is forwarded to the service call, but this signature returns the base
            // RespuestaNetContrata, so callers must cast to reach the members of T.
            return Invoke<INetContrataService, RespuestaNetContrata>(p => p.GetRespuestaNetContrata<T>(responseFromServer));
        }
    }
}
