/*
 * Serves ICalendarioService for Calendario and CalendarioDto on RemoteBaseService. The three extra
 * members each forward their call unchanged through the inherited Invoke and return its result, so
 * this class keeps no state and adds no logic.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.WCF.Client;
    using System.Collections.Generic;

    public class RemoteCalendarioService  : RemoteBaseService<Calendario, CalendarioDto, ICalendarioService>, ICalendarioService, ITransientDependency
	{
		public RemoteCalendarioService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }

        /// <summary>
        /// The PDF comes back as a string, exactly as Invoke returns it; this method does no
        /// encoding or decoding.
        /// </summary>
        public string GetCalendarioPdf(CalendarioDto calendario)
        {
            return Invoke(p => p.GetCalendarioPdf(calendario));
        }

        public IList<TipoFestivoDto> GetTiposFestivo()
        {
            return Invoke(p => p.GetTiposFestivo());
        }

        /// <summary>
        /// Even creating an empty FestivoDto goes through Invoke rather than being constructed
        /// here.
        /// </summary>
        public FestivoDto NewFestivoDto()
        {
            return Invoke(p => p.NewFestivoDto());
        }
    }
}
