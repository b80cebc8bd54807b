/*
 * Manages preference records, each tied either to one Empresa or to none, the common preference.
 * Reads look up a company's own record and fall back to a fresh entity filled from the common one.
 * LicenciaProductoLaboral is stored enciphered with CifradoHelper, using NifAsesoria as the key,
 * and is deciphered before it is returned in a DTO. EntityFromDto builds or reloads the entity for
 * saving and publishes NifAsesoria to VariablesAccesibles. The service also maps company codes to
 * ids and runs a SQL Server database backup into a given folder.
 */
using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Business.Helpers;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Configuracion;

namespace Ralrolio.Evolution.Application.Services.Implementation.Configuracion
{
    public class PreferenciaService : BaseService<Preferencia, PreferenciaDto>, IPreferenciaService
    {
        public PreferenciaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                                  IAuthorizationManager authorizationManager,
                                  IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }


        public override PreferenciaDto NewDto()
        {
            // Defaults for a new DTO come from a fresh factory entity.
            return PreferenciaFactory.CreatePreferencia().ProjectedAs<PreferenciaDto>(TypeAdapter);
        }

        public override Preferencia EntityFromDto(PreferenciaDto dto)
        {
            CifradoHelper cifradoHelper = new CifradoHelper();
            Preferencia toRet;
            // New DTOs start from a factory entity; existing ones reload the stored entity by Id,
            // so the DTO's values are copied over persisted state.
            if (dto.IsNew)
            {
                toRet = PreferenciaFactory.CreatePreferencia();
                toRet.LicenciaProductoLaboral = cifradoHelper.cifrar(dto.NifAsesoria,dto.LicenciaProductoLaboral.Safe());
            }
            else
            {
                toRet = RepositoryFactory.GetById<Preferencia>(dto.Id);
            }
            toRet = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Preferencia, PreferenciaDto>(toRet, dto, false);
            // The Empresa reference is resolved separately from the plain property copy.
            toRet.Empresa = this.CopyReference<Preferencia, PreferenciaDto, Empresa>(toRet, dto, "Empresa");
            // Runs after the property copy, so a non-empty DTO license ends up stored in
            // enciphered form; an empty DTO license skips this and leaves the field as the copy
            // left it.
            if (!string.IsNullOrEmpty(dto.LicenciaProductoLaboral))
            {
                toRet.LicenciaProductoLaboral = cifradoHelper.cifrar(dto.NifAsesoria, dto.LicenciaProductoLaboral.Safe());
            }

            // Side effect: every conversion overwrites the global NifAsesoria with this entity's
            // value.
            VariablesAccesibles.NifAsesoria = toRet.NifAsesoria;

            return toRet;
        }

