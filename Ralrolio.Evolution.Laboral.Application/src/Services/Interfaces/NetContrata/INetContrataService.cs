/*
 * Declares the NetContrata exchange service, registered as a transient dependency and scoped to a
 * database context. Execute is the single operation that produces a RespuestaNetContrata.
 * GetOpcion derives an OpcionesNetContrataEnum from a contract, and that value can be passed to
 * Execute as its option. GetRespuestaNetContrata turns a raw server response string into a
 * response object.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using AFIDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos.AFIDto;
using FDIDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS.FDIDto;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata
{
    public interface INetContrataService : ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// Only the asesoría CIF and the certificate serial are required. Every other parameter
        /// defaults to null, so each call passes only the subset it uses, usually by name.
        /// </summary>
        RespuestaNetContrata Execute(string cifAsesoria, string serialCertificado, AFIDto afi = null, FDIDto fdi = null, OpcionesNetContrataEnum? opcion = null, string fileXmlPath = null, TrabajadorDto trabajador = null, FichaDto ficha = null, CentroDto centro = null, ConsultaAutorizadoNetContrataDto consultaAutorizado = null, CertificadoEmpresaDto certificadoEmpresa = null);
        OpcionesNetContrataEnum? GetOpcion(ContratoTrabajoDto contrato);
        /// <summary>
        /// T is constrained to RespuestaNetContrata, but the declared return type is the base
        /// class, so callers cast the result to reach T's own members.
        /// </summary>
        RespuestaNetContrata GetRespuestaNetContrata<T>(string responseFromServer) where T : RespuestaNetContrata;
    }
}
