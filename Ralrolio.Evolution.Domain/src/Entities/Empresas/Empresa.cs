using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    /// <summary>
    /// A company of the suite: a natural or legal person with its code, fiscal address, fiscal
    /// years, logo and signature, and its ledger settings.
    /// </summary>
    public class Empresa : Persona
    {
        protected internal Empresa()
        {
        }

        /// <summary>
        /// The company's signature: the company screen's save refuses another company with the same code.
        /// </summary>
        [DomainSignature]
        public string Codigo { get; set; }

        public string NombreEmpresa { get; set; }

        public string RazonSocial { get; set; }

        public string TipoCCC { get; set; }

        public string IdentificadorTransacionDatosHRInfinity { get; set; }

        public virtual TipoEntidad TipoEntidad { get; set; }

        public virtual ERAR ERAR { get; set; }

        public virtual Domicilio DomicilioFiscal { get; set; }

        public virtual IList<EjercicioFiscal> EjerciciosFiscales { get; set; }

        public virtual IList<CentroDeCoste> CentrosDeCoste { get; set; }

        public virtual IList<TipoDiario> TiposDiario { get; set; }

        public virtual File Logo { get; set; }

        public virtual File Firma { get; set; }

        public virtual ParametrizacionAsesorDesk ParametrizacionAsesorDesk { get; set; }

        public DateTime? FechaAltaAsesorDesk { get; set; }

        public DateTime? FechaBajaAsesorDesk { get; set; }

        /// <summary>
        /// Ledger levels: accounts go down to NivelCuentasHasta digits, subaccounts run from
        /// NivelSubcuentasDesde to NivelSubcuentasHasta.
        /// </summary>
        public int NivelCuentasHasta { get; set; }

        public int NivelSubcuentasDesde { get; set; }

        public int NivelSubcuentasHasta { get; set; }

        /// <summary>
        /// A natural person identifies with a NIF or NIE; any other identifier is a legal
        /// person's.
        /// </summary>
        public bool EsPersonaFisicia
        {
            get { return GetTipoIdentificacion() != "9"; }
        }

        /// <summary>
        /// The same as <see cref="EsPersonaFisicia"/>, under the name the DTOs carry.
        /// </summary>
        public bool EsPersonaFisica
        {
            get { return EsPersonaFisicia; }
        }

        /// <summary>
        /// The name as a legal entity: the company name of a legal person, the full name (name
        /// first) of a natural one.
        /// </summary>
        public string GetRazonSocialPersonaJuridica()
        {
            return EsPersonaFisicia ? NombreCompleto : RazonSocial;
        }

        /// <summary>
        /// As <see cref="GetRazonSocialPersonaJuridica"/>, with a natural person's surnames first.
        /// </summary>
        public string GetRazonSocialPersonaJuridicaDos()
        {
            return EsPersonaFisicia ? GetApellidosNombre() : RazonSocial;
        }

        public void AssignDomicilioFiscal(Domicilio domicilio)
        {
            if (domicilio == null) throw new ArgumentNullException("domicilio");
            DomicilioFiscal = domicilio;
        }

        public void AddEjercicioFiscal(EjercicioFiscal ejercicioFiscal)
        {
            if (ejercicioFiscal == null) throw new ArgumentNullException("ejercicioFiscal");
            if (EjerciciosFiscales == null) EjerciciosFiscales = new List<EjercicioFiscal>();
            ejercicioFiscal.Empresa = this;
            EjerciciosFiscales.Add(ejercicioFiscal);
        }

        public void AssignLogo(File logo)
        {
            Logo = logo;
        }

        public void UnassignLogo()
        {
            Logo = null;
        }

        public void AssignFirma(File firma)
        {
            Firma = firma;
        }

        public void UnassignFirma()
        {
            Firma = null;
        }

        public Empresa WithName(string name)
        {
            Nombre = name;
            return this;
        }

        public Empresa WithRazonSocial(string razonSocial)
        {
            RazonSocial = razonSocial;
            return this;
        }

        public Empresa WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }

        public Empresa WithCifNif(string nifCif)
        {
            NifCif = nifCif;
            return this;
        }

        /// <summary>
        /// The company's name, as the listings, the record's description and the messages that
        /// name a company write it.
        /// </summary>
        public override string ToString()
        {
            return NombreEmpresa;
        }
    }
}
