/*
 * Represents a client account held by the remote NetContrata service rather than a local entity.
 * It is filled either by the parameterless constructor for a new record or from a
 * ClientNetContrata response, which also carries the remote key and timestamps. A non-empty PK
 * marks the record as already existing remotely. Validation requires a user name in every case and
 * a password only while the record is new.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Authentication.XML;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    public class ClienteNetContrataDto: BaseDto
    {
        #region DataMembers

        [DataMember]
        private string userName;

        [DataMember]
        private string password;

        [DataMember]
        private string name;

        [DataMember]
        private string apellidos;

        [DataMember]
        private string mail;

        #endregion //DataMembers

        #region Constructors

        public ClienteNetContrataDto()
        {
        }

        /// <summary>
        /// A null response leaves every field at its default, so PK stays null and IsNew is true; a
        /// response whose detail is non-empty is treated as an error report and raises an Exception
        /// carrying that text instead of producing a dto.
        /// </summary>
        public ClienteNetContrataDto(ClientNetContrata client)
        {
            if (client != null)
            {
                if (!string.IsNullOrEmpty(client.detail))
                    throw new Exception("Error. " + client.detail);

                // Assignments go through the property setters, so each copied value also raises
                // its change notification.
                Apellidos = client.last_name;
                Email = client.email;
                Name = client.first_name;
                Password = client.password;
                UserName = client.username;
                PK = client.pk;
                Created = client.created;
                Modified = client.modified;
                Active = client.active;
            }
        }

        #endregion //Constructors

        #region Properties

        [IsRequired("Nombre de usuario")]
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {

                if (value != userName)
                {
                    userName = value;
                    NotifyOfPropertyChange(() => UserName);
                }
            }
        }

        /// <summary>
        /// Password is required only while IsNew is true; for an existing client an empty password
        /// leaves the remote password untouched in the service's SaveOrUpdate.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsNew", true)]
        public string Password
        {
            get
            {
                return password;
            }
            set
            {

                if (value != password)
                {
                    password = value;
                    NotifyOfPropertyChange(() => Password);
                }
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {

                if (value != name)
                {
                    name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        public string Apellidos
        {
            get
            {
                return apellidos;
            }
            set
            {

                if (value != apellidos)
                {
                    apellidos = value;
                    NotifyOfPropertyChange(() => Apellidos);
                }
            }
        }

        /// <summary>
        /// The backing field is named mail while the property is Email; callers and validation
        /// messages use Email.
        /// </summary>
        [MultipleMailValidation]
        public string Email
        {
            get
            {
                return mail;
            }
            set
            {

                if (value != mail)
                {
                    mail = value;
                    NotifyOfPropertyChange(() => Email);
                }
            }
        }

        /// <summary>
        /// The remote bookkeeping values are plain auto-properties, so setting them raises no
        /// notification.
        /// </summary>
        [DataMember]
        public string PK { get; set; }

        [DataMember]
        public DateTime? Created { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }

        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Derived from PK alone: null or empty means not yet created remotely, as with a dto built
        /// from a null response.
        /// </summary>
        public override bool IsNew { get { return string.IsNullOrEmpty(PK); } }

        #endregion //Properties

        #region Methods

        public override string ToString()
        {
            return Name.Safe();
        }

        #endregion //Methods
    }
}
