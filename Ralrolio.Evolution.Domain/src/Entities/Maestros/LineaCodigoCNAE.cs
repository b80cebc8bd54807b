/*
 * Represents one line of a CNAE code, which carries a list of yearly IT and IMS percentages.
 * Entries are added and removed only through AddPorcentajeCNAE and RemovePorcentajeCNAE. Adding
 * requires a valid entry whose year is not already present, which keeps at most one entry per
 * year. PorcentajeIT and PorcentajeIMS look up the entry for the year of a given date and fall
 * back to 0 when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class LineaCodigoCNAE : ValidatableEntity
    {
        /// <summary>
        /// Created empty by the constructor. The property getter recreates it if it has been set to
        /// null.
        /// </summary>
        IList<PorcentajeCNAE> porcentajesCnae;

        int _LineaId;
        string _Codigo;
        string _Descripcion;
        CodigoCNAE _CodigoCnae;

        protected internal LineaCodigoCNAE()
        {
            porcentajesCnae = new List<PorcentajeCNAE>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the percentage list exists before Id
        /// is assigned.
        /// </summary>
        protected internal LineaCodigoCNAE(int id) : this()
        {
            Id = id;
        }

        public int LineaId
        {
            get { return _LineaId; }
            set { _LineaId = value; }
        }

        [DomainSignature]
        public string Codigo
        {
            get { return _Codigo; }
            set { _Codigo = value; }
        }

        public string Descripcion
        {
            get { return _Descripcion; }
            set { _Descripcion = value; }
        }

        /// <summary>
        /// Lazily replaces a null list with an empty one, so reading the property never yields
        /// null.
        /// </summary>
        public virtual IList<PorcentajeCNAE> PorcentajesCNAE
        {
            get
            {
                if (porcentajesCnae == null) porcentajesCnae = new List<PorcentajeCNAE>();
                return porcentajesCnae;
            }
            set { porcentajesCnae = value; }
        }

        public virtual CodigoCNAE CodigoCnae
        {
            get { return _CodigoCnae; }
            set { _CodigoCnae = value; }
        }

        /// <summary>
        /// Matches on year only: a date of 30 June 2015 selects the entry whose Anyo is 2015. If
        /// several entries share a year, the first one in the list wins.
        /// </summary>
        PorcentajeCNAE GetPorcentaje(DateTime fecha)
        {
            var porcentajesCNAE = PorcentajesCNAE;
            if (porcentajesCNAE == null)
            {
                return null;
            }

            return porcentajesCNAE.FirstOrDefault(x => x.Anyo == fecha.Year);
        }

        

        /// <summary>
        /// Returns 0 when no entry exists for the date's year, so a missing year looks the same as
        /// a zero rate.
        /// </summary>
        public decimal PorcentajeIT(DateTime fecha)
        {
            var porcentaje = GetPorcentaje(fecha);
            if (porcentaje == null)
            {
                return 0;
            }

            return porcentaje.PorcentajeIT;
        }

        /// <summary>
        /// Uses the same year lookup as PorcentajeIT, with the same fallback to 0 when nothing
        /// matches.
        /// </summary>
        public decimal PorcentajeIMS(DateTime fecha)
        {
            var porcentaje = GetPorcentaje(fecha);
            if (porcentaje == null)
            {
                return 0;
            }

            return porcentaje.PorcentajeIMS;
        }

        /// <summary>
        /// Checks run in order: null throws ArgumentNullException, a failed Validate throws
        /// ValidationException, and then the same instance or the same Anyo already present throws
        /// InvalidOperationException. For example, adding a second 2015 entry fails even if its
        /// percentages differ.
        /// </summary>
        public void AddPorcentajeCNAE(PorcentajeCNAE porcentajeCnae)
        {
            if (porcentajeCnae == null) throw new ArgumentNullException("porcentajeCnae");
            if (!porcentajeCnae.Validate().IsValid) throw new ValidationException("porcentajeCnae is invalid");

            // When the field is null, a new list holding only this entry is created, so the
            // duplicate checks are not needed.
            if (porcentajesCnae == null) porcentajesCnae = new List<PorcentajeCNAE> { porcentajeCnae };
            else
            {
                if (porcentajesCnae.Contains(porcentajeCnae))
                {
                    throw new InvalidOperationException("LineaCodigoCNAE already contains porcentaje");
                }

                if (porcentajesCnae.ToList().Exists(x => x.Anyo == porcentajeCnae.Anyo))
                {
                    throw new InvalidOperationException(
                        string.Format("LineaCodigoCNAE already contains {0} porcentaje", porcentajeCnae.Anyo));
                }

                porcentajesCnae.Add(porcentajeCnae);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null and InvalidOperationException when the entry is
        /// not in the list, so removing an entry twice fails on the second call.
        /// </summary>
        public void RemovePorcentajeCNAE(PorcentajeCNAE porcentajeCnae)
        {
            if (porcentajeCnae == null) throw new ArgumentNullException("porcentajeCnae");
            if (!porcentajesCnae.Contains(porcentajeCnae)) throw new InvalidOperationException("LineaCodigoCNAE does not contain porcentaje");

            porcentajesCnae.Remove(porcentajeCnae);
        }

        /// <summary>
        /// Sets LineaId and returns the same instance, so it can be chained after construction.
        /// </summary>
        public LineaCodigoCNAE WithLineaIdentifier(int identifier)
        {
            LineaId = identifier;
            return this;
        }

        public override InternalValidationResult Validate()
        {
            return new LineaCodigoCNAEValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<LineaCodigoCNAE>(new LineaCodigoCNAEValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// Shows only the code, for example "Código C.N.A.E. - 0111".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Código C.N.A.E. - {0}", Codigo);
        }
    }
}
