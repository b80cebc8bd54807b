/*
 * Holds a guarantee as a list of lines, each with a day range and a tramo by count of ITs, plus an
 * amount type. ImporteAGarantizar picks the line for a given IT day and IT count and returns zero
 * when no line or no amount type applies. Otherwise it passes the line to CalcularGarantia, which
 * picks the line's calculation by the guarantee's own TipoImporte. AddLinea builds the list lazily
 * and rejects duplicates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Validation.Empresas;
using FluentValidation;
using System.Collections;



namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public class GarantiaIT : ValidatableEntity
    {
        protected internal GarantiaIT()
        {
        }

        [DataMember]
        public TipoSituacionIt TipoGarantiaSituacion { get; set; }

        [DataMember]
        public TipoImporte? TipoImporte { get; set; }

        [DataMember]
        public virtual IList<LineaGarantiaIt> Lineas { get; set; }

        public GarantiaIT WithTipoSituacion(TipoSituacionIt tipoSituacion)
        {
            TipoGarantiaSituacion = tipoSituacion;
            return this;
        }

        /// <summary>
        /// Creates the list on first use; a line that Contains already finds is rejected with
        /// ArgumentException instead of being added twice.
        /// </summary>
        public GarantiaIT AddLinea(LineaGarantiaIt linea)
        {
            if (linea == null) throw new ArgumentNullException("linea");
            if (Lineas == null) Lineas = new List<LineaGarantiaIt>();
            if (Lineas.Contains(linea)) throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Lineas already contains linea {0}", linea));
            Lineas.Add(linea);
            return this;
        }

        public override InternalValidationResult Validate()
        {
            return new GarantiaITValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new GarantiaITValidation(), this, ruleSet);
        }

        internal ImporteGarantia ImporteAGarantizar(decimal diaIt, CalculoNominaBase calculo, VariacionPeriodoIT variacion, DateTime diaGarantia, int numeroITsAnteriores)
        {
            if (Lineas == null) return new ImporteGarantia() { Importe = 0 };

            LineaGarantiaIt linea = null;
            // A sole line whose tramo is NumeroDiasAGarantizar applies to every day, so the day
            // range and IT count are not consulted.
            if (Lineas != null && Lineas.Count() == 1 && Lineas.FirstOrDefault().NumeroITsTramoGarantizado == NumeroITsTramoGarantizadoEnum.NumeroDiasAGarantizar)
            {
                linea = Lineas.FirstOrDefault();
            }
            else
            {
                // Keeps lines whose DelDia to AlDia range, both ends included, contains the IT
                // day: day 5 matches 1 to 10 but not 6 to 30.
                var selector = Lineas.Where(x => diaIt >= x.DelDia && diaIt <= x.AlDia);
                var selectorDistinct = selector.DistinctBy(x => x.NumeroITsTramoGarantizado).Select(x => x.NumeroITsTramoGarantizado);
                // Two matching lines with the same tramo make the choice ambiguous, so the
                // calculation stops with a translated error carrying the day.
                if (selector.Count() > 1 && selector.Count() > selectorDistinct.Count())
                {
                    throw new InvalidOperationException(string.Format(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularImporteGarantizarDiaXVariasLineasGarantia"), diaIt));
                }

                // A new IT counts one more than the earlier ones, a relapse keeps the earlier
                // count: with 2 earlier ITs a new one gives tramo 3, a relapse 2.
                var numeroIT = GetNumeroITsTramoGarantizado(!variacion.Recaida.HasValue || !variacion.Recaida.Value ? numeroITsAnteriores + 1 : numeroITsAnteriores);

                linea = selector.FirstOrDefault(x => x.NumeroITsTramoGarantizado == numeroIT);

                if (linea == null)
                {
                    linea = selector.Where(x => x.NumeroITsTramoGarantizado >= numeroIT).OrderBy(x => x.NumeroITsTramoGarantizado).FirstOrDefault();
                }

                // As a last resort the day's TodasRestoLasEnfermedades line is taken, only when no
                // line of any day range has a higher tramo than the one sought.
                if (linea == null && !Lineas.Any(x => x.NumeroITsTramoGarantizado > numeroIT))
                {
                    linea = selector.FirstOrDefault(x => x.NumeroITsTramoGarantizado == NumeroITsTramoGarantizadoEnum.TodasRestoLasEnfermedades);
                }
            }

            if (linea == null || linea.TipoImporte == null) return new ImporteGarantia() { Importe = 0 };

            // Salary-based guarantees need ConceptoPagasGarantias on the line; without it they pay
            // zero, while other amount types go on to the calculation.
            if (linea.ConceptoPagasGarantias == null)
            {
                if (TipoImporte == Convenios.TipoImporte.SegunSalariostrabajador) return new ImporteGarantia() { Importe = 0 };
            }

            return CalcularGarantia(linea, calculo, variacion, diaGarantia);
        }

        /// <summary>
        /// Counts 1 to 9 map to the enum value of that number; 0, negatives and 10 or more give
        /// TodasRestoLasEnfermedades, as does a relapse with no earlier ITs.
        /// </summary>
        private NumeroITsTramoGarantizadoEnum GetNumeroITsTramoGarantizado(int v)
        {
            return (v >= 1 && v <= 9) ? (NumeroITsTramoGarantizadoEnum)v : NumeroITsTramoGarantizadoEnum.TodasRestoLasEnfermedades;
        }

        /// <summary>
        /// Switches on the guarantee's TipoImporte, not the line's; a null or unlisted type throws
        /// NotImplementedException with a translated message.
        /// </summary>
        internal ImporteGarantia CalcularGarantia(LineaGarantiaIt linea, CalculoNominaBase calculoNominaBase, VariacionPeriodoIT variacion, DateTime diaGarantia)
        {
            switch (TipoImporte)
            {
                case Convenios.TipoImporte.SegunSalariostrabajador:
                    return linea.CalcularGarantiaSegunSalariosTrabajador(calculoNominaBase, variacion, diaGarantia);
                case Convenios.TipoImporte.ImporteFijoMensual:
                    return linea.CalcularGarantiaImporteFijoMensual(calculoNominaBase);
                case Convenios.TipoImporte.ImporteFijoDiario:
                    return linea.CalcularGarantiaImporteFijoDiario(calculoNominaBase);
                case Convenios.TipoImporte.BaseReguladora:
                    return linea.CalcularGarantiaBaseReguladora(calculoNominaBase, variacion);
                case Convenios.TipoImporte.ImporteBrutoNomina:
                    return linea.CalcularGarantiaImporteBrutoSalarial(calculoNominaBase);
                case Convenios.TipoImporte.Formula:
                    return linea.CalcularGarantiaFormula(calculoNominaBase, diaGarantia);
                default:
                    throw new NotImplementedException(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoPermitidoCalculoImporteGarantiaEstablecida"));
            }
        }
    }
}
