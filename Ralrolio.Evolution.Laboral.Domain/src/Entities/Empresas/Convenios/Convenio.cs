/*
 * Models an agreement as a serializable, validatable entity holding publication, application,
 * review and expiry dates, leave-day and overtime counts, annual hours and days, links to a Social
 * Security agreement, a formula and a document, and lists of salary concepts, IT guarantees, extra
 * payments and categories. The With, Add and Change methods each set a value and return the same
 * instance, so calls can be chained. IsVigente is a stored flag that is refreshed only when
 * CalculateVigenciaConvenio runs, which ChangePeriodoCambioAntiguedad does; the date setters leave
 * it as it was. Validation is handed to ConvenioValidation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Validation.Empresas;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public abstract class Convenio : ValidatableEntity
    {
        /// <summary>
        /// Starts every collection empty so the Add methods can append at once; AddConceptoSalarial
        /// in particular adds without creating the list.
        /// </summary>
        protected internal Convenio()
        {
            PagasExtra = new List<PagaExtra>();
            ConceptosSalariales = new List<ConceptoSalarialConvenio>();
            GarantiasIt = new List<GarantiaIT>();
            Categorias = new List<Categoria>();
        }

        [DomainSignature, Clonable]
        [DataMember]
        public string Codigo { get; set; }

        public bool EsOriginal { get; set; }

        [DataMember]
        public string Anyo { get; set; }

        [DataMember]
        public string Descripcion { get; set; }

        [DataMember]
        public DateTime? FechaPublicacion { get; set; }

        [DataMember]
        public DateTime? FechaEntradaVigor { get; set; }

        [DataMember]
        public DateTime? FechaAplicacion { get; set; }

        [DataMember]
        public DateTime? FechaRevision { get; set; }

        [DataMember]
        public DateTime? FechaCaducidad { get; set; }

        /// <summary>
        /// Not computed on read: it keeps whatever the last CalculateVigenciaConvenio call or a
        /// direct set stored, so it can lag behind the dates.
        /// </summary>
        [DataMember]
        public bool IsVigente { get; set; }

        [ExplicitExpansion, Clonable]
        [DataMember]
        public virtual ConvenioSeguridadSocial ConvenioSeguridadSocial { get; set; }

        [DataMember]
        public string Boletin { get; set; }

        [DataMember]
        public string AmbitoAplicacion { get; set; }

        [DataMember]
        public PeriodoCambioAntiguedad? PeriodoCambioAntiguedad { get; set; }

        [DataMember]
        public int DiasPorMatrimonio { get; set; }

        [DataMember]
        public int DiasPorHijo { get; set; }

        [DataMember]
        public int DiasEnfermedadFamiliarPrimerGrado { get; set; }

        [DataMember]
        public int DiasDefuncionFamiliarPrimerGrado { get; set; }

        [DataMember]
        public int DiasEnfermedadFamiliarSegundoGrado { get; set; }

        [DataMember]
        public int DiasDefuncionFamiliarSegundoGrado { get; set; }

        [DataMember]
        public int DiasCambioDomicilio { get; set; }

        [DataMember]
        public int MesesExcedencia { get; set; }

        [DataMember]
        public int DiasVacaciones { get; set; }

        [DataMember]
        public int HorasExtraNormalesTipo1 { get; set; }

        [DataMember]
        public int HorasExtraNormalesTipo2 { get; set; }

        [DataMember]
        public int HorasExtraEstructuralesTipo1 { get; set; }

        [DataMember]
        public int HorasExtraEstructuralesTipo2 { get; set; }

        [DataMember]
        public int HorasTrabajoAnyo { get; set; }

        [DataMember]
        public int DiasTrabajoAnyo { get; set; }

        [ExplicitExpansion]
        [DataMember]
        public virtual Core.Domain.Entities.File Documento { get; set; }

        [DataMember]
        public string Observaciones { get; set; }

        [DataMember]
        public virtual Formula FormulaImporteBrutoTeoricoAnual { get; set; }

        [DataMember]
        public TipoDiaVacaciones? TipoDiaVacaciones { get; set; }

        /// <summary>
        /// Concepto de las aportaciones a mutualidades de previsión social.
        /// </summary>
        [DataMember]
        public virtual ConceptoSalarialConvenio ConceptoAportacionesMutualidadesPrevisionSocial { get; set; }

        /// <summary>
        /// Concepto de las detracciones por derechos pasivos o mutualidades.
        /// </summary>
        [DataMember]
        public virtual ConceptoSalarialConvenio ConceptoDetraccionesDerechosPasivosMutualidades { get; set; }

        [ExplicitExpansion]
        [DataMember]
        public virtual IList<ConceptoSalarialConvenio> ConceptosSalariales { get; protected set; }

        [ExplicitExpansion]
        [DataMember]
        public virtual IList<GarantiaIT> GarantiasIt { get; set; }

        [ExplicitExpansion]
        [DataMember]
        public virtual IList<PagaExtra> PagasExtra { get; protected set; }

        [ExplicitExpansion]
        [DataMember]
        public virtual IList<Categoria> Categorias { get; set; }

        /// <summary>
        /// Asks ConvenioVigenciaCalculator, which picks a rule from PeriodoCambioAntiguedad; with
        /// no period, or one it has no rule for, the flag becomes true whatever the dates.
        /// </summary>
        public void CalculateVigenciaConvenio()
        {
            IsVigente = ConvenioVigenciaCalculator.IsVigente(this);
        }

        public Convenio WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }

        public Convenio WithAnyo(string anyo)
        {
            Anyo = anyo;
            return this;
        }

        public Convenio WithFechaAplicacion(DateTime fechaAplicacion)
        {
            FechaAplicacion = fechaAplicacion;
            return this;
        }

        public Convenio WithFechaPublicacion(DateTime fechaPublicacion)
        {
            FechaPublicacion = fechaPublicacion;
            return this;
        }

        /// <summary>
        /// The check runs before the assignment, so ConvenioSeguridadSocial is only replaced once
        /// it returns.
        /// </summary>
        public Convenio WithConvenioSeguridadSocial(ConvenioSeguridadSocial convenioSeguridadSocial)
        {
            CheckNotNewAggregateAssignation(convenioSeguridadSocial);
            ConvenioSeguridadSocial = convenioSeguridadSocial;
            return this;
        }

        /// <summary>
        /// As with ConvenioSeguridadSocial, the formula is assigned only after
        /// CheckNotNewAggregateAssignation returns.
        /// </summary>
        public Convenio WithFormulaImporteBrutoTeoricoAnual(Formula formulaImporteBrutoTeoricoAnual)
        {
            CheckNotNewAggregateAssignation(formulaImporteBrutoTeoricoAnual);
            FormulaImporteBrutoTeoricoAnual = formulaImporteBrutoTeoricoAnual;
            return this;
        }

        /// <summary>
        /// Accepts null, which clears the concept; no check is made on the value.
        /// </summary>
        public Convenio WithConceptoAportacionesMutualidadesPrevisionSocial(ConceptoSalarialConvenio concepto)
        {
            ConceptoAportacionesMutualidadesPrevisionSocial = concepto;
            return this;
        }

        public Convenio WithConceptoDetraccionesDerechosPasivosMutualidades(ConceptoSalarialConvenio concepto)
        {
            ConceptoDetraccionesDerechosPasivosMutualidades = concepto;
            return this;
        }

        /// <summary>
        /// Recalculates IsVigente straight away because the period decides which rule applies; for
        /// example, MesVencimiento makes the flag depend on FechaAplicacion and FechaCaducidad,
        /// while null makes it true.
        /// </summary>
        public Convenio ChangePeriodoCambioAntiguedad(PeriodoCambioAntiguedad? periodoCambioAntiguedad)
        {
            PeriodoCambioAntiguedad = periodoCambioAntiguedad;
            CalculateVigenciaConvenio();
            return this;
        }

        /// <summary>
        /// Unlike the concept setters, a null document is rejected with ArgumentNullException.
        /// </summary>
        public Convenio WithDocumento(Core.Domain.Entities.File documento)
        {
            if (documento == null) throw new ArgumentNullException("documento");
            Documento = documento;
            return this;
        }

        /// <summary>
        /// Marks the concept as not a master one (EsMaestro false) before storing it; nothing
        /// checks for duplicates, so the same instance can be added twice.
        /// </summary>
        public Convenio AddConceptoSalarial(ConceptoSalarialConvenio conceptoSalarial)
        {
            if (conceptoSalarial == null) throw new ArgumentNullException("conceptoSalarial");
            conceptoSalarial.EsMaestro = false;
            ConceptosSalariales.Add(conceptoSalarial);
            return this;
        }

        /// <summary>
        /// Recreates the list if the public setter left it null, then appends.
        /// </summary>
        public Convenio AddGarantiaIt(GarantiaIT garantiaIt)
        {
            if (garantiaIt == null) throw new ArgumentNullException("garantiaIt");
            if (GarantiasIt == null) GarantiasIt = new List<GarantiaIT>();
            GarantiasIt.Add(garantiaIt);
            return this;
        }

        /// <summary>
        /// The list is recreated if it is null before appending, as in AddGarantiaIt.
        /// </summary>
        public Convenio AddPagaExtra(PagaExtra pagaExtra)
        {
            if (pagaExtra == null) throw new ArgumentNullException("pagaExtra");
            if (PagasExtra == null) PagasExtra = new List<PagaExtra>();
            PagasExtra.Add(pagaExtra);
            return this;
        }

        /// <summary>
        /// A null argument is ignored and the current list stays; otherwise the given list object
        /// itself becomes the collection, so later changes made through the caller's reference show
        /// here too.
        /// </summary>
        public Convenio WithPagasExtras(IList<PagaExtra> pagas)
        {
            if (pagas != null) PagasExtra = pagas;
            return this;
        }

        /// <summary>
        /// Same lazy creation as AddGarantiaIt; duplicates are allowed.
        /// </summary>
        public Convenio AddCategoria(Categoria categoria)
        {
            if (categoria == null) throw new ArgumentNullException("categoria");
            if (Categorias == null) Categorias = new List<Categoria>();
            Categorias.Add(categoria);
            return this;
        }

        public override InternalValidationResult Validate()
        {
            return new ConvenioValidation().Validate(this);
        }

        /// <summary>
        /// Passes the rule set name to DefaultValidators together with a new ConvenioValidation;
        /// Validate() calls the validator directly with no rule set.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ConvenioValidation(), this, ruleSet);
        }

        /// <summary>
        /// Gives "Codigo - Descripcion", for example "0801 - Oficinas"; a null part formats as
        /// empty text, as in " - Oficinas".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