        public PreferenciaDto GetPreferenciasComun()
        {
            CifradoHelper cifradoHelper = new CifradoHelper();
            Preferencia preferencia=this.RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa==null).FirstOrDefault();
            // Deciphers on the loaded entity before projection, so the DTO carries plain text;
            // NifAsesoria is the same key used when enciphering.
            if (preferencia!=null && !string.IsNullOrEmpty(preferencia.LicenciaProductoLaboral)) preferencia.LicenciaProductoLaboral=cifradoHelper.descifrar(preferencia.NifAsesoria,preferencia.LicenciaProductoLaboral.Safe());
            // With no common record, a default new DTO is returned rather than null.
            return preferencia == null ? this.NewDto() : preferencia.ProjectedAs<PreferenciaDto>(TypeAdapter);
        }

        public Preferencia GetPreferenciasComunEntity()
        {
            Preferencia preferencia = this.RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa == null).FirstOrDefault();
            // Entity variant: the license stays enciphered, and an unsaved factory entity is
            // returned when no common record exists.
            return preferencia == null ? PreferenciaFactory.CreatePreferencia() : preferencia;
        }

        public string GetLicenciaProductoLaboral()
        {
            // Goes through GetPreferenciasComun, so this is the deciphered common license, or the
            // factory default when no common record exists.
            string toRet = GetPreferenciasComun().LicenciaProductoLaboral;
            return toRet;
        }

        public PreferenciaDto GetPreferenciasDeEmpresa(EmpresaSelectableDto empresa, string userMail = null)
        {
            // A null or unsaved company resolves to the common preferences; otherwise the lookup
            // is by id.
            if (empresa==null || empresa.IsNew) return GetPreferenciasComun();
            PreferenciaDto toRet = null;
            toRet = this.GetPreferenciasDeEmpresa(empresa.Id);
            return toRet;
        }

        public PreferenciaDto GetPreferenciasDeEmpresa(int? empresaId = null, string userMail = null)
        {
            if (empresaId == null) return GetPreferenciasComun();
            CifradoHelper cifradoHelper = new CifradoHelper();
            Preferencia preferencia = this.RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa.Id==empresaId.Value).FirstOrDefault();
            PreferenciaDto toRet = null;
            // A match with Id 0 or less is handled like no match and falls through to the common
            // copy.
            if (preferencia!=null && preferencia.Id > 0)
            {
                toRet = preferencia.ProjectedAs<PreferenciaDto>(TypeAdapter);
                if (!string.IsNullOrEmpty(preferencia.LicenciaProductoLaboral)) toRet.LicenciaProductoLaboral = cifradoHelper.descifrar(preferencia.NifAsesoria,preferencia.LicenciaProductoLaboral.Safe());
            }
            else
            {
                //	No hay preferencia especifica de la empresa indicada. Buscamos entonces en los equivalencias en el grupo, para incluirlas en la respuesta.
                Preferencia preferenciaComun = this.RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa == null).FirstOrDefault();
                Preferencia preferenciaEmpresa = PreferenciaFactory.CreatePreferencia();
                // The fallback copies the common record's values into a new entity. For example, a
                // company with no record of its own gets an unsaved object holding the common
                // values, not the stored common record.
                preferenciaEmpresa = preferenciaEmpresa.CopyPropertyValuesEntityFromEntity(preferenciaComun);
                if (preferenciaEmpresa!=null)
                {
                    toRet = preferenciaEmpresa.ProjectedAs<PreferenciaDto>(TypeAdapter);
                }
                // The copied license is still enciphered, so it is deciphered from the common
                // record using that record's NifAsesoria.
                if (preferenciaComun!=null && !string.IsNullOrEmpty(preferenciaComun.LicenciaProductoLaboral)) toRet.LicenciaProductoLaboral = cifradoHelper.descifrar(preferenciaComun.NifAsesoria,preferenciaComun.LicenciaProductoLaboral.Safe());
            }
            return toRet;
        }

        public Preferencia GetPreferenciasDeEmpresaEntity(int? empresaId = null)
        {
            if (empresaId == null) return GetPreferenciasComunEntity();
            Preferencia preferencia = this.RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa.Id == empresaId.Value).FirstOrDefault();
            Preferencia toRet = null;
            if (preferencia != null && preferencia.Id > 0)
            {
                toRet = preferencia;
            }
            else
            {
                //	No hay preferencia especifica de la empresa indicada. Buscamos entonces en los equivalencias en el grupo, para incluirlas en la respuesta.
                Preferencia preferenciaComun = this.RepositoryFactory.GetAll<Preferencia>().Where(x => x.Empresa == null).FirstOrDefault();
                Preferencia preferenciaEmpresa = PreferenciaFactory.CreatePreferencia();
                // Entity variant returns the unsaved copy with its license still enciphered.
                preferenciaEmpresa = preferenciaEmpresa.CopyPropertyValuesEntityFromEntity(preferenciaComun);
                if (preferenciaEmpresa != null)
                {
                    toRet = preferenciaEmpresa;
                }
            }
            return toRet;
        }

        public int GetIdEmpresaFromCodigo(string codigoEmpresa)
        {
            // FirstOrDefault over int ids yields 0 when no company has that code.
            int idEmpresa = this.RepositoryFactory.GetAll<Empresa>().Where(e=>e.Codigo.Equals(codigoEmpresa)).Select(e=>e.Id).FirstOrDefault();
            return idEmpresa;
        }

        public string GenerarBackup(string path)
        {
            // Failures here and below are reported as returned message strings rather than as
            // exceptions.
            if (string.IsNullOrEmpty(path) || !System.IO.Directory.Exists(path))
            {
                return "Indique una ruta donde dejar la copia de seguridad. Asegúrese de que ésta sea accesible desde su PC y desde el servidor de base de datos SQL.";
            }
            string nombreBackup = string.Format("Laboral_{0}.bak", DateTime.Now.ToString("yyyyMMddhhmmss"));
            string retorno = string.Format("Backup realizado con éxito en la ruta especificada con nombre {0}", nombreBackup);
            string cadenaConexion = this.RepositoryFactory.GetRepository<Empresa>().UnitOfWork.GetConnectionString();
            if (string.IsNullOrEmpty(cadenaConexion)) return "Error interno. Contacte con Atención al cliente.";
            // BACKUP DATABASE writes the file from the SQL Server side, so this folder must be
            // reachable from the database server as well as from the client.
            string nombreBaseDatos = Path.Combine(path, nombreBackup);
            string sqlString = "BACKUP DATABASE [iEvolution] TO  DISK = @ruta ";
            try
            {
                var cnn = new System.Data.SqlClient.SqlConnection(cadenaConexion);
                cnn.Open();
                try
                {
                    var command = new System.Data.SqlClient.SqlCommand()
                    {
                        Connection = cnn,
                        CommandText = sqlString,
                        CommandTimeout = 0
                    };
                    // The target file is passed as a parameter rather than concatenated into the
                    // SQL text.
                    command.Parameters.AddWithValue("@ruta", nombreBaseDatos);
                    int rowsAffected = command.ExecuteNonQuery();
                }
                catch (Exception exc)
                {
                    // The inner catch covers a failed command on an open connection; the outer
                    // catch covers failures to open the connection. Both append the exception text
                    // to the message.
                    retorno = "La ruta especificada no es válida. Asegúrese de que ésta sea accesible desde su PC y desde el servidor de base de datos SQL."+exc.Message;
                }

                cnn.Close();
            }
            catch (Exception exc)
            {
                retorno = "Error en la conexión a la base de datos. Contacte con el personal informático."+exc.Message;
            }
            return retorno;
        }


    }
}
