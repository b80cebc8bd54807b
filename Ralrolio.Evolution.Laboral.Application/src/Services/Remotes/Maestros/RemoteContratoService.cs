/*
 * Client-side implementation of IContratoService built on RemoteBaseService. Each member declared
 * here wraps a call to the same-named interface member, with the same arguments, in a lambda and
 * passes it to the inherited Invoke, returning whatever Invoke yields. Any IContratoService
 * members not declared here must be implemented by the base class.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using DatosAntiguedad = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.DatosAntiguedad;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteContratoService : RemoteBaseService<Contrato, ContratoDto, IContratoService>, IContratoService
    {
        //--- constructors region ---

        public RemoteContratoService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Void members use the Invoke overload with one type argument, which returns nothing; the
        /// lambda captures i, so the value at call time is what gets forwarded.
        /// </summary>
        public void BorrarContratosAsociados(int i) { Invoke<IContratoService>(p => p.BorrarContratosAsociados(i)); }

        public DatosAntiguedad CloneAntiguedad(DatosAntiguedad original) { return Invoke<IContratoService, DatosAntiguedad>(p => p.CloneAntiguedad(original)); }

        public void DeleteClausulasContrato(int i) { Invoke<IContratoService>(p => p.DeleteClausulasContrato(i)); }

        public DatosAntiguedad EntityDatosAntiguedadFromDto(DatosAntiguedadDto dto) { return Invoke<IContratoService, DatosAntiguedad>(p => p.EntityDatosAntiguedadFromDto(dto)); }

        /// <summary>
        /// The new modifier hides the base GetAllList with a ContratoListDto result, so code
        /// holding this object through a base-class reference still reaches the inherited version.
        /// </summary>
        public new IList<ContratoListDto> GetAllList() { return Invoke<IContratoService, IList<ContratoListDto>>(p => p.GetAllList()); }

        public IList<CaracterContratoDto> GetCaracteres() { return Invoke<IContratoService, IList<CaracterContratoDto>>(p => p.GetCaracteres()); }

        public IList<ClausulaContratoDto> GetClausulas() { return Invoke<IContratoService, IList<ClausulaContratoDto>>(p => p.GetClausulas()); }

        public IList<JornadaContratoDto> GetJornadas() { return Invoke<IContratoService, IList<JornadaContratoDto>>(p => p.GetJornadas()); }

        public IList<ModalidadContratoDto> GetModalidades() { return Invoke<IContratoService, IList<ModalidadContratoDto>>(p => p.GetModalidades()); }

        public IList<TipoContratoDto> GetTipos() { return Invoke<IContratoService, IList<TipoContratoDto>>(p => p.GetTipos()); }
    }
}
