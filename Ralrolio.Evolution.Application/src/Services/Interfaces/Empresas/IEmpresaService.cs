/*
 * Generic company service contract. Both type parameters must be BaseDto with a parameterless
 * constructor, so implementations choose their own detail and list DTOs, while GetEmpresaComun
 * always returns the shared EmpresaDto by id. The remaining members are a domicile factory and
 * parameterless catalogue lookups.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Empresas
{
    /// <summary>
    /// Interfaz del servicio de la entidad Empresa
    /// </summary>
    public interface IEmpresaService<EDTo, EListDto> : IBaseService<EDTo, EListDto> where EDTo : BaseDto, new() where EListDto : BaseDto, new()
    {
        EmpresaDto GetEmpresaComun(int id);

        DomicilioDto NewDomicilio();

        IList<TipoNumeroDto> GetTiposNumero();

        IList<CalificacionNumeroDto> GetCalificacionesNumero();

        IList<TipoEntidadDto> GetTiposEntidad();

        IList<ERARDto> GetERARs();

        IList<BancoDto> GetBancos();
    }
}
