/*
 * Exposes traspaso result queries and validations of centros and trabajadores through the
 * ITraspasoResultadoService interface. Each method builds a lambda calling the same-named method
 * on that interface and hands it to the inherited Invoke, returning its result unchanged. The
 * class adds no state or logic of its own beyond that forwarding.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Traspaso;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Domain.Entities.Traspaso;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Traspaso
{
    /// <summary>
    /// Implementing the same interface given as the base's third type argument lets callers depend
    /// on ITraspasoResultadoService without knowing the call goes through Invoke.
    /// </summary>
    public class RemoteTraspasoResultadoService : RemoteBaseService<TraspasoResultado, TraspasoResultadoDto, ITraspasoResultadoService>, ITraspasoResultadoService
    {
        /// <summary>
        /// The configuration provider goes straight to the base, and this class keeps no copy of
        /// it.
        /// </summary>
        public RemoteTraspasoResultadoService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public IList<TraspasoResultadoDto> GetCentrosNoValidos()
        {
            // The second type argument of Invoke fixes the return type to the list the interface
            // declares.
            return Invoke<ITraspasoResultadoService, IList<TraspasoResultadoDto>>(p => p.GetCentrosNoValidos());
        }

        public IList<TraspasoResultadoDto> GetResultadoTraspasoAll()
        {
            return Invoke<ITraspasoResultadoService, IList<TraspasoResultadoDto>>(p => p.GetResultadoTraspasoAll());
        }

        public IList<TraspasoResultadoDto> GetResultadoTraspasoCentros()
        {
            return Invoke<ITraspasoResultadoService, IList<TraspasoResultadoDto>>(p => p.GetResultadoTraspasoCentros());
        }

        public IList<TraspasoResultadoDto> GetResultadoTraspasoTrabajadores()
        {
            return Invoke<ITraspasoResultadoService, IList<TraspasoResultadoDto>>(p => p.GetResultadoTraspasoTrabajadores());
        }

        public IList<TraspasoResultadoDto> GetTrabajadoresNoValidos()
        {
            return Invoke<ITraspasoResultadoService, IList<TraspasoResultadoDto>>(p => p.GetTrabajadoresNoValidos());
        }

        public TraspasoResultadoDto ValidarCentro(CentroDto centroDto, string codigoEmpresa)
        {
            // Both arguments are captured by the lambda and passed on as given, with no null or
            // empty checks here.
            return Invoke<ITraspasoResultadoService, TraspasoResultadoDto>(p => p.ValidarCentro(centroDto, codigoEmpresa));
        }

        public TraspasoResultadoDto ValidarTrabajador(TrabajadorDto trabajadorDto)
        {
            return Invoke<ITraspasoResultadoService, TraspasoResultadoDto>(p => p.ValidarTrabajador(trabajadorDto));
        }
    }
}
