/*
 * Models a contract by code and description, linked to TipoContrato, JornadaContrato,
 * ModalidadContrato and CaracterContrato entities, plus a collection of assigned clauses. Its main
 * calculation picks the unemployment contribution percentage from a BaseCotizacion. It looks first
 * at contract type and modality, then at Jornada, and for DuracionDeterminada and Temporal
 * contracts at whether a ParticularidadesCalculator built from an optional Ficha reports a
 * particularity. The four linked entities are set only through fluent Assign methods. Clauses go
 * through AddClausula, which rejects a clause whose assigned clause Id is already present.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    [DataContract]
    public class Contrato : ValidatableEntity
    {
        /// <summary>
        /// </summary>
        protected internal Contrato()
        {
            // Starts with an empty collection so AddClausula does not throw on a newly built
            // contract.
            Clausulas = new ObservableCollection<ClausulaAsignadaContrato>();
        }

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
        public String RealDecreto { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public String Observaciones { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public virtual ObservableCollection<ClausulaAsignadaContrato> Clausulas { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean TiempCompleto { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean TiempoParcial { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [Clonable]
        public virtual TipoContrato Tipo { get; protected set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [Clonable]
        public virtual JornadaContrato Jornada { get; protected set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [Clonable]
        public virtual ModalidadContrato Modalidad { get; protected set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [Clonable]
        public virtual CaracterContrato Caracter { get; protected set; }

        /// <summary>
        /// The unemployment situation of the worker this contract of a centre is meant for.
        /// </summary>
        [DataMember]
        public TipoSituacionDesempleoContratacion? ClaseContrato { get; set; }

        /// <summary>
        /// </summary>
        /// <param name="porcentajes"></param>
        /// <param name="ficha"></param>
        /// <returns></returns>
        public Decimal PorcentajeDesempleoTrabajador(BaseCotizacion porcentajes, Ficha ficha = null)
        {
            // Follows the same decision path as PorcentajeDesempleoEmpresa but returns the
            // ...Trabajador member of the selected percentage pair.
            return this.PorcentajeDesempleo(porcentajes, true, ficha);
        }

        /// <summary>
        /// </summary>
        /// <param name="porcentajes"></param>
        /// <param name="ficha"></param>
        /// <returns></returns>
        public Decimal PorcentajeDesempleoEmpresa(BaseCotizacion porcentajes, Ficha ficha = null)
        {
            // Returns the ...Empresa member of whichever pair PorcentajeDesempleo selects; without
            // a ficha no particularity can apply.
            return this.PorcentajeDesempleo(porcentajes, false, ficha);
        }
        /// <summary>
        /// Checks run in order and the first match returns; Tipo and porcentajes are required up
        /// front, but Jornada is only required once the Indefinido and listed-modality cases have
        /// been ruled out.
        /// </summary>
        private decimal PorcentajeDesempleo(BaseCotizacion porcentajes, bool trabajador, Ficha ficha = null)
        {
            if (Tipo == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("TipoContratoNoNull"));
            }
            if (porcentajes == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoPuedeCalcularPorcentaje"));
            }
            // Indefinido contracts take the indefinite rate whatever their Jornada, Modalidad or
            // ficha.
            if (Tipo.Value == TipoContratoEnum.Indefinido)
            {
                return (trabajador) ? porcentajes.DesempleoContratosIndefinidosTrabajador : porcentajes.DesempleoContratosIndefinidosEmpresa;
            }
            // The Tipo test is already known to be true here; a null Modalidad simply moves on to
            // the Jornada-based rules.
            if (Tipo.Value != TipoContratoEnum.Indefinido && Modalidad != null)
            {
                // Any of these six modalities takes the indefinite rate even on a non-indefinite
                // type, for example a DuracionDeterminada contract with modality Practicas returns
                // the DesempleoContratosIndefinidos pair.
                if (Modalidad.Value == ModalidadContratoEnum.Interinidad || Modalidad.Value == ModalidadContratoEnum.Practicas || Modalidad.Value == ModalidadContratoEnum.FormacionAprendizaje || Modalidad.Value == ModalidadContratoEnum.PersonasConDiscapacidad || Modalidad.Value == ModalidadContratoEnum.Relevo || Modalidad.Value == ModalidadContratoEnum.Insercion)
                {
                    return (trabajador) ? porcentajes.DesempleoContratosIndefinidosTrabajador : porcentajes.DesempleoContratosIndefinidosEmpresa;
                }
            }

            // Reached only for non-indefinite contracts outside those modalities, so a missing
            // Jornada throws here even for DuracionDeterminada, which does not read Jornada
            // further on.
            if (Jornada == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEvaluarPorcentajeSiJornadaNullContratoNoIndefinido"));
            }

            // The calculator stays null without a ficha, and every branch below then falls back to
            // the indefinite rate.
            ParticularidadesCalculator particularidadesCalculator = null;
            if (ficha != null)
            {
                particularidadesCalculator = new ParticularidadesCalculator(ficha);
            }

            // DuracionDeterminada contracts ignore Jornada; only the full-time particularity
            // switches them to the DuracionDeterminadaTiempoCompleto pair.
            if (Tipo.Value == TipoContratoEnum.DuracionDeterminada)
            {
                if(particularidadesCalculator == null || !particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorCotizacionDesempleoTiempoCompleto))
                {
                    return (trabajador) ? porcentajes.DesempleoContratosIndefinidosTrabajador : porcentajes.DesempleoContratosIndefinidosEmpresa;
                }
                else
                {
                    return (trabajador) ? porcentajes.DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador : porcentajes.DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa;
                }
            }

            // Temporal contracts with any Jornada other than Parcial use the same full-time
            // particularity check as DuracionDeterminada.
            if (Tipo.Value == TipoContratoEnum.Temporal && Jornada.Value != JornadaContratoEnum.Parcial)
            {
                if(particularidadesCalculator == null || !particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorCotizacionDesempleoTiempoCompleto))
                {
                    return (trabajador) ? porcentajes.DesempleoContratosIndefinidosTrabajador : porcentajes.DesempleoContratosIndefinidosEmpresa;
                }
                else
                {
                    return (trabajador) ? porcentajes.DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador : porcentajes.DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa;
                }
            }

            // Part-time Temporal contracts check the part-time particularity instead; for example
            // Temporal, Parcial and a ficha with that particularity give
            // DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador for the worker.
            if (Tipo.Value == TipoContratoEnum.Temporal && Jornada.Value == JornadaContratoEnum.Parcial)
            {
                if(particularidadesCalculator == null || !particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorCotizacionDesempleoTiempoParcial))
                {
                    return (trabajador) ? porcentajes.DesempleoContratosIndefinidosTrabajador : porcentajes.DesempleoContratosIndefinidosEmpresa;
                }
                else
                {
                    return (trabajador) ? porcentajes.DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador : porcentajes.DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa;
                }
            }
            // Any TipoContratoEnum value not handled above ends here with a translated error
            // instead of a default rate.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEncuentraPorcentajeDesempleo"));
        }

        /// <summary>
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public Contrato AssignTipoContrato(TipoContrato tipo)
        {
            // Tipo has a protected setter, so this is the public way to set it; null is accepted
            // but makes PorcentajeDesempleo throw.
            Tipo = tipo;
            return this;
        }

        /// <summary>
        /// </summary>
        /// <param name="jornada"></param>
        /// <returns></returns>
        public Contrato AssignJornadaContrato(JornadaContrato jornada)
        {
            // Null is accepted; PorcentajeDesempleo only needs Jornada for non-indefinite
            // contracts outside the listed modalities.
            Jornada = jornada;
            return this;
        }

        /// <summary>
        /// </summary>
        /// <param name="modalidad"></param>
        /// <returns></returns>
        public Contrato AssignModalidadContrato(ModalidadContrato modalidad)
        {
            // Null is accepted and makes PorcentajeDesempleo skip the modality rule.
            Modalidad = modalidad;
            return this;
        }

        /// <summary>
        /// </summary>
        /// <param name="caracter"></param>
        /// <returns></returns>
        public Contrato AssignCaracterContrato(CaracterContrato caracter)
        {
            // Returns this so the Assign calls can be chained, for example
            // contrato.AssignTipoContrato(t).AssignCaracterContrato(c).
            Caracter = caracter;
            return this;
        }

        /// <summary>
        /// </summary>
        /// <param name="clausulaContrato"></param>
        /// <returns></returns>
        public Contrato AddClausula(ClausulaAsignadaContrato clausulaContrato)
        {
            // Clausulas has a public setter, so it can be null even though the constructor fills
            // it.
            if (Clausulas == null)
            {
                throw new ArgumentNullException("clausulas");
            }
            // Duplicates are found by ClausulaAsignada.Id; clauses whose ClausulaAsignada is null
            // never count as duplicates, so several of them can be added.
            if (Clausulas.Any(x => clausulaContrato.ClausulaAsignada != null && x.ClausulaAsignada != null && x.ClausulaAsignada.Id == clausulaContrato.ClausulaAsignada.Id))
            {
                throw new BonificacionAlreadyAddedException(clausulaContrato.ClausulaAsignada.Id);
            }

            Clausulas.Add(clausulaContrato);
            return this;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Codigo 401 with Descripcion "Obra" gives "401 - Obra", formatted with the current
            // culture.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // Runs ContratoValidation with a fresh validator on each call.
            var validator = new ContratoValidation();
            return validator.Validate(this);
        }

        /// <summary>
        /// </summary>
        /// <param name="ruleSet"></param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Contrato>(new ContratoValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// Scalar fields are copied. Clausulas and the four linked entities are assigned by
        /// reference, so the clone shares the same collection and entity instances. Id and
        /// ClaseContrato are not set on the clone.
        /// </summary>
        internal Contrato Clone()
        {
            var clone = new Contrato()
            {
                Codigo = this.Codigo,
                Descripcion = this.Descripcion,
                RealDecreto = this.RealDecreto,
                Observaciones = this.Observaciones,
                Clausulas = this.Clausulas,
                TiempCompleto = this.TiempCompleto,
                TiempoParcial = this.TiempoParcial,
                Tipo = this.Tipo,
                Jornada = this.Jornada,
                Modalidad = this.Modalidad,
                Caracter = this.Caracter
            };
            return clone;
        }
    }
}
