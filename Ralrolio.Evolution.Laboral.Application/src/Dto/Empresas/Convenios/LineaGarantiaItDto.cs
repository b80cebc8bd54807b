/*
 * One line of a guarantee: a day range from DelDia to AlDia, an optional month and concept, and an
 * amount given either as a fixed Importe, as a Porcentaje or through a Formula. Its TipoImporte is
 * set by GarantiaItDto whenever the parent's type changes, and it drives IsFormula, which in turn
 * makes Formula required. Each setter returns early on an equal value and otherwise raises a
 * property-change notification, so bound views refresh only on real changes.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(LineaGarantiaIt))]
    public class LineaGarantiaItDto : BaseDto
    {
        private int? conceptoPagasGarantiasId;
        private int delDia;
        private int alDia;
        private int? mes;
        private double importe;
        private double porcentaje;
        private TipoImporte? tipoImporte;
        private FormulaDto formula;

        public int? ConceptoPagasGarantiasId
        {
            get { return conceptoPagasGarantiasId; }
            set
            {
                if (value == conceptoPagasGarantiasId)
                    return;

                conceptoPagasGarantiasId = value;
                NotifyOfPropertyChange("ConceptoPagasGarantiasId");
            }
        }

        public int DelDia
        {
            get { return delDia; }
            set
            {
                if (value == delDia)
                    return;
                delDia = value;
                NotifyOfPropertyChange("DelDia");
            }
        }

        public int AlDia
        {
            get { return alDia; }
            set
            {
                if (value == alDia)
                    return;
                alDia = value;
                NotifyOfPropertyChange("AlDia");
            }
        }

        public int? Mes
        {
            get { return mes; }
            set
            {
                if (value != mes)
                {
                    mes = value;
                    NotifyOfPropertyChange("Mes");
                }
            }
        }

        /// <summary>
        /// The requirement applies when Porcentaje equals 0 and reports under the
        /// ImporteYPorcentajeExclusivo message; the mirror attribute on Porcentaje applies when
        /// Importe equals 0.
        /// </summary>
        [RequiredIfPropertyEqualsTo("Porcentaje", 0, ErrorMessageResourceName = "ImporteYPorcentajeExclusivo")]
        public double Importe
        {
            get { return importe; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN again raises no
                // second notification.
                if (value.Equals(importe))
                    return;
                importe = value;
                // A positive amount clears the percentage: setting Importe to 50 while Porcentaje
                // is 10 drops Porcentaje to 0 and raises its notification before Importe's. Zero
                // or negative amounts leave Porcentaje as it is.
                if (value > 0) Porcentaje = 0;
                NotifyOfPropertyChange("Importe");
            }
        }

        [RequiredIfPropertyEqualsTo("Importe", 0, ErrorMessageResourceName = "ImporteYPorcentajeExclusivo")]
        [Range(0, 100)]
        public double Porcentaje
        {
            get { return porcentaje; }
            set
            {
                if (value.Equals(porcentaje))
                    return;
                porcentaje = value;
                // This mirrors Importe; the two setters cannot loop, because the cleared side
                // receives 0, which is not greater than 0.
                if (value > 0) Importe = 0;
                NotifyOfPropertyChange("Porcentaje");
            }
        }

        public TipoImporte? TipoImporte
        {
            get { return tipoImporte; }
            set
            {
                if (value != tipoImporte)
                {
                    tipoImporte = value;
                    NotifyOfPropertyChange("TipoImporte");
                }
            }
        }

        /// <summary>
        /// Formula is required only while IsFormula is true, that is, when TipoImporte is Formula.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsFormula", true, ErrorMessageResourceName = "FormulaRequired")]
        public FormulaDto Formula
        {
            get { return formula; }
            set
            {
                if (value != formula)
                {
                    formula = value;
                    NotifyOfPropertyChange("Formula");
                }
            }
        }

        public bool IsFormula
        {
            get
            {
                return 
                    TipoImporte.HasValue && 
                    TipoImporte.Value == Domain.Entities.Empresas.Convenios.TipoImporte.Formula;
            }
        }

        public override string ToString()
        {
            // A null concept id formats as an empty string.
            return string.Format(CultureInfo.CurrentCulture, "{0}", ConceptoPagasGarantiasId);
        }
    }
}
