/*
 * Declares the contract master service: the base operations over ContratoDto, lookups for the
 * clause, jornada, modalidad, tipo and carácter catalogues, a list projection, two deletions keyed
 * by an int, and operations on the DatosAntiguedad domain entity.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IContratoService : IBaseService<ContratoDto>
    {
        IList<ClausulaContratoDto> GetClausulas();

        IList<JornadaContratoDto> GetJornadas();

        IList<ModalidadContratoDto> GetModalidades();

        IList<TipoContratoDto> GetTipos();

        IList<CaracterContratoDto> GetCaracteres();

        /// <summary>
        /// Converts a DTO into the domain entity. The result can then be passed to CloneAntiguedad,
        /// which takes and returns the same DatosAntiguedad type.
        /// </summary>
        DatosAntiguedad EntityDatosAntiguedadFromDto(DatosAntiguedadDto dto);

        DatosAntiguedad CloneAntiguedad(DatosAntiguedad original);

        IList<ContratoListDto> GetAllList();

        void DeleteClausulasContrato(int p);

        void BorrarContratosAsociados(int p);
    }
}
