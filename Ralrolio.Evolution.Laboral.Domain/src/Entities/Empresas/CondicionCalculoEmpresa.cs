/*
 * Entity holding one company calculation-condition type and whether it is applied. The type can be
 * set from outside only through AssignCondicionCalculo, which rejects null.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    public class CondicionCalculoEmpresa : Entity
    {
        protected internal CondicionCalculoEmpresa()
        {
        }

        /// <summary>
        /// The protected setter sends outside callers through AssignCondicionCalculo. That way the
        /// null check runs before any assignment made from outside the class hierarchy.
        /// </summary>
        public virtual TipoCondicionCalculoEmpresa CondicionCalculo { get; protected set; }

        public bool IsApplied { get; set; }

        public void AssignCondicionCalculo(TipoCondicionCalculoEmpresa condicionCalculo)
        {
            if (condicionCalculo == null)
            {
                throw new ArgumentNullException("condicionCalculo");
            }
            CondicionCalculo = condicionCalculo;
        }
    }
}
