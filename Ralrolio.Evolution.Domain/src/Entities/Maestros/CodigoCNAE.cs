using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{

    
    /// <summary>
    /// Represents a C.N.A.E. entity.
    /// </summary>
    public class CodigoCNAE : ValidatableEntity
    {
        #region Private fields
        private Int32 _anyo;


        private Int32 _mes;

        private String _nombre;

        private IList<LineaCodigoCNAE> _lineasCodigoCnae;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CodigoCNAE"/> class.
        /// </summary>
        /// <remarks>
        /// Required by NHibernate.
        /// </remarks>
        protected internal CodigoCNAE()
        {
            // Protected constructor for use by ORMs 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodigoCNAE"/> class.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        protected internal CodigoCNAE(int id) : this()
        {
            // Sets the identifier directly so an instance can stand for an existing record without
            // loading its data.
            this.Id = id;
        }

        /// <summary>
        /// Añoo Codigo Código CNAE.
        /// </summary>
        [DomainSignature]
        public Int32 Anyo
        {
            get { return _anyo; }
            set { _anyo = value; }
        }

        /// <summary>
        /// Mes fin de validez Código CNAE.
        /// </summary>
        [DomainSignature]
        public Int32 Mes
        {
            get { return _mes; }
            set { _mes = value; }
        }

        /// <summary>
        /// Denominación  Código CNAE.
        /// </summary>
        public String Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }

        /// <summary>
        /// Descripción de las líneas de los C.N.A.E..
        /// </summary>
        public virtual  IList<LineaCodigoCNAE> LineasCodigoCnae
        {
            // Stays null until the first line is added through AddLineaCodigoCnae or the ORM loads
            // it; callers reading it directly must handle null.
            get { return _lineasCodigoCnae; }
            protected set { _lineasCodigoCnae = value; }
        }


        /// <summary>
        /// Adds a new lineaCodigoCnae to the lineasCodigoCnae
        /// </summary>
        /// <param name="lineaCodigoCnae">The lineaCodigoCnae to add.</param>
        public void AddLineaCodigoCnae(LineaCodigoCNAE lineaCodigoCnae)
        {
            if (lineaCodigoCnae == null) throw new ArgumentNullException("lineaCodigoCnae");

            // Dispara la validación del item añadido
            if (lineaCodigoCnae.Validate().IsValid == false)
            {
                throw new ValidationException("lineaCodigoCnae is invalid");
            }

            // The first addition creates the list already holding the line, so the duplicate check
            // is only needed when a list exists.
            if (LineasCodigoCnae == null)
                LineasCodigoCnae = new List<LineaCodigoCNAE> {lineaCodigoCnae};
            else
            {
                // Contains relies on the line's equality, so duplicates are detected by whatever
                // equality LineaCodigoCNAE defines rather than by reference alone.
                if (LineasCodigoCnae.Contains(lineaCodigoCnae))
                {
                    throw new InvalidOperationException(string.Format("CodigoCNAE already contains {0}", lineaCodigoCnae));
                }
                LineasCodigoCnae.Add(lineaCodigoCnae);
            }
        }

        /// <summary>
        /// Removes the specified lineaCodigoCnae.
        /// </summary>
        /// <param name="lineaCodigoCnae">The specified lineaCodigoCnae.</param>
        public void RemoveLineaCodigoCnae(LineaCodigoCNAE lineaCodigoCnae)
        {
            if (lineaCodigoCnae == null) throw new ArgumentNullException("lineaCodigoCnae");
            // Throws NullReferenceException rather than InvalidOperationException if no line was
            // ever added, because the collection is still null.
            if (!LineasCodigoCnae.Contains(lineaCodigoCnae))
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                    "CodigoCNAE does not contain {0}", lineaCodigoCnae));

            LineasCodigoCnae.Remove(lineaCodigoCnae);
        }

        #endregion

        #region Explicit Validate Methods
        /// <summary>
        /// Searches for at least one broken rule, and returns true if an invalid item is found.
        /// </summary>
        /// <returns>The <see cref="InternalValidationResult"/>.</returns>
        public override InternalValidationResult Validate()
        {
            // Runs the default rules of CodigoCNAEValidation; the overload below restricts them to
            // a named rule set.
            return new CodigoCNAEValidation().Validate(this);
        }

        /// <summary>
        /// Searches for at least one broken rule, and returns true if an invalid item is found.
        /// </summary>
        /// <param name="ruleSet">The rule set.</param>
        /// <returns>The <see cref="InternalValidationResult"/>.</returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new CodigoCNAEValidation(), this, null, ruleSet);
        }

        #endregion
        /// <summary>
        /// Returns the String representation of this instance.
        /// </summary>
        /// <returns>The String representation of the current CodigoCNAE.</returns>
        public override string ToString()
        {
            // Shows only the year, so two codes from different months of the same year render
            // identically.
            return String.Format(CultureInfo.CurrentCulture, "Código C.N.A.E. - {0}", Anyo);
        }
    }
}
