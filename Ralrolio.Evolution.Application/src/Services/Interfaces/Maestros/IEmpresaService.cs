using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Company service that also exposes entity-level operations alongside the DTO contract.
    /// </summary>
    public interface IEmpresaService : IBaseService<EmpresaDto, EmpresaListDto>
    {
        /// <summary>
        /// Returns a domain entity rather than a DTO, built from the company with this id.
        /// </summary>
        Empresa CloneEmpresa(int id);

        Empresa EntityFromDto(EmpresaDto dto);

        /// <summary>
        /// Copies the address DTO onto an existing entity instead of creating a new one.
        /// </summary>
        void FillDomicilio(Domicilio entity, DomicilioDto dto);

        IList<EjercicioFiscalDto> GetEjerciciosFiscales(EmpresaDto empresa);

        /// <summary>
        /// Checks the entity against existing companies for duplicates before it is stored.
        /// </summary>
        void CheckDuplicateEntity(Empresa entity);

        /// <summary>
        /// Obtiene todas las empresas existentes.
        /// </summary>
        /// <returns>La colección de empresas.</returns>
        IList<EmpresaSelectableDto> GetAllEmpresas();

        /// <summary>
        /// Obtiene todas las empresas existentes en formato de Grid.
        /// </summary>
        /// <returns>La colección de empresas</returns>
        IList<EmpresaListDto> GetAllEmpresasList();

        /// <summary>
        /// The companies with that tax id, leaving out the one with idToExclude.
        /// </summary>
        IList<EmpresaDto> GetEmpresasByNifCif(string nifcif, int? idToExclude = null);

        /// <summary>
        /// Obtiene las actividades de una empresa.
        /// </summary>
        /// <returns>La colección de actividades</returns>
        IList<ActividadDto> GetActividades(int empresaId);

        /// <summary>
        /// Lets callers test a company code for uniqueness before creating a company.
        /// </summary>
        bool ExisteEmpresaConCodigo(string codigo);
        /// <summary>
        /// Returns domain entities, unlike the DTO-returning queries above.
        /// </summary>
        IList<Empresa> Get();
    }
}
