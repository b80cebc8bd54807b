/*
 * Forwards every preference query to another IPreferenciaService through the inherited Invoke.
 * Each method builds a lambda that calls the same-named member with its own arguments, and returns
 * what Invoke yields. The class implements the interface it forwards to, so it can stand wherever
 * an IPreferenciaService is expected. No state is held here beyond what the base class keeps from
 * the configuration provider.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Application.Services.Remotes.Configuracion
{
    public class RemotePreferenciaService : RemoteBaseService<Preferencia, PreferenciaDto, IPreferenciaService>, IPreferenciaService
    {
        public RemotePreferenciaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public string GenerarBackup(string path)
        {
            return this.Invoke<IPreferenciaService, string>(p => p.GenerarBackup(path));
        }

        public int GetIdEmpresaFromCodigo(string codigoEmpresa)
        {
            return this.Invoke<IPreferenciaService, int>(p => p.GetIdEmpresaFromCodigo(codigoEmpresa));
        }

        public string GetLicenciaProductoLaboral()
        {
            return this.Invoke<IPreferenciaService, string>(p => p.GetLicenciaProductoLaboral());
        }

        public PreferenciaDto GetPreferenciasComun()
        {
            return this.Invoke<IPreferenciaService, PreferenciaDto>(p => p.GetPreferenciasComun());
        }

        public Preferencia GetPreferenciasComunEntity()
        {
            return this.Invoke<IPreferenciaService, Preferencia>(p => p.GetPreferenciasComunEntity());
        }

        /// <summary>
        /// A bare null first argument matches both GetPreferenciasDeEmpresa overloads and will not
        /// compile. Pass a typed value, or omit the argument to reach the int? overload.
        /// </summary>
        public PreferenciaDto GetPreferenciasDeEmpresa(EmpresaSelectableDto empresa, string userMail = null)
        {
            return this.Invoke<IPreferenciaService, PreferenciaDto>(p => p.GetPreferenciasDeEmpresa(empresa, userMail));
        }

        /// <summary>
        /// Omitted arguments arrive as null and are passed on explicitly, so the target service
        /// gets nulls, not its own defaults.
        /// </summary>
        public PreferenciaDto GetPreferenciasDeEmpresa(int? empresaId = null, string userMail = null)
        {
            return this.Invoke<IPreferenciaService, PreferenciaDto>(p => p.GetPreferenciasDeEmpresa(empresaId, userMail));
        }

        public Preferencia GetPreferenciasDeEmpresaEntity(int? empresaId = null)
        {
            return this.Invoke<IPreferenciaService, Preferencia>(p => p.GetPreferenciasDeEmpresaEntity(empresaId));
        }
    }
}
