/*
 * Serves NetContrata client accounts through the generic service contract, but reads and writes
 * them over the remote REST API via NetContrataManager.SendRequest instead of through
 * repositories. Responses come back as ClientNetContrata records and are wrapped in
 * ClienteNetContrataDto, whose constructor throws when a response carries an error detail. Saving
 * builds a request from the dto, then either creates the client or updates it with follow-up calls
 * for the password and activation; deletion deactivates the client remotely. Integer-id lookups
 * and deletes are refused in favour of the string PK variants.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Business.Helpers;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authentication.XML;
using System;
using System.Collections.Generic;
using RestSharp;

using System.Runtime.Serialization.Json;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public class ClienteNetContrataService : BaseService<Entity, ClienteNetContrataDto>, IClienteNetContrataService
    {
        #region Constructors

        /// <summary>
        /// The collaborators are passed to BaseService unchanged; none of the remote calls below go
        /// through them.
        /// </summary>
        public ClienteNetContrataService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authManager, IEntityDuplicateChecker entityDuplicaterChecker)
            : base(repositoryFactory, typeAdapter, authManager, entityDuplicaterChecker)
        {
        }

        #endregion

        #region IGenericService Members

        /// <summary>
        /// Gets all entities as a list of DTOs
        /// </summary>
        /// <returns>All entities available as a list of DTOs.</returns>
        public override IList<ClienteNetContrataDto> GetAll()
        {
            IList<ClienteNetContrataDto> ret = new List<ClienteNetContrataDto>();

            // The whole list comes from one GET on /clientes returning an array; a null or empty
            // response yields an empty list, and a single element with a non-empty detail makes
            // the dto constructor throw, aborting the whole call.
            var apiResponse = NetContrataManager.SendRequest<ClientNetContrata[], object>(null,"/clientes",Method.GET, true, true, true, "NetContrata");

            if(apiResponse!=null && apiResponse.Count() > 0)
            {
                foreach (var client in apiResponse)
                {
                    ClienteNetContrataDto clienteNetContrataDto = new ClienteNetContrataDto(client);
                    ret.Add(clienteNetContrataDto);
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the <see cref="ClienteNetContrataDto"/> with the given Primary Key.
        /// </summary>
        /// <param name="pk">The PK.</param>
        /// <returns><see cref="ClienteNetContrataDto"/> with the given Id.</returns>
        public ClienteNetContrataDto GetByPK(string pk)
        {
            // The pk is appended to the path as given; a null response produces an empty dto whose
            // IsNew is true, not a null result.
            var apiResponse = NetContrataManager.SendRequest<ClientNetContrata,ClientNetContrata>(null, "/clientes/" + pk, Method.GET, true, true, true, "NetContrata");

            ClienteNetContrataDto clienteNetContrataDto = new ClienteNetContrataDto(apiResponse);

            return clienteNetContrataDto;
        }

        /// <summary>
        /// Not supported; use <see cref="GetByPK"/> instead.
        /// </summary>
        /// <param name="entityId">The Id of the entity.</param>
        /// <returns>Never returns.</returns>
        public override ClienteNetContrataDto GetById(int entityId)
        {
            throw new NotImplementedException(ResourceProviderFactory.TranslateLabel("UsarGetByPK"));
        }

        /// <summary>
        /// Creates a new <see cref="ClienteNetContrataDto"/>, ready to be used.
        /// </summary>
        /// <returns>New <see cref="ClienteNetContrataDto"/> instance.</returns>
        public override ClienteNetContrataDto NewDto()
        {
            return new ClienteNetContrataDto();
        }

        /// <summary>
        /// Creates or updates the client at the remote service.
        /// </summary>
        /// <param name="dto">The <see cref="ClienteNetContrataDto"/> to be saved.</param>
        /// <returns>The saved Dto.</returns>
        public override ClienteNetContrataDto SaveOrUpdate(ClienteNetContrataDto dto)
        {
            CifradoHelper cifradoHelper = new CifradoHelper();
            // The password is sent only when the dto has one, passed through cifrar together with
            // the user name; otherwise the field stays null in the request.
            var client = new ClientNetContrata()
            {
                pk = dto.PK,
                email = dto.Email,
                first_name = dto.Name,
                last_name = dto.Apellidos,
                username = dto.UserName,
                password = (!string.IsNullOrEmpty(dto.Password)) ? cifradoHelper.cifrar(dto.UserName,dto.Password) : null,
                active = dto.Active
            };

            // New clients are created with one POST and the dto is rebuilt from the response, so
            // the returned dto gets the remote PK, timestamps and active flag.
            if (dto.IsNew)
            {
                client = NetContrataManager.SendRequest<ClientNetContrata, ClientNetContrata>(client, "/clientes", Method.POST, true, true, true, client.GetType().Name);
                dto = new ClienteNetContrataDto(client);
            }
            else
            {
                // An existing client without HasChanges triggers no request, and the same dto
                // instance is returned untouched.
                if (dto.HasChanges)
                {
                    // The main PUT runs first because the activation check below reads the active
                    // flag from its response.
                    client = NetContrataManager.SendRequest<ClientNetContrata, ClientNetContrata>(client, "/clientes/"+dto.PK, Method.PUT, true, true, true, client.GetType().Name);

                    // A password change needs a separate PUT carrying only the password; an empty
                    // detail counts as success, and any other detail must contain the confirmation
                    // text or an Exception is raised.
                    if (!string.IsNullOrEmpty(dto.Password))
                    {
                        var responseNetContrata = NetContrataManager.SendRequest<ResponseNetContrata, ClientNetContrata>(
                            new ClientNetContrata() { password = cifradoHelper.cifrar(dto.UserName, dto.Password) }, 
                            "/clientes/" + dto.PK + "/password", Method.PUT, true, true, true, new ClientNetContrata().GetType().Name);

                        if (!string.IsNullOrEmpty(responseNetContrata.detail))
                            if (!responseNetContrata.detail.Contains("Password cambiado correctamente"))
                                throw new Exception("Error. " + responseNetContrata.detail);
                    }

                    // Activation is requested only when the dto asks for an active client but the
                    // update response still reports it inactive; this path uses UserName, not PK,
                    // in the URL.
                    if(dto.Active && !client.active)
                    {
                        var responseNetContrata = NetContrataManager.SendRequest<ResponseNetContrata, ClientNetContrata>(
                            null,
                            "/clientes/" + dto.UserName + "/activar", Method.PUT, true, true, true, nameof(ClientNetContrata));

                        if (!string.IsNullOrEmpty(responseNetContrata.detail))
                            if (!responseNetContrata.detail.Contains("activado correctamente"))
                                throw new Exception("Error. " + responseNetContrata.detail);
                    }

                    // The result is built from the main PUT response, so a successful activation
                    // call does not show in the returned Active flag.
                    dto = new ClienteNetContrataDto(client);
                }
            }

            return dto;
        }

        /// <summary>
        /// Deactivates the client with the given PK at the remote service.
        /// </summary>
        /// <param name="pk">The PK of the entity.</param>
        public void DeleteByPK(string pk)
        {
            // Deletion is a PUT to /clientes/{pk}/desactivar, so the client is deactivated
            // remotely rather than removed; the detail check works like the other calls: empty
            // passes, otherwise it must contain the confirmation text.
            ResponseNetContrata responseNetContrata = NetContrataManager.SendRequest<ClientNetContrata,ClientNetContrata>(null,"/clientes/" + pk + "/desactivar",Method.PUT, true, true, true, nameof(ClientNetContrata));

            if (!string.IsNullOrEmpty(responseNetContrata.detail))
                if (!responseNetContrata.detail.Contains("desactivado correctamente"))
                    throw new Exception("Error. " + responseNetContrata.detail);
        }

        /// <summary>
        /// Not supported; use <see cref="DeleteByPK"/> instead.
        /// </summary>
        /// <param name="entityId">The id of the entity.</param>
        public override void Delete(int entityId)
        {
            throw new NotImplementedException(ResourceProviderFactory.TranslateLabel("UsarDeleteByPK"));
        }

        #endregion

        public override ClienteNetContrataDto Clone(int entityId)
        {
            throw new NotImplementedException();
        }

        public override Entity EntityFromDto(ClienteNetContrataDto dto)
        {
            throw new NotImplementedException();
        }
    }
}
