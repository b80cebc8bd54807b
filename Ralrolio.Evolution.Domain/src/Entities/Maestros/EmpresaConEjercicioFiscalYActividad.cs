using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;

using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Lightweight subset representation of the <see cref="Empresa"/> entity.
    /// </summary>
    public class EmpresaConEjercicioFiscalYActividad : ValidatableEntity
    {
        #region Protected Fields

        /// <summary>
        /// Collections below stay null until the first Add call or until loaded, so Remove methods
        /// and direct readers must cope with null.
        /// </summary>
        private Empresa _empresa;
        private IList<Actividad> _actividades;
        private IList<Bancos.CuentaBanco> _cuentasBanco;
        private IList<Local> _locales;
        #endregion

        #region Public properties

        /// <summary>
        /// Reference to the company entity
        /// </summary>
        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        /// <summary>
        /// Actividades económicas de la empresa.
        /// </summary>
        [ExplicitExpansion]
        public virtual  IList<Actividad> Actividades
        {
            get { return _actividades; }
            protected set { _actividades = value; }
        }

        /// <summary>
        /// Cuentas bancarias de la empresa.
        /// </summary>
        [ExplicitExpansion]
        public virtual  IList<Bancos.CuentaBanco> CuentasBanco
        {
            get { return _cuentasBanco; }
            protected set { _cuentasBanco = value; }
        }

        /// <summary>
        /// Locales de la empresa.
        /// </summary>
        [ExplicitExpansion]
        public virtual  IList<Local> Locales
        {
            get { return _locales; }
            protected set { _locales = value; }
        }

        #endregion
        #region EmpresaConEjercicioFiscalYActividad Methods

        
        /// <summary>
        /// Assigns the company.
        /// </summary>
        /// <param name="empresa">The company to add.</param>
        public void AssignEmpresa(Empresa empresa)
        {
            Empresa = empresa;
        }

        #region Actividades

        /// <summary>
        /// Adds the specified empresaActividad to the Actividades
        /// </summary>
        /// <param name="actividad">The activity to add.</param>
        public void AddActividad(Actividad actividad)
        {
            if (actividad == null) throw new ArgumentNullException("actividad");

            // Lazily creates the list so the first addition works on a fresh instance.
            if (Actividades == null)  Actividades = new List<Actividad>();

            // Duplicates are judged by Id, ignoring Id 0, so several unsaved activities can be
            // added together while a saved one cannot be added twice.
            if (Actividades.ToList().Exists(x => x.Id != 0 && x.Id == actividad.Id))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Actividades {0} already is assigned to {1}", actividad, this));

            Actividades.Add(actividad);
        }

        /// <summary>
        /// Removes the specified empresaActividad.
        /// </summary>
        /// <param name="actividad">The activity to remove.</param>
        public void RemoveActividad(Actividad actividad)
        {
            if (actividad == null) throw new ArgumentNullException("actividad");

            // Matches by Id only, so an unsaved activity with Id 0 counts as present whenever any
            // other unsaved activity is in the list. Throws NullReferenceException if the list was
            // never created.
            if (!Actividades.ToList().Exists(x => x.Id == actividad.Id))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Actividad {0} is not assigned to {1}", actividad, this));

            // List.Remove uses the element's own equality, which may differ from the Id match
            // above, so the check passing does not guarantee an element is removed.
            Actividades.Remove(actividad);
        }
        #endregion

        #region CuentasBanco

        /// <summary>
        /// Adds the specified empresaCuentaBanco to the CuentasBanco
        /// </summary>
        /// <param name="cuenta">The bank account to add.</param>
        public void AddCuentaBanco(Bancos.CuentaBanco cuenta)
        {
            if (cuenta == null) throw new ArgumentNullException("cuenta");

            if (CuentasBanco == null) CuentasBanco = new List<Bancos.CuentaBanco>();

            // Same Id rule as for activities: Id 0 skips the duplicate check. The error message
            // text mentions Actividades although it concerns a bank account.
            if (CuentasBanco.ToList().Exists(x => x.Id != 0 && x.Id == cuenta.Id))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Actividades {0} already is assigned to {1}", cuenta, this));

            CuentasBanco.Add(cuenta);
        }

        /// <summary>
        /// Removes the specified empresaCuentaBanco.
        /// </summary>
        /// <param name="cuenta">The empresaCuentaBanco to remove.</param>
        public void RemoveActividad(Bancos.CuentaBanco cuenta)
        {
            if (cuenta == null) throw new ArgumentNullException("cuenta");

            // Throws NullReferenceException if no bank account was ever added, since CuentasBanco
            // is still null.
            if(!CuentasBanco.ToList().Exists(x => x.Id == cuenta.Id))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "CuentaBanco {0} is not assigned to {1}", cuenta, this));

            CuentasBanco.Remove(cuenta);
        }
        #endregion

        #region Locales

        /// <summary>
        /// Adds the specified empresaLocal to the Locales
        /// </summary>
        /// <param name="local">The local to add.</param>
        public void AddLocal(Local local)
        {
            if (local == null) throw new ArgumentNullException("local");

            if (Locales == null) Locales = new List<Local>();

            // Unsaved premises with Id 0 are never treated as duplicates.
            if (Locales.ToList().Exists(x => x.Id != 0 && x.Id == local.Id))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Local {0} already is assigned to {1}", local, this));

            Locales.Add(local);
        }

        /// <summary>
        /// Removes the specified empresaLocal.
        /// </summary>
        /// <param name="local">The local to remove.</param>
        public void RemoveLocal(Local local)
        {
            if (local == null) throw new ArgumentNullException("local");

            // Fails with NullReferenceException on a list that was never created.
            if (!Locales.ToList().Exists(x => x.Id == local.Id))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Local {0} is not assigned to {1}", local, this));

            Locales.Remove(local);
        }
        #endregion

        #region Validate
        /// <summary>
        /// Searches for at least one broken rule, and returns true if an invalid item is found.
        /// </summary>
        /// <returns>The <see cref="InternalValidationResult"/>.</returns>
        public override InternalValidationResult Validate()
        {
            // Always reports success: this subset entity has no rules, so the Add methods'
            // argument checks are its only guards.
            return new InternalValidationResult();
        }

        /// <summary>
        /// Searches for at least one broken rule, and returns true if an invalid item is found.
        /// </summary>
        /// <param name="ruleSet">The rule set.</param>
        /// <returns>The <see cref="InternalValidationResult"/>.</returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return new InternalValidationResult();
        }
        #endregion

        
        #endregion

    }
}
