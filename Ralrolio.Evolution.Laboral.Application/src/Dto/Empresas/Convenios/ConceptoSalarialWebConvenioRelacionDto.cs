/*
 * Links an external web salary concept, given by CodigoWebExterno and DescripcionWebExterno, to a
 * local concept (Concepto), a calculation key (Clave) and an optional NumMensualidades, with an
 * IsSelected flag. IsSelected starts true. Concepto, Clave, NumMensualidades and IsSelected raise
 * a change notification only when the new value differs from the stored one. The plain
 * auto-properties, including Tipo, never raise one. IsPaga and IsVacacionesNoDisfrutadas are
 * worked out from Concepto.Codigo on each read.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class ConceptoSalarialWebConvenioRelacionDto : BaseDto
    {
        private Maestros.ConceptoSalarialListDto concepto;
        private ClaveCalculoConceptoSalarial clave;
        private int? numMensualidades;
        private bool isSelected;

        public ConceptoSalarialWebConvenioRelacionDto()
        {
            // The field starts false, so assigning true through the property counts as a change
            // and raises the "IsSelected" notification once, during construction.
            IsSelected = true;
        }

        public Int32 CodigoWebExterno { get; set; }
        public String DescripcionWebExterno { get; set; }

        public Maestros.ConceptoSalarialListDto Concepto
        {
            get
            {
                return concepto;
            }
            set
            {
                // Static object.Equals is used here: null against null counts as unchanged, and
                // otherwise the type's own Equals decides. Assigning the same instance again
                // raises nothing.
                if (!Equals(value, concepto))
                {
                    concepto = value;
                    this.NotifyOfPropertyChange("Concepto");
                }
            }
        }

        public ClaveCalculoConceptoSalarial Clave
        {
            get
            {
                return clave;
            }
            set
            {
                if (value != clave)
                {
                    clave = value;
                    this.NotifyOfPropertyChange("Clave");
                }
            }
        }

        public int? NumMensualidades
        {
            get
            {
                return numMensualidades.ValueOrNull();
            }
            set
            {
                if (value != numMensualidades)
                {
                    numMensualidades = value;
                    this.NotifyOfPropertyChange("NumMensualidades");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    this.NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        public String Tipo { get; set; }
        /// <summary>
        /// True only when Concepto is not null and its Codigo equals one of seven Paga members cast
        /// to int. For example, a Codigo matching (int)Paga.IncentivoPorProduccion gives true, and
        /// a null Concepto gives false. Changing Concepto notifies only "Concepto", never "IsPaga".
        /// </summary>
        public Boolean IsPaga { get { return Concepto != null && (Concepto.Codigo == (int)Paga.PagaHidenEnTablaRetributivaDirectaONoDirecta || Concepto.Codigo == (int)Paga.IncentivoPorProduccion || Concepto.Codigo == (int)Paga.IndemnizacionPorJubilacion || Concepto.Codigo == (int)Paga.JubilacionAnticipada || Concepto.Codigo == (int)Paga.JubilacionSinAnticipar || Concepto.Codigo == (int)Paga.JubilacionParcialOPrejubilacion || Concepto.Codigo == (int)Paga.PlusRiesgoYConsecuAccidentesIT); } }
        /// <summary>
        /// Like IsPaga, but it tests a single Paga member and is false when Concepto is null. It
        /// raises no notification of its own.
        /// </summary>
        public Boolean IsVacacionesNoDisfrutadas { get { return Concepto != null && Concepto.Codigo == (int)Paga.VacacionesNoDisfrutadasAnioNatural; } }
    }
}
