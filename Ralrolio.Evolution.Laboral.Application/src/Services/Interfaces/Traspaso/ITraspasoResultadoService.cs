using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Traspaso;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso
{
    /// <summary>
    /// Resultado del traspaso de datos: valida los centros y trabajadores traspasados y guarda y
    /// lista los errores encontrados.
    /// </summary>
    public interface ITraspasoResultadoService : IBaseService<TraspasoResultadoDto>
    {
        IList<TraspasoResultadoDto> GetResultadoTraspasoAll();

        IList<TraspasoResultadoDto> GetResultadoTraspasoTrabajadores();

        IList<TraspasoResultadoDto> GetResultadoTraspasoCentros();

        TraspasoResultadoDto ValidarCentro(CentroDto centroDto, string codigoEmpresa);

        IList<TraspasoResultadoDto> GetCentrosNoValidos();

        TraspasoResultadoDto ValidarTrabajador(TrabajadorDto trabajadorDto);

        IList<TraspasoResultadoDto> GetTrabajadoresNoValidos();
    }
}
