using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    /// <summary>
    /// A variation that adds or replaces one salary concept in a payroll calculation. Only Aplicar
    /// takes part in the calculation. Validar, GenerarTramos and ModificarTramo throw
    /// NotSupportedException, so callers must not route this type through tramo generation.
    /// ActualizarDescripcion builds the human-readable Descripcion from the stored concept data.
    /// The caller must invoke it again after changing those properties, because nothing refreshes
    /// the text automatically.
    /// </summary>
    public class VariacionConceptoSalarialTrabajador : VariacionBase
    {
        public virtual string Literal { get; set; }

        public virtual decimal ImporteAPagar { get; set; }

        #region ConceptSalarial info
        public virtual decimal Unidades { get; set; }

        public virtual decimal ImporteReducido { get; set; }

        public virtual decimal Importe { get; set; }

        public virtual BrutoNetoTrabajador? ClaveBruto { get; set; }

        public virtual ClaveCalculoConceptoSalarial? Clave { get; set; }

        public virtual ConceptoSalarial Concepto { get; set; }

        public virtual TipoConceptoSalarialEnum Tipo { get; set; }

        public virtual TipoConceptoBasesEnum? ConceptoBase { get; set; }

        [Clonable]
        public PagaExtraTrabajador PagaExtra { get; set; }

        [Clonable]
        public virtual Formula Formula { get; set; }

        #endregion  

        public override InternalValidationResult Validar()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The calculation decides whether to add the concept or to replace an existing one.
        /// </summary>
        public override void Aplicar(CalculoNominaBase calculo)
        {
            //Vamos a añadir este concepto al calculo, pensando inicialmente en una variacion puntual. Si no se pretende que así sea 
            //se habrá de controlar en la propia entidad que representará ese concepto.  

            calculo.AnyadirOSustituirConceptoSalarialTrabajador(this);
        }

        public override IEnumerable<Tramo> GenerarTramos(PeriodoCalculoNomina periodo, CalculoNominaBase calculo)
        {
            throw new NotSupportedException();
        }

        public override Tramo ModificarTramo(PeriodoCalculoNomina periodo, CalculoNominaBase calculo, Tramo tramo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The text starts with the translated Tipo label. For the Unidades type, the unit count
        /// comes first, for example "3 " followed by the label.
        /// </summary>
        public void ActualizarDescripcion()
        {
            var descripcion = new StringBuilder();

            string unidades = string.Empty;
            if (Tipo == TipoConceptoSalarialEnum.Unidades)
            {
                unidades = Unidades.ToString() + " ";
            }

            unidades += ResourceProviderFactory.TranslateLabel(Tipo.ToString());
            descripcion.Append(unidades);

            // Only the first non-null source is shown: Concepto, then ConceptoBase, then
            // PagaExtra. If all three are null, no parenthesised part is added.
            if (Concepto != null)
                descripcion.AppendFormat(" ({0})", Concepto);
            else if (ConceptoBase != null)
                descripcion.AppendFormat(" ({0})", ResourceProviderFactory.TranslateLabel("TipoConceptoBasesEnum" + ConceptoBase.ToString()));
            else if (PagaExtra != null)
                descripcion.AppendFormat(" ({0})", PagaExtra);

            if (Clave != null)
                descripcion.AppendFormat(" con Clave ({0})", Clave.ToString());

            // For a non-formula Clave, the amount is formatted as currency in the current culture.
            // The text then reads, for example, " con Clave (X) e Importe (…)". Without a Clave,
            // no key, amount or formula text is appended.
            if (Clave != null && Clave.Value != ClaveCalculoConceptoSalarial.Formula)
                descripcion.AppendFormat(" e Importe ({0})", Importe.ToString("c"));

            if (Clave != null && Clave.Value == ClaveCalculoConceptoSalarial.Formula)
                descripcion.AppendFormat(" y fórmula ({0})", Formula.Safe());

            Descripcion = descripcion.ToString();
        }
    }
}
