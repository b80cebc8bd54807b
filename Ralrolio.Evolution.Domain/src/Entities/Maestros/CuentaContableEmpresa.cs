using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Represents un CuentaContable entity.
    /// </summary>
    public class CuentaContableEmpresa : Entity
    {
        #region Private fields

        private Empresas.Empresa _empresa;
        private CuentaContable _cuentaContable;
        private bool _esSubcuenta;
        private string _cuenta;
        private string _subcuenta;
        private string _descripcion;
        private System.Collections.Generic.IList<Saldo> _saldos;
        private CuentaContableEmpresa _contrapartida;
        private CuentaContableProcedencia _procedencia;
        private System.Nullable<DateTime> _inutilizadaDesde;
        #endregion

        #region Public Properties

        /// <summary>
        /// Public parameterless constructor, unlike the sibling entities, so instances can be
        /// created outside the domain assembly.
        /// </summary>
        public CuentaContableEmpresa()
        {
        }

        /// <summary>
        /// Empresa a la que pertenece la cuenta.
        /// </summary>
        public virtual Empresas.Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        /// <summary>
        /// Cuenta del plan contable.
        /// </summary>
        public virtual CuentaContable CuentaContable
        {
            get { return _cuentaContable; }
            set { _cuentaContable = value; }
        }

        /// <summary>
        /// Indica si es subcuenta (es decir, hay otras cuentas cuyo código es este más algo)..
        /// </summary>
        public bool EsSubcuenta
        {
            // Decides which code identifies the account: ToString shows Subcuenta when this is
            // true and Cuenta otherwise.
            get { return _esSubcuenta; }
            set { _esSubcuenta = value; }
        }

        /// <summary>
        /// Cuenta contable.
        /// </summary>
        public string Cuenta
        {
            get { return _cuenta; }
            set { _cuenta = value; }
        }

        /// <summary>
        /// Subcuenta contable.
        /// </summary>
        public string Subcuenta
        {
            get { return _subcuenta; }
            set { _subcuenta = value; }
        }

        /// <summary>
        /// Descripcion de la cuenta/subcuenta.
        /// </summary>
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        /// <summary>
        /// Saldos del mes y año;
        /// </summary>
        public virtual System.Collections.Generic.IList<Saldo> Saldos
        {
            get { return _saldos; }
            set { _saldos = value; }
        }

        /// <summary>
        /// Contrapartida.
        /// </summary>
        public virtual CuentaContableEmpresa Contrapartida
        {
            // Self-reference to another account of the same type; nothing here keeps it within the
            // same Empresa or prevents pointing to itself.
            get { return _contrapartida; }
            set { _contrapartida = value; }
        }


        /// <summary>
        /// Dualidad
        /// </summary>
        public virtual CuentaContableProcedencia Procedencia
        {
            get { return _procedencia; }
            set { _procedencia = value; }
        }

        /// <summary>
        /// Fecha desde que no se debe utilizar la cuenta.
        /// </summary>
        public Nullable<DateTime> InutilizadaDesde
        {
            // Null means the account has no cutoff date; the date is only stored here, and nothing
            // in this class blocks use after it.
            get { return _inutilizadaDesde; }
            set { _inutilizadaDesde = value; }
        }
        
        #endregion

        #region Base class overrides
        public override string ToString()
        {
            // For example, a subaccount with Subcuenta "4300001" and Descripcion "Clientes"
            // renders as "4300001 - Clientes"; Cuenta is ignored in that case.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", EsSubcuenta ? Subcuenta : Cuenta, Descripcion);
        }
        #endregion
    }
}
