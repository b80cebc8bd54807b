/*
 * Holds one salary-concept variation of a worker for a given year and month as a bindable DTO
 * mapped from the VariacionConceptoSalarialTrabajador entity. Every property setter returns early
 * on an unchanged value; most of them then rebuild the Descripcion summary through
 * ActualizarDescripcion before raising change notifications, including ones for dependent
 * read-only texts such as TipoDescripcion, ConceptoDescripcion and ClaveDescripcion. The Clave
 * getter overrides the stored key when Tipo is E, and that in turn drives IsFormula and the
 * conditional requirement on Formula. The full constructor derives ImporteAPagar once and rebuilds
 * the summary after all fields are set.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    using Core.Domain.Entities;
    using Core.Infraestructure.Utils;
    using Core.Infraestructure.Utils.ResourceProviders;
    using Core.Infraestructure.Validation.DataAnnotations;
    using Domain.Entities.Trabajadores.ConceptosSalariales;
    using Domain.Entities.Trabajadores.Variaciones;
    using System.Linq.Expressions;
    using System.Text;
    using Maestros;
    using Trabajadores.PagasExtra;

    [MapFrom(typeof(VariacionConceptoSalarialTrabajador))]
    public class VariacionConceptoSalarialTrabajadorDto : VariacionBaseDto
    {
        /// <summary>
        /// Written only by the full constructor, the ImporteAPagar setter and LimpiarValores, so
        /// later changes to Unidades, Importe or ImporteReducido leave it as it was.
        /// </summary>
        private decimal importeAPagar;
        private decimal unidades;
        private decimal importeReducido;
        private TipoConceptoSalarialEnum tipo;
        private decimal importe;
        private ConceptoSalarialDto concepto;
        private BrutoNetoTrabajador? claveBruto;
        private ClaveCalculoConceptoSalarial? clave;
        private TipoConceptoBasesEnum? conceptoBase;
        private PagaExtraTrabajadorDto pagaExtra;
        private FormulaDto formula;
        private string literal;

        public VariacionConceptoSalarialTrabajadorDto()
        {
        }

        public VariacionConceptoSalarialTrabajadorDto(int anyo, int mes, TipoConceptoSalarialEnum tipo,
            decimal unidades, decimal importe, decimal? importeReducido,
            ConceptoSalarialDto concepto, ClaveCalculoConceptoSalarial? clave = null,
            BrutoNetoTrabajador? claveBrutoNeto = null)
            : base(anyo, mes)
        {
            this.Tipo = tipo;
            this.Unidades = unidades;
            this.Importe = importe;
            // The reduced price, when given, replaces Importe as the unit price: Importe 10 and
            // Unidades 3 give 30, while adding ImporteReducido 8 gives 24.
            this.ImporteAPagar = importeReducido.HasValue ? importeReducido.Value*unidades : importe*unidades;
            this.ImporteReducido = importeReducido.Safe();
            this.Concepto = concepto;
            this.Clave = clave;
            this.ClaveBruto = claveBrutoNeto;
            // Each setter above already rebuilt the summary, but with fields still unset, such as
            // Concept null while Tipo was assigned; this last call makes Descripcion reflect every
            // constructor argument.
            this.ActualizarDescripcion();
        }

        public virtual string Literal
        {
            get { return literal; }
            set
            {
                // The early return avoids raising a change notification when a binding writes back
                // the same value.
                if (literal == value) return;

                literal = value;

                this.NotifyOfPropertyChange("Literal");
            }
        }

        public virtual decimal ImporteAPagar
        {
            get { return importeAPagar; }
            set
            {
                if (importeAPagar == value) return;

                importeAPagar = value;

                this.NotifyOfPropertyChange("ImporteAPagar");
            }
        }

        public virtual decimal Unidades
        {
            get { return unidades; }
            set
            {
                if (value == unidades) return;

                unidades = value;

                // Unidades feeds the summary only for Tipo E, where it is printed before the type
                // label.
                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("Unidades");
            }
        }

        public virtual decimal ImporteReducido
        {
            get { return importeReducido; }
            set
            {
                if (value == importeReducido) return;

                importeReducido = value;

                this.NotifyOfPropertyChange("ImporteReducido");
            }
        }

        public virtual TipoConceptoSalarialEnum Tipo
        {
            get { return tipo; }
            set
            {
                if (tipo == value) return;

                tipo = value;

                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("Tipo");
                // TipoDescripcion is computed from Tipo, so bound views need this extra
                // notification to refresh it.
                this.NotifyOfPropertyChange(() => TipoDescripcion);
            }
        }

        public virtual string TipoDescripcion
        {
            get
            {
                return ResourceProviderFactory.TranslateLabel(this.Tipo.ToString());
            }
        }

        public virtual decimal Importe
        {
            get { return importe; }
            set
            {
                if (importe == value) return;

                importe = value;

                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("Importe");
            }
        }

        public ConceptoSalarialDto Concepto
        {
            get { return concepto; }
            set
            {
                if (concepto == value) return;

                concepto = value;

                this.ActualizarDescripcion();
                
                this.NotifyOfPropertyChange("Concepto");
                // ConceptoDescripcion reads Concepto for every Tipo other than Bases and
                // PagasExtra, so it is refreshed here.
                this.NotifyOfPropertyChange(() => ConceptoDescripcion);
            }
        }

        public virtual BrutoNetoTrabajador? ClaveBruto
        {
            get { return claveBruto; }
            set
            {
                // Two nulls count as equal, and a null against a value counts as a change; only
                // then is the summary rebuilt.
                if ((!claveBruto.HasValue && !value.HasValue) || (claveBruto.HasValue && value.HasValue && claveBruto.Value == value.Value)) return;

                claveBruto = value;

                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("ClaveBruto");
            }
        }

        public virtual ClaveCalculoConceptoSalarial? Clave
        {
            get
            {
                // The stored clave field is bypassed here, so for Tipo E an assigned Clave is kept
                // but not read, IsFormula stays false and the summary shows the forced key.
                if (this.Tipo == TipoConceptoSalarialEnum.E)            
                    return ClaveCalculoConceptoSalarial.ImporteConceptoAutomatico; // Aquí controlamos que cuando sean variaciones de concepto por Estoy Enfermo la clave siempre sea 21

                return clave;
            }
            set
            {
                // The comparison uses the stored field, not the getter, so under Tipo E a new
                // value is still stored and notified even though the getter keeps returning the
                // forced key.
                if (clave == value) return;

                clave = value;

                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("Clave");
                this.NotifyOfPropertyChange(() => ClaveDescripcion);
                // IsFormula depends on Clave and controls whether Formula is required, so
                // validation of Formula must be re-run when the key changes.
                this.NotifyOfPropertyChange(() => IsFormula);
            }
        }

        public virtual string ClaveDescripcion
        {
            get
            {
                // The label is looked up under the enum type name followed by the key name, and
                // the result is shown after the key itself, separated by a dash.
                return !this.Clave.HasValue ? string.Empty : string.Format("{0} - {1}", 
                    Clave.ToString(), ResourceProviderFactory.TranslateLabel("ClaveCalculoConceptoSalarial" + Clave));
            }
        }

        public TipoConceptoBasesEnum? ConceptoBase
        {
            get { return conceptoBase; }
            set
            {
                if (conceptoBase == value) return;

                conceptoBase = value;

                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("ConceptoBase");
                this.NotifyOfPropertyChange(() => ConceptoDescripcion);
            }
        }

        public PagaExtraTrabajadorDto PagaExtra
        {
            get { return pagaExtra; }
            set
            {
                if (pagaExtra == value) return;

                pagaExtra = value;

                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("PagaExtra");
                this.NotifyOfPropertyChange(() => ConceptoDescripcion);
            }
        }

        /// <summary>
        /// Formula becomes mandatory only while IsFormula is true, that is, while the effective key
        /// is FormulaAplicadaAUnidades.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFormula", true, ErrorMessageResourceName = "FormulaRequired")]
        public FormulaDto Formula
        {
            get { return formula; }
            set 
            {
                if (formula == value) return;

                formula = value;

                // The summary is rebuilt here so Descripcion shows the current formula text.
                this.ActualizarDescripcion();

                this.NotifyOfPropertyChange("Formula");
            }
        }

        public bool IsFormula
        {
            get { return this.Clave.HasValue && (this.Clave.Value == ClaveCalculoConceptoSalarial.FormulaAplicadaAUnidades); }
        }

        public void LimpiarValores()
        {
            // Each property assignment here rebuilds the summary again; Tipo, ClaveBruto,
            // PagaExtra, Formula and Literal keep their values.
            this.Concepto = null;
            this.Importe = 0;
            // Assigned through the field, so no ImporteAPagar notification is raised, unlike the
            // other values reset here.
            this.importeAPagar = 0;
            this.Unidades = 0;
            this.ImporteReducido = 0;
            this.Clave = null;
            this.ConceptoBase = null;
        }

        public void ActualizarDescripcion()
        {
            StringBuilder sb = new StringBuilder();

            string tipoDescripcion = string.Empty;
            // For Tipo E the text starts with the units, so Unidades 3 gives "3 " followed by the
            // translated type label.
            if (this.Tipo == TipoConceptoSalarialEnum.E)
                tipoDescripcion = this.Unidades.ToString() + " ";
            
            tipoDescripcion += ResourceProviderFactory.TranslateLabel(this.Tipo.ToString());
            sb.Append(tipoDescripcion);

            // Only the first available source is shown, in the order Concepto, ConceptoBase,
            // PagaExtra, whatever Tipo is; ConceptoDescripcion instead picks its source by Tipo.
            if (this.Concepto != null)
            {
                sb.AppendFormat(" ({0})", this.Concepto.ToString());
            }
            else if (this.ConceptoBase.HasValue)
            {
                sb.AppendFormat(" ({0})", ResourceProviderFactory.TranslateLabel("TipoConceptoBasesEnum" + ConceptoBase));
            }
            else if (this.PagaExtra != null)
            {
                sb.AppendFormat(" ({0})", this.PagaExtra.ToString());
            }

            // This reads the Clave getter, so for Tipo E a key section is printed even when no key
            // was stored.
            if (Clave.HasValue)
            {
                sb.AppendFormat(" con Clave ({0})", Clave.ToString());
            }

            // Exactly one of these two branches runs when a key is present: a formula key shows
            // the formula text, and any other key shows Importe as currency in the current
            // culture.
            if (Clave.HasValue && Clave.Value != ClaveCalculoConceptoSalarial.FormulaAplicadaAUnidades)
                sb.AppendFormat(" e Importe ({0})", this.Importe.ToString("c"));
            if (Clave.HasValue && Clave.Value == ClaveCalculoConceptoSalarial.FormulaAplicadaAUnidades)
                sb.AppendFormat(" y fórmula ({0})", this.Formula.Safe());

            // Descripcion is a base class member; this assignment is the only place the summary is
            // written.
            Descripcion = sb.ToString();
        }

        public string ConceptoDescripcion
        {
            get
            {
                // Each branch returns an empty string rather than null when its source is missing,
                // so bound text fields stay blank.
                if (this.Tipo == TipoConceptoSalarialEnum.Bases)
                {
                    return !this.ConceptoBase.HasValue ? string.Empty : ResourceProviderFactory.TranslateLabel("TipoConceptoBasesEnum" + ConceptoBase);
                }
                else if (this.Tipo == TipoConceptoSalarialEnum.PagasExtra)
                {
                    return this.PagaExtra == null ? string.Empty : this.PagaExtra.ToString();
                }
                else
                {
                    return this.Concepto == null ? string.Empty : this.Concepto.ToString();
                }
            }
            
        }

        public override string ToString()
        {
            // Produces the translated type label followed by month and year, so Mes 3 and Anyo 5
            // give "label - 3/5".
            return string.Format("{0} - {1}/{2}", ResourceProviderFactory.TranslateLabel(Tipo.ToString()),
                this.Mes, this.Anyo);
        }          
    }
}
