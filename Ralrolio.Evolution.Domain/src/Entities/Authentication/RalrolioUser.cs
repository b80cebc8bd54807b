/*
 * Models an application user on top of the generic User base: mail, theme, language, photo, admin
 * and audit switches, the selected company and a list of certificates. Instances are built through
 * RalrolioUserFactory, since the constructor is not public outside the assembly. The With* methods
 * return the same object so calls can be chained, and the new overrides of the base chain methods
 * keep the chain typed as RalrolioUser. AddPermission and AddCertificado create their lists on
 * first use. A separate RalrolioUserConfiguration entity holds dashboard switches, joined only by
 * a numeric user id.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Authentication
{
    public class RalrolioUser : User<RalrolioRole, RalrolioPermission, Empresa>
    {
        private string mail;
        private string tema;
        private string idioma;
        private bool mostrarCuadroMandos;
        private File foto;
        private Empresa selectedEmpresa;
        private bool isAdmin;
        private bool auditIsEnabled;
        private bool userActivityIsEnabled;

        private IList<Certificado> certificados;

        /// <summary>
        /// The certificate list starts empty, so AddCertificado and anyone reading Certificados on
        /// a fresh user do not meet null unless a caller later assigns null.
        /// </summary>
        protected internal RalrolioUser()
        {
            Certificados = new List<Certificado>();
        }

        public string Mail
        {
            get { return mail; }
            set { mail = value; }
        }

        public string Idioma
        {
            get { return idioma; }
            set { idioma = value; }
        }

        public string Tema
        {
            get { return tema; }
            set { tema = value; }
        }

        public bool MostrarCuadroMandos
        {
            get { return mostrarCuadroMandos; }
            set { mostrarCuadroMandos = value; }
        }

        public virtual File Foto
        {
            get { return foto; }
            set { foto = value; }
        }

        public virtual Empresa SelectedEmpresa
        {
            get { return selectedEmpresa; }
            set { selectedEmpresa = value; }
        }

        public bool IsAdmin
        {
            get { return isAdmin; }
            set { isAdmin = value; }
        }
        
        public bool AuditIsEnabled
        {
            get { return auditIsEnabled; }
            set { auditIsEnabled = value; }
        }

        public bool UserActivityIsEnabled
        {
            get { return userActivityIsEnabled; }
            set { userActivityIsEnabled = value; }
        }

        /// <summary>
        /// The user signs in with the Windows account, so no password hash is kept.
        /// </summary>
        public bool WindowsAuthentication { get; set; }

        public virtual IList<Certificado> Certificados
        {
            get { return certificados; }
            set { certificados = value; }
        }

        /// <summary>
        /// Guarded way to change the selected company: it rejects null and any Empresa whose
        /// IsTransient() is true. Assigning SelectedEmpresa directly skips both checks.
        /// </summary>
        public void SelectEmpresa(Empresa empresa)
        {
            if (empresa == null) throw new ArgumentNullException("empresa");
            if (empresa.IsTransient()) throw new ArgumentException("Empresa cannot be new");

            SelectedEmpresa = empresa;
        }

        public RalrolioUser WithTema(string tema)
        {
            Tema = tema;
            return this;
        }

        public RalrolioUser WithIdioma(string idioma)
        {
            Idioma = idioma;
            return this;
        }

        public RalrolioUser WithMail(string mail)
        {
            Mail = mail;
            return this;
        }

        /// <summary>
        /// The base class's chaining setters, typed as RalrolioUser so a chain keeps the concrete
        /// user.
        /// </summary>
        public new RalrolioUser WithHashedPassword(string hashedPassword)
        {
            // The cast succeeds only while the base method returns an object that is a
            // RalrolioUser; any other result would raise InvalidCastException.
            return (RalrolioUser)base.WithHashedPassword(hashedPassword);
        }

        public new RalrolioUser WithName(string name)
        {
            return (RalrolioUser)base.WithName(name);
        }

        public new RalrolioUser WithSurname(string surname)
        {
            return (RalrolioUser)base.WithSurname(surname);
        }

        public new RalrolioUser WithUserName(string userName)
        {
            return (RalrolioUser)base.WithUserName(userName);
        }

        /// <summary>
        /// Creates the permission list if the base left it null. No duplicate check is made, so
        /// adding the same permission twice stores two entries.
        /// </summary>
        public RalrolioUser AddPermission(RalrolioPermission permission)
        {
            if (permission == null) throw new ArgumentNullException("permission");
            if (Permissions == null)
            {
                Permissions = new List<RalrolioPermission>();
            }
            Permissions.Add(permission);
            return this;
        }

        /// <summary>
        /// Recreates the list if a caller set Certificados to null, then appends; duplicates are
        /// kept as well.
        /// </summary>
        public RalrolioUser AddCertificado(Certificado certificado)
        {
            if (certificado == null) throw new ArgumentNullException("certificado");
            if (Certificados == null) Certificados = new List<Certificado>();
            Certificados.Add(certificado);
            return this;
        }
    }

    /// <summary>
    /// Dashboard panel switches for one user. It is linked only by the plain numeric IdRalrolioUser,
    /// with no reference to the user object, so nothing on RalrolioUser reaches it.
    /// </summary>
    public class RalrolioUserConfiguration : Entity
    {
        private int idRalrolioUser;
        private bool avisosYVencimientos;
        private bool altasDelMes;
        private bool bajasDelMes;
        private bool gastoNominasCalculadas;
        private bool numNominasCalculadas;
        private bool trabajadoresCentros;
        private bool trabajadoresDepartamentoMainCentro;

        /// <summary>
        /// Protected internal like RalrolioUser, so instances come from code inside this assembly
        /// or a subclass.
        /// </summary>
        protected internal RalrolioUserConfiguration()
        {
        }

        /// <summary>
        /// Id de la tabla RalrolioUser
        /// </summary>
        public int IdRalrolioUser
        {
            get { return idRalrolioUser; }
            set { idRalrolioUser = value; }
        }

        /// <summary>
        /// All switches below start false until set, so a new configuration shows no dashboard
        /// panels.
        /// </summary>
        public bool AvisosYVencimientos
        {
            get { return avisosYVencimientos; }
            set { avisosYVencimientos = value; }
        }

        public bool AltasDelMes
        {
            get { return altasDelMes; }
            set { altasDelMes = value; }
        }

        public bool BajasDelMes
        {
            get { return bajasDelMes; }
            set { bajasDelMes = value; }
        }

        public bool GastoNominasCalculadas
        {
            get { return gastoNominasCalculadas; }
            set { gastoNominasCalculadas = value; }
        }

        public bool NumNominasCalculadas
        {
            get { return numNominasCalculadas; }
            set { numNominasCalculadas = value; }
        }

        public bool TrabajadoresCentros
        {
            get { return trabajadoresCentros; }
            set { trabajadoresCentros = value; }
        }

        public bool TrabajadoresDepartamentoMainCentro
        {
            get { return trabajadoresDepartamentoMainCentro; }
            set { trabajadoresDepartamentoMainCentro = value; }
        }
    }
}
