/*
 * Extends Persona with what a company's third party carries: owning Empresa, code, trade name, a
 * single address, two accounting accounts, status, fiscal identification, country, cash-criterion
 * and related-party settings, two Porte settings with an amount threshold, and lists of notes,
 * addresses, print formats, bank accounts, contacts and attachments. It only holds state: every
 * property reads or writes its backing field. The Validate overrides return a newly built
 * InternalValidationResult without examining anything, so Cliente and any other subclass inherit
 * no checks unless they override them.
 */
using System.Collections;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Persona = Ralrolio.Evolution.Domain.Entities.Empresas.Persona;
using Ralrolio.Evolution.Domain.Entities.Bancos;


namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class Tercero : Persona
    {
        #region Propiedades

        /// <summary>
        /// Cliente inherits this reference as the company it belongs to; nothing here checks that
        /// it is set.
        /// </summary>
        private Empresa _empresa;
        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        private string _codigo;
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        /// <summary>
        /// A single Domicilio sits beside the Domicilios list, and nothing here keeps the two in
        /// step.
        /// </summary>
        private Domicilio _domicilio;
        public virtual Domicilio Domicilio
        {
            get { return _domicilio; }
            set { _domicilio = value; }
        }

        private string _nombreComercial;
        public string NombreComercial
        {
            get { return _nombreComercial; }
            set { _nombreComercial = value; }
        }

        /// <summary>
        /// CuentaCliente and CuentaDeudor are separate references that may be null or point to the
        /// same account.
        /// </summary>
        private CuentaContableEmpresa _cuentaCliente;
        public virtual CuentaContableEmpresa CuentaCliente
        {
            get { return _cuentaCliente; }
            set { _cuentaCliente = value; }
        }

        private CuentaContableEmpresa _cuentaDeudor;
        public virtual CuentaContableEmpresa CuentaDeudor
        {
            get { return _cuentaDeudor; }
            set { _cuentaDeudor = value; }
        }

        private Estado _estado;
        public virtual Estado Estado
        {
            get { return _estado; }
            set { _estado = value; }
        }

        private IdentificacionFiscal _identificacionFiscal;
        public virtual IdentificacionFiscal IdentificacionFiscal
        {
            get { return _identificacionFiscal; }
            set { _identificacionFiscal = value; }
        }

        private Pais _pais;
        public virtual Pais Pais
        {
            get { return _pais; }
            set { _pais = value; }
        }

        private bool _criterioCaja;
        public bool CriterioCaja
        {
            get { return _criterioCaja; }
            set { _criterioCaja = value; }
        }

        /// <summary>
        /// OperacionVinculada is a plain flag. TipoVinculacion and TipoOperacion are stored
        /// independently, and nothing here clears them or requires them when the flag changes.
        /// </summary>
        private bool _operacionVinculada;
        public bool OperacionVinculada
        {
            get { return _operacionVinculada; }
            set { _operacionVinculada = value; }
        }

        private TipoVinculacion _tipoVinculacion;
        public virtual TipoVinculacion TipoVinculacion
        {
            get { return _tipoVinculacion; }
            set { _tipoVinculacion = value; }
        }

        private TipoOperacionVinculada _tipoOperacion;
        public virtual TipoOperacionVinculada TipoOperacion
        {
            get { return _tipoOperacion; }
            set { _tipoOperacion = value; }
        }

        private ModeloValoracion _modeloValoracion;
        public virtual ModeloValoracion ModeloValoracion
        {
            get { return _modeloValoracion; }
            set { _modeloValoracion = value; }
        }

        /// <summary>
        /// AplicarPortes, APartirDeImporte and AplicarPortes2 are independent values; no rule in
        /// this class links the threshold to either Porte.
        /// </summary>
        private Porte _aplicarPortes;
        public virtual Porte AplicarPortes
        {
            get { return _aplicarPortes; }
            set { _aplicarPortes = value; }
        }

        private double _aPartirDeImporte;
        public double APartirDeImporte
        {
            get { return _aPartirDeImporte; }
            set { _aPartirDeImporte = value; }
        }

        private Porte _aplicarPortes2;
        public virtual Porte AplicarPortes2
        {
            get { return _aplicarPortes2; }
            set { _aplicarPortes2 = value; }
        }


        /// <summary>
        /// Tercero's own constructor never creates this or any other list, so assign one before
        /// adding. The setter stores the caller's list by reference, so later changes through this
        /// property also show in that list.
        /// </summary>
        private IList<Nota> _notas;
        public virtual IList<Nota> Notas
        {
            get { return _notas; }
            set { _notas = value;}
        }


        private IList<DomicilioTercero> _domicilios;
        public virtual IList<DomicilioTercero> Domicilios
        {
            get { return _domicilios; }
            set { _domicilios = value; }
        }

        private IList<FormatoImpresion> _formatosImpresion;
        public virtual IList<FormatoImpresion> FormatosImpresion
        {
            get { return _formatosImpresion; }
            set { _formatosImpresion = value; }
        }

        private IList<CuentaBanco> _bancos;
        public virtual IList<CuentaBanco> Bancos
        {
            get { return _bancos; }
            set { _bancos = value; }
        }

        private IList<PersonaContactoTercero> _personasContacto;
        public virtual IList<PersonaContactoTercero> PersonasContacto
        {
            get { return _personasContacto; }
            set { _personasContacto = value; }
        }

        
        private IList<FicheroAdjunto> _ficherosAdjuntos;
        public virtual IList<FicheroAdjunto> FicherosAdjuntos
        {
            get { return _ficherosAdjuntos; }
            set { _ficherosAdjuntos = value; }
        }

        #endregion

        /// <summary>
        /// Protected internal and empty, so instances come only from this assembly or from
        /// subclasses such as Cliente.
        /// </summary>
        protected internal Tercero()
		{
		}

        #region Validadores

        /// <summary>
        /// Returns a freshly built InternalValidationResult without looking at any property.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new InternalValidationResult();
        }

        /// <summary>
        /// The rule set name is ignored; the outcome is the same as the parameterless overload.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return new InternalValidationResult();
        }

        #endregion Validadores
    }
}
