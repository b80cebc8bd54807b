/*
 * Service contract for calendars. It extends both base-service forms with one DTO and adds a
 * holiday factory, a holiday-type lookup and a call that returns the calendar's PDF as a string.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface ICalendarioService : IBaseService<CalendarioDto>, IBaseService<CalendarioDto, CalendarioDto>
    {
        FestivoDto NewFestivoDto();
        IList<TipoFestivoDto> GetTiposFestivo();
        string GetCalendarioPdf(CalendarioDto calendario);
    }
}
