/*
 * Declares a generic service contract over an entity type, a detail DTO type and a list DTO type.
 * It joins IConcreteEmpresaService and IEmpresaService and adds its own members: a bool check and
 * a bool-returning save, a getter returning EmpresaConEjercicioFiscalYActividadDto for an
 * EmpresaDto, five factories for blank child DTOs, and seven parameterless lookup lists.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.Actividades;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Empresas
{
    /// <summary>
    /// The new() constraint on TDto lets implementations create empty DTOs generically, and BaseDto
    /// plus IDtoWithEmpresa give every TDto shared members; EListDto needs only BaseDto and new().
    /// </summary>
    public interface IEmpresaConEjercicioFiscalYActividadService<TEmpresa, TDto, EListDto> : IConcreteEmpresaService<TEmpresa, TDto>, IEmpresaService<TDto, EListDto>
        where TEmpresa : IEntityWithEmpresa
        where TDto : BaseDto, IDtoWithEmpresa, new()
        where EListDto : BaseDto, new()
    {
        bool TieneSubcuentas(EmpresaDto empresa);

        bool SaveEmpresaConEjercicioFiscalYActividad(EmpresaConEjercicioFiscalYActividadDto dto);

        EmpresaConEjercicioFiscalYActividadDto GetEmpresaConEjercicioFiscalYActividadDto(EmpresaDto EmpresaBase);

        ActividadDto NewActividadDto();

        PeriodoDto NewPeriodoActividadDto();

        CuentaBancoDto NewCuentaBancoDto();

        EjercicioFiscalDto NewEjercicioFiscalDto();

        LocalDto NewLocalDto();            

        IList<TipoActividadDto> GetTiposActividad();

        IList<IRPFDto> GetIRPFs();

        IList<LineaCodigoCNAEDto> GetCodigosCNAE();

        IList<TipoIVADto> GetTiposIVA();

        IList<TipoIGICDto> GetTiposIGIC();

        IList<EpigrafeDto> GetEpigrafes();

        IList<SituacionCatastralDto> GetSituacionesCatastrales();
    }
}
