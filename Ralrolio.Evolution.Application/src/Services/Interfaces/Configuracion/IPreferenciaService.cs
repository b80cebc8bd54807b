/*
 * Declares the preferences service. On top of IBaseService for PreferenciaDto, it returns common
 * and per-company preferences, each either as a DTO or as the domain entity Preferencia. It also
 * looks up a company id from its code, produces a backup for a given path, and returns a licence
 * string.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using System.ComponentModel;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Configuracion
{
    /// <summary>
    /// Interfaz del servicio de la entidad Preferencia
    /// </summary>
    [Description("Servicio de consulta de la Preferencias de la empresa")]
    public interface IPreferenciaService : IBaseService<PreferenciaDto>
    {
        PreferenciaDto GetPreferenciasComun();

        Preferencia GetPreferenciasComunEntity();

        PreferenciaDto GetPreferenciasDeEmpresa(EmpresaSelectableDto empresa, string userMail = null);

        /// <summary>
        /// Both parameters default to null, so a call with no arguments resolves to this overload;
        /// the overload above takes an EmpresaSelectableDto instead of an id.
        /// </summary>
        PreferenciaDto GetPreferenciasDeEmpresa(int? empresaId = null, string userMail = null);
        
        Preferencia GetPreferenciasDeEmpresaEntity(int? empresaId = null);

        int GetIdEmpresaFromCodigo(string codigoEmpresa);

        string GenerarBackup(string path);

        string GetLicenciaProductoLaboral();
    }
}
