/*
 * Pension plan master holding identifying codes, the managing entity and registration and NIF
 * data, plus a list of salary concepts appended through AddConcepto.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class PlanPension :Entity
    {
        public PlanPension()
            : base()
        {
            // The list is created here so AddConcepto can append straight away on a new instance.
            this.Conceptos = new List<ConceptoSalarialPlanPension>();
        }
        [DomainSignature] 
        public  string Codigo
        {
            get;
            set;
        }

        public  string Descripcion {get;set;}
        
        public TipoPlanPensionEnum Tipo {get;set;}

        public T100Enum EntidadGestora {get;set;}

        public string NumeroRegistroFondoPension {get;set;}

        public string NIFFondoPension {get;set;}

        public string NIFEntidadAseguradora {get;set;}

        public string NumeroPEPP {get;set;}

        public bool Cuenta {get;set;}

        public bool Subcuenta {get;set;}

        public virtual IList<ConceptoSalarialPlanPension> Conceptos { get; set; }
        /// <summary>
        /// Añade el concepto salarial que recibe de parámetro
        /// </summary>
        /// <param name="conceptoSalarial">Concepto salarial que deseamos añadir al plan de pension</param>     
        public PlanPension AddConcepto(ConceptoSalarialPlanPension conceptoSalarial)
        {
            // Rejects null but not duplicates, assigns nothing on the concept itself, and returns
            // this so calls can be chained.
            if (conceptoSalarial == null) throw new System.ArgumentNullException("conceptoSalarial");
            this.Conceptos.Add(conceptoSalarial);
            return this;
        }
    }
}
