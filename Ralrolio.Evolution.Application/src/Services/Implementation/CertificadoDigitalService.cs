/*
 * Keeps certificate records in the repository and registers the matching certificate files with an
 * external gateway over HTTP. Upload and replacement read a file and send it Base64-encoded with
 * its password and the identifier VariablesAccesibles.NifRalrolio. They return the serial the
 * gateway assigns; deletion sends the stored serial instead. Every gateway call builds its address
 * through Url, posts through NetContrataManager.Execute and reads the reply as DATOS. BeforeDelete
 * runs the gateway deletion for a record, and Clone clears Serial so a copied record is not tied
 * to the gateway's certificate.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authentication.XML;
using Ralrolio.Evolution.Domain.Entities.Authentication.XML.RespuestaCertificado;
using Ralrolio.Evolution.Domain.Validation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public class CertificadoDigitalService : BaseService<Certificado, CertificadoDto>, ICertificadoDigitalService
    {
        public CertificadoDigitalService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authManager,
            IEntityDuplicateChecker entityDuplicaterChecker)
            : base (repositoryFactory, typeAdapter, authManager, entityDuplicaterChecker) { }




        public override CertificadoDto Clone(int entityId)
        {
            // Every property of the stored certificate is copied onto a fresh factory entity, and
            // then Serial is cleared, so the copy refers to no gateway certificate until a file is
            // uploaded for it.
            Certificado original = GetEntityById(entityId);

            Certificado copia = RalrolioUserFactory.CreateCertificado();
            copia = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(copia, original, true);
            copia.Serial = null;

            return copia.ProjectedAs<CertificadoDto>();
        }


        public override Certificado EntityFromDto(CertificadoDto dto)
        {
            Certificado entity;

            // New DTOs start from a factory entity and others from the stored entity with dto.Id,
            // which the property copy then updates.
            if (dto.IsNew)
            {
                entity = RalrolioUserFactory.CreateCertificado();
            }
            else
            {
                entity = RepositoryFactory.GetById<Certificado>(dto.Id);
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            return entity;
        }

        public override CertificadoDto NewDto()
        {
            Certificado nuevo = RalrolioUserFactory.CreateCertificado();
            return nuevo.ProjectedAs<CertificadoDto>();
        }

        /// <summary>
        /// Fetches the stored certificate as a DTO to get its Serial and asks the gateway to delete
        /// that certificate; an exception from the gateway call propagates out of this method.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            CertificadoDto certificado = GetById(entityId);
            EliminarCertificadoDigital(certificado);
        }


        /// <summary>
        /// The gateway's address for <paramref name="operacion"/>: under the setting NetContrataUrl, as the
        /// gateway's other calls (NetContrataManager.SendRequest); without it, this machine.
        /// </summary>
        private static string Url(string operacion)
        {
            // Trailing slashes on the base are trimmed before one slash and the operation are
            // appended, so a base written with or without a final slash yields the same address.
            return (ConfigManager.GetValue("NetContrataUrl") ?? "http://localhost:8736/").TrimEnd('/') + "/" + operacion;
        }

        #region ICertificadoDigitalService Members

        public IList<CertificadoDto> GetCertificados(RalrolioUserDto user)
        {
            // An Id of 0 stands for no particular user and returns every stored certificate; any
            // other Id returns only that user's certificates.
            var certificados = (user.Id != 0)
                ? RepositoryFactory.GetById<RalrolioUser>(user.Id).Certificados
                : RepositoryFactory.GetAll<Certificado>().ToList();


            return certificados.ProjectedAsCollection<Certificado, CertificadoDto>();
        }


        public string SubirCertificadoDigital(string filePath, string pwd, CertificadoDto certificado)
        {
            string serialCertificado = null;

            // The file is read with the ISO-8859-1 encoding and sent as Base64 together with the
            // password and the company identifier.
            CertificadoNetContrata certificadoNetContrata = new CertificadoNetContrata
            {
                cif = VariablesAccesibles.NifRalrolio,
                pwd = pwd,
                certificado = NetContrataManager.GetBase64FromFile(filePath, Encoding.GetEncoding("ISO-8859-1"))
            };
            string url = Url("subir_certificado/");


            // Enviar datos y obtener respuesta
            var respuesta = NetContrataManager.Execute(url, certificadoNetContrata);

            // Procesar la respuesta
            DATOS datosRespuesta = NetContrataManager.Deseserialize<DATOS>(respuesta);

            // A reply that cannot be read as DATOS leaves the serial null; a readable reply
            // without a serial counts as a rejection and throws with the gateway's stated reason.
            if (datosRespuesta != null)
            {
                if (!string.IsNullOrEmpty(datosRespuesta.body.serial))
                {
                    serialCertificado = datosRespuesta.body.serial;
                }
                else
                {
                    throw new Exception(datosRespuesta.status.reason);
                }
            }

            return serialCertificado;
        }

        /// <summary>
        /// Sends the old serial with the new certificate file and its password; returns the new serial.
        /// </summary>
        public string ModificarCertificadoDigital(string filePath, string pwd, CertificadoDto certificado)
        {
            string serialCertificado = null;
            // The stored serial goes in serial_certificado_antiguo to identify the certificate
            // that the new file replaces.
            CertificadoNetContrata certificadoAntiguo = new CertificadoNetContrata
            {
                cif = VariablesAccesibles.NifRalrolio,
                pwd = pwd,
                certificado = NetContrataManager.GetBase64FromFile(filePath, Encoding.GetEncoding("ISO-8859-1")),
                serial_certificado_antiguo = certificado.Serial
            };

            string url = Url("sustituir_certificado/");

            // Enviar datos y obtener respuesta
            var respuesta = NetContrataManager.Execute(url, certificadoAntiguo);

            // Procesar la respuesta
            DATOS datosRespuesta = NetContrataManager.Deseserialize<DATOS>(respuesta);

            // Reply handling matches the upload: null on an unreadable reply, and an exception
            // carrying the reason when no serial comes back.
            if (datosRespuesta != null)
            {
                if (!string.IsNullOrEmpty(datosRespuesta.body.serial))
                {
                    serialCertificado = datosRespuesta.body.serial;
                }
                else
                {
                    throw new Exception(datosRespuesta.status.reason);
                }
            }

            return serialCertificado;
        }

        public string EliminarCertificadoDigital(CertificadoDto certificado)
        {
            string respuestaEliminar = null;

            // Deletion sends the stored serial, not a file, in the certificado field, and no
            // password.
            CertificadoNetContrata eliminarCertificado = new CertificadoNetContrata
            {
                cif = VariablesAccesibles.NifRalrolio,
                certificado = certificado.Serial
            };

            string url = Url("eliminar_certificado/");

            var respuesta = NetContrataManager.Execute(url, eliminarCertificado);

            DATOS datosEliminar = NetContrataManager.Deseserialize<DATOS>(respuesta);

            // Success requires the ok field to convert to true, and the gateway's reason text is
            // then returned; any other reply throws with that reason.
            if (datosEliminar != null && Convert.ToBoolean(datosEliminar.ok))
            {
                respuestaEliminar = datosEliminar.status.reason;
            }
            else
            {
                throw new Exception(datosEliminar.status.reason);
            }

            return respuestaEliminar;
        }
        #endregion
    }
}
