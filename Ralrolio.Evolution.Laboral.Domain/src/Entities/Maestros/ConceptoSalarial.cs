/*
 * Describes a salary concept identified by an integer Codigo, with a large set of serialized flags
 * and one calculation switch for each of the twelve months. Nullable booleans let each flag stay
 * unset, and EsHoraExtra treats unset as false. Five private fields hold per-instance working
 * state: include, exclude, cuenta convenio, absorption and an increment percentage. They are
 * written through public setters and read back through getters, most of them internal. A companion
 * comparer treats two concepts as equal when their Codigo matches, whatever their Id or other
 * fields hold.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    [DataContract]
    public class ConceptoSalarial : ValidatableEntity
    {
        /// <summary>
        /// These working flags have no DataMember attribute and no DomainSignature, so the data
        /// contract leaves them out and they take no part in the domain signature; they only change
        /// through the Set methods below.
        /// </summary>
        private bool incluir;
        private bool excluir;
        /// <summary>
        /// Null means no increment percentage has been set; GetPorcentajeIncremento hands it back
        /// unchanged.
        /// </summary>
        private decimal? porcentajeIncremento;
        private bool cuentaConvenio;
        private bool absorcion;
        /// <summary>
        /// 
        /// </summary>
        protected internal ConceptoSalarial()
        {
        }


        /// <summary>
        /// </summary>
        [DomainSignature]
        public Boolean EsMaestro { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [DomainSignature]
        [Clonable]
        public Int32 Codigo { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public String Descripcion { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public String DescripcionReducida { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean Fijo { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? Especial { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? ContigenciasComunes { get; set; }
        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? ContingenciasProfesionales { get; set; }
        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? HorasExtraNormales { get; set; }
        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? HorasExtraEstructurales { get; set; }
        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? PagoEnEspecie { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? TributaIRPF { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [Obsolete]
        public Boolean? TributaIRPFEnEspecie { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? AfectaAsuntosPropios { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? AfectaIndemnizacion { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? AfectaDiasVacaciones { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Int32? NumMesesCalculoPagasExtraVacaciones { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? EsDescuento { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalculoSegundoRecibo { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? EspeciesLiquidas { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? ConceptoInformativo { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? VariableIRPF { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? ExcluidoReduccionSalarial { get; set; }

        /// <summary>
        /// </summary>
        [Clonable]
        [DataMember]
        public virtual SubClavePercepcionIrpf OtrasRetribucionesClaveL { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? AportacionesEmpresaFondosPensiones { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? ReduccionesIrregularidad { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? DietaPernoctacionEspaña { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? DietaSinPernoctacionEspaña { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? DietaPernoctacionExtranjero { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? DietaSinPernoctacionExtranjero { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? Kilometraje { get; set; }

        /// <summary>
        /// </summary>
        [Clonable]
        [DataMember]
        public virtual ConceptoCRA ConceptoCRA { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes01 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes02 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes03 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes04 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes05 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes06 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes07 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes08 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes09 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes10 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes11 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean? CalcularMes12 { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean ComplementoSalarial { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean ComplementoNoSalarial { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean PlanPensiones { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean NoImprimible { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public String CodAppExt { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean MesVencido { get; set; }

        /// <summary>
        /// </summary>
        public Boolean IsConceptoProrrata { get { return new HashSet<Int32> { 331, 332, 333, 334, 335, 336, 337 }.Contains(Codigo); } }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean Variable { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public bool AsesorDESK { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public ImporteUnidadEnum ImporteUnidad { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // Runs ConceptoSalarialValidation with no rule set selected, building a fresh
            // validator on each call.
            var validator = new ConceptoSalarialValidation();
            return validator.Validate(this);
        }

        /// <summary>
        /// </summary>
        /// <param name="ruleSet"></param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            // Limits validation to the named rule set by going through DefaultValidators with the
            // same validator type.
            return DefaultValidators.Validate<ConceptoSalarial>(new ConceptoSalarialValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public Boolean EsHoraExtra()
        {
            // A null flag counts as false, so a concept with both flags unset is not overtime; one
            // true flag is enough, for example HorasExtraNormales true with
            // HorasExtraEstructurales null returns true.
            return (HorasExtraEstructurales.HasValue && HorasExtraEstructurales.Value) || (HorasExtraNormales.HasValue && HorasExtraNormales.Value);
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // No format provider is passed, so the current culture applies; Codigo 15 with
            // Descripcion "Base" gives "15 - Base", and because Codigo is an int the code part is
            // never empty.
            return String.Format("{0} - {1}", Codigo, Descripcion);
        }

        /// <summary>
        /// Marks this instance for inclusion; the flag lives only in memory on this object and is
        /// read back through IsIncluded.
        /// </summary>
        public void Setincluir(bool value)
        {
            this.incluir = value;
        }

        /// <summary>
        /// Read back through IsExcluded; it is stored apart from the include flag, and setting one
        /// leaves the other unchanged.
        /// </summary>
        public void SetExcluir(bool value)
        {
            this.excluir = value;
        }

        /// <summary>
        /// Stores the flag that the public IsCuentaConvenio returns.
        /// </summary>
        public void SetCuentaConvenio(bool value)
        {
            this.cuentaConvenio = value;
        }

        /// <summary>
        /// Stores the flag that IsAbsorcion returns to code in the same assembly.
        /// </summary>
        public void SetAbsorcion(bool value)
        {
            this.absorcion = value;
        }

        /// <summary>
        /// Internal, so only code in this assembly can read the inclusion flag, although any caller
        /// can set it.
        /// </summary>
        internal bool IsIncluded()
        {
            return this.incluir;
        }

        /// <summary>
        /// Returns false until SetExcluir(true) is called on this instance.
        /// </summary>
        internal bool IsExcluded()
        {
            return this.excluir;
        }
        
        /// <summary>
        /// Unlike the other getters of the working state, this one is public.
        /// </summary>
        public bool IsCuentaConvenio()
        {
            return this.cuentaConvenio;
        }

        /// <summary>
        /// Returns false until SetAbsorcion(true) is called, because an unset bool field defaults
        /// to false.
        /// </summary>
        internal bool IsAbsorcion()
        {
            return this.absorcion;
        }

        /// <summary>
        /// Accepts null, which clears a percentage stored earlier.
        /// </summary>
        public void SetPorcentajeIncremento(decimal? value)
        {
            this.porcentajeIncremento = value;
        }

        /// <summary>
        /// Returns null when no percentage has been set on this instance.
        /// </summary>
        internal decimal? GetPorcentajeIncremento()
        {
            return this.porcentajeIncremento;
        }
    }

    /// <summary>
    /// </summary>
    public class ConceptoSalarialComparer : IEqualityComparer<ConceptoSalarial>
    {
        /// <summary>
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public Boolean Equals(ConceptoSalarial x, ConceptoSalarial y)
        {
            // Equality rests only on Codigo, so two concepts with different Id or Descripcion but
            // the same code count as one, for example when they are collected in a HashSet or
            // passed to Distinct with this comparer.
            return x.Codigo.Equals(y.Codigo);
        }

        /// <summary>
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetHashCode(ConceptoSalarial obj)
        {
            // A null concept hashes to -1 rather than throwing; non-null concepts hash by Codigo,
            // so equal codes give equal hashes, as Equals needs.
            if (obj != null)
            {
                // Int32.GetHashCode returns the value itself, so Codigo 42 hashes to 42.
                return obj.Codigo.GetHashCode();
            }
            return -1;
        }
    }
}
