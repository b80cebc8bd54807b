/*
 * Groups GrupoCNO entries under a year and month pair, and those two values together form the
 * domain signature. Groups are appended through a fluent method that rejects null. Validation is
 * handed to ClasificacionCNOValidation, either without a rule set or with a named one through
 * DefaultValidators.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class ClasificacionCNO : ValidatableEntity
    {
        /// <summary>
        /// 
        /// </summary>
        protected internal ClasificacionCNO()
        {
            // Starts empty so a newly built classification reports no groups instead of null.
            GruposCNO = new System.Collections.Generic.List<GrupoCNO>();
        }

        /// <summary>
        /// 
        /// </summary>
        [DomainSignature]
        public Int32 Anyo { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DomainSignature]
        public Int32 Mes { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public virtual System.Collections.Generic.IList<GrupoCNO> GruposCNO { get; protected set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cno"></param>
        /// <returns></returns>
        public ClasificacionCNO AddGrupoCno(GrupoCNO cno)
        {
            if (cno == null)
                throw new ArgumentNullException("cno");

            // GruposCNO has a protected setter, so a subclass can leave it null; the list is
            // recreated before adding so the Add below never hits a null list.
            if (GruposCNO == null)
                GruposCNO = new System.Collections.Generic.List<GrupoCNO>();

            GruposCNO.Add(cno);

            // Returning this allows chained calls, for example c.AddGrupoCno(a).AddGrupoCno(b).
            return this;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // A fresh validator is created on each call; the entity keeps no validator state
            // between validations.
            var validator = new ClasificacionCNOValidation();
            return validator.Validate(this);
        }

        /// <summary>
        /// </summary>
        /// <param name="ruleSet"></param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<ClasificacionCNO>(new ClasificacionCNOValidation(), this, null, ruleSet);
        }
    }
}
