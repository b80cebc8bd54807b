using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class ConceptoSalarialNomina : Concepto
    {
        /// <summary>
        /// Cantidad del concepto en x dias/horas o porcentaje
        /// </summary>
        public decimal Cantidad { get; set; }

        /// <summary>
        /// Indicamos que el concepto salarial son dias indemnizacion
        /// </summary>
        public bool IsDiasIndemnizacion
        {
            get
            {
                // A listed code only counts as days of compensation when Cantidad is positive.
                // With a zero Cantidad, CantidadFormatted shows no "días" suffix.
                return (Codigo.Equals(48.ToString()) ||
                        Codigo.Equals(46.ToString()) ||
                        Codigo.Equals(49.ToString()) ||
                        Codigo.Equals(55.ToString()) ||
                        Codigo.Equals(47.ToString()) ||
                        Codigo.Equals(50.ToString()) ||
                        Codigo.Equals(51.ToString()) ||
                        Codigo.Equals(52.ToString()) ||
                        Codigo.Equals(58.ToString()))
                        && Cantidad > 0;
            }
        }


        /// <summary>
        /// Devuelve la cantidad formateada en función de si es tipo % o no
        /// </summary>
        public string CantidadFormatted
        {
            get
            {
                if (Cantidad <= 0)
                {
                    return string.Empty;
                }
                // The percent check comes before the days check. A concept with a days code that
                // is also flagged IsPorcentaje shows as a percent.
                if (IsPorcentaje)
                {
                    return string.Format("{0} %", Cantidad.ToString("n2"));
                }
                if (IsDiasIndemnizacion)
                {
                    return string.Format("{0} días", Cantidad.ToString("n2"));
                }
                return Cantidad.ToString("n2");
            }
        }


        /// <summary>
        /// Importe calculado del concepto
        /// </summary>
        public decimal Importe { get; set; }

        /// <summary>
        /// Importe devengado
        /// </summary>
        public decimal Devengo { get; set; }

        /// <summary>
        /// Importe devengado formateado
        /// </summary>
        public string DevengoFormatted
        {
            get
            {
                if (Devengo <= 0)
                {
                    return string.Empty;
                }
                return Devengo.ToString("n2");
            }
        }

        /// <summary>
        /// Importe deducido
        /// </summary>
        public decimal Deduccion { get; set; }

        /// <summary>
        /// Importe deducido formateado
        /// </summary>
        public string DeduccionFormatted
        {
            get
            {
                if (Deduccion <= 0)
                {
                    return string.Empty;
                }
                return Deduccion.ToString("n2");
            }
        }

        /// <summary>
        /// Clave de cálculo del concepto
        /// </summary>
        public ClaveCalculoConceptoSalarial? ClaveCalculo { get; set; }

        protected override void AplicarBonificacion(decimal proporcion, decimal porcentaje, LineaBonificacionNomina linea, CalculoNominaBase calculoNominaBase, decimal cuotaBonificacion, decimal? cuota, Bonificacion bonificacion, bool exoneracionCuotas = false)
        {
            var deduccion = GetDeduccionBonificacion(calculoNominaBase, proporcion, cuota, bonificacion);
            // Unlike the employer version, nothing here caps the result or floors it at 0 against
            // cuotaBonificacion.
            var deduccionAAplicar = deduccion * proporcion * porcentaje;
            linea.Porcentaje = porcentaje;
            linea.Importe = deduccionAAplicar.Redondear();
            // When common contingencies apply except IT, the line records the rebate but the
            // worker's Deduccion is left unchanged.
            if (!calculoNominaBase.AplicaContingenciasComunesExceptoIT())
            {
                Deduccion -= deduccionAAplicar.Redondear();
            }
        }

        protected override void AplicarBonificacionTarifa(decimal tarifa, LineaBonificacionNomina linea, CalculoNominaBase calculoNominaBase, decimal proporcion, decimal cuotaBonificacion, decimal? cuota, Bonificacion bonificacion)
        {
            var deduccion = GetDeduccionBonificacion(calculoNominaBase, proporcion, cuota, bonificacion);
            // This is not floored at 0, so a tarifa larger than the deduction gives a negative
            // line and raises Deduccion.
            var deduccionAAplicar = deduccion - tarifa;
            linea.Importe = deduccionAAplicar;
            if (!calculoNominaBase.AplicaContingenciasComunesExceptoIT())
            {
                Deduccion -= deduccionAAplicar;
            }
        }

        protected override void AplicarBonificacionValorFijo(decimal totalBonificacion, LineaBonificacionNomina linea, CalculoNominaBase calculoNominaBase, decimal proporcion, decimal cuotaBonificacion, Bonificacion bonficacion)
        {
            linea.Importe = totalBonificacion;
        }

        /// <summary>
        /// Convertir concepto en descuento
        /// </summary>
        /// <returns></returns>
        public override Concepto ConvertirEnDescuento()
        {
            // An existing Deduccion is kept as it is. Otherwise Devengo moves into Deduccion as a
            // positive amount, for example Devengo -50 becomes Deduccion 50. Devengo is then
            // always zeroed.
            if(Deduccion == 0)
                this.Deduccion = (this.Devengo < 0) ? Math.Abs(this.Devengo) : this.Devengo;
            this.Devengo = 0;
            return this;
        }

        /// <summary>
        /// Clonar un concepto salarial
        /// </summary>
        /// <returns></returns>
        public ConceptoSalarialNomina Clone()
        {
            // The Concepto properties not listed here keep their defaults in the copy.
            return new ConceptoSalarialNomina
            {
                Cantidad = this.Cantidad,
                Importe = this.Importe,
                Devengo = this.Devengo,
                Deduccion = this.Deduccion,
                ClaveCalculo = this.ClaveCalculo,
                Codigo = this.Codigo,
                Descripcion = this.Descripcion,
                ReciboSeparado = this.ReciboSeparado,
                IsPorcentaje = this.IsPorcentaje,
                IsHoraExtra = this.IsHoraExtra,
                Tipo = this.Tipo,
                DistribucionPagaExtra = this.DistribucionPagaExtra
            };
        }

        /// <summary>
        /// The starting value is the cuota, or 0 when it is null. Cantidad holds the worker's
        /// percentage. For example, Importe 2000 and Cantidad 4.70 give 94.00. A later branch
        /// overrides an earlier one.
        /// </summary>
        decimal GetDeduccionBonificacion(CalculoNominaBase calculoNominaBase, decimal proporcion, decimal? cuota, Bonificacion bonificacion = null)
        {
            decimal deduccion = cuota.Safe();
            if (Codigo == 400.ToString() || Codigo == 410.ToString()
                || Codigo == 430.ToString() 
                || Codigo == 431.ToString()
                || Codigo == 432.ToString()
                || Codigo == 433.ToString()
                || Codigo == 434.ToString()
                || Codigo == 435.ToString()
                || Codigo == 436.ToString()
                || Codigo == 437.ToString())
            {
                if (calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                {
                    deduccion = cuota.Safe();
                }
                else
                {
                    deduccion = (Importe * Cantidad / 100).Redondear();
                }
            }
            if (calculoNominaBase.AplicaContingenciasComunesExceptoIT())
            {
                // This overrides the code-specific value above for every code.
                deduccion = (Importe * (calculoNominaBase.PorcentajesCotizacion.ContingenciasComunesTrabajador - Cantidad) / 100).Redondear();
            }
            return deduccion;
        }

        /// <summary>
        /// The collective agreement's concept wins over the master list. The master list is
        /// consulted only when the agreement lacks the code, and only entries with EsMaestro count.
        /// The result is an empty string when nothing matches or any link is null.
        /// </summary>
        public string CodigoCRA(Sueldo sueldo, IList<ConceptoSalarial> conceptosMaestro = null)
        {
            string codigoCra = string.Empty;

            if (sueldo != null && sueldo.Ficha != null && sueldo.Ficha.DatosIdentificacion != null && sueldo.Ficha.DatosIdentificacion.ConvenioColectivo != null
                && sueldo.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales != null)
            {
                ConceptoSalarialConvenio concSalarial = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo.ToString() == Codigo).FirstOrDefault();

                if (concSalarial != null)
                {
                    if (concSalarial.ConceptoCRA != null)
                    {
                        codigoCra = concSalarial.ConceptoCRA.Codigo;
                    }
                }
                else if (conceptosMaestro != null)
                {
                    ConceptoSalarial concSalarialMaestro = conceptosMaestro.Where(x => x.EsMaestro && x.Codigo.ToString() == this.Codigo).FirstOrDefault();
                    if (concSalarialMaestro != null && concSalarialMaestro.ConceptoCRA != null)
                    {
                        codigoCra = concSalarialMaestro.ConceptoCRA.Codigo;
                    }
                }
            }
            return codigoCra;
        }

        public bool EsDeduccion
        {
            get
            {
                // Besides the named categories, any code from 200 to 299 with zero Devengo counts
                // as a deduction. Convert.ToInt32 throws for a non-numeric Codigo when evaluation
                // reaches this term.
                return EsContingenciaComun || EsDesempleo || EsFormacionProfesional || EsFuerzaMayorOEstructural || EsNoEstructural || EsIrpf || EsAnticipo ||
                       EsValorProductoRecibidoEnEspecie || EsOtrasDeducciones ||
                       Devengo == 0 && (Convert.ToInt32(Codigo) >= 200 && Convert.ToInt32(Codigo) <= 299);
            }
        }

        public bool EsAnticipo
        {
            get
            {
                if (Codigo == 287.ToString() ||
                    Codigo == 288.ToString() ||
                    Codigo == 289.ToString() ||
                    Codigo == 290.ToString())
                {
                    return true;
                }
                return false;
            }
        }

        public bool EsValorProductoRecibidoEnEspecie
        {
            get
            {
                return Codigo == 291.ToString() ||
                       Codigo == 292.ToString();
            }
        }

        public bool EsOtrasDeducciones
        {
            get
            {
                // Codes 214 to 230 are absent from this list and only count as deductions through
                // the zero-Devengo rule in EsDeduccion.
                if (Codigo == 200.ToString() ||
                   Codigo == 201.ToString() ||
                   Codigo == 202.ToString() ||
                   Codigo == 203.ToString() ||
                   Codigo == 204.ToString() ||
                   Codigo == 205.ToString() ||
                   Codigo == 206.ToString() ||
                   Codigo == 207.ToString() ||
                   Codigo == 208.ToString() ||
                   Codigo == 209.ToString() ||
                   Codigo == 210.ToString() ||
                   Codigo == 211.ToString() ||
                   Codigo == 212.ToString() ||
                   Codigo == 231.ToString() ||
                   Codigo == 232.ToString() ||
                   Codigo == 233.ToString() ||
                   Codigo == 234.ToString() ||
                   Codigo == 235.ToString() ||
                   Codigo == 236.ToString() ||
                   Codigo == 237.ToString() ||
                   Codigo == 213.ToString())
                {
                    return true;
                }
                return false;
            }
        }

        public bool EsDesempleo
        {
            get { return Codigo == 401.ToString() || Codigo == 411.ToString(); }
        }

        public bool EsFormacionProfesional
        {
            get { return Codigo == 402.ToString() || Codigo == 412.ToString(); }
        }

        public bool EsIrpf
        {
            get
            {
                return Codigo == 420.ToString() ||
                       Codigo == 421.ToString() ||
                       Codigo == 422.ToString() ||
                       Codigo == 423.ToString() ||
                       Codigo == 424.ToString() ||
                       Codigo == 425.ToString() ||
                       Codigo == 426.ToString() ||
                       Codigo == 427.ToString() ||
                       Codigo == 428.ToString() ||
                       Codigo == 429.ToString();
            }
        }

        public bool EsContingenciaComun
        {
            get
            {
                // These are the same codes that GetDeduccionBonificacion recomputes from Importe
                // and Cantidad. Both lists have to stay in step.
                return Codigo == 400.ToString() ||
                       Codigo == 410.ToString() ||
                       Codigo == 430.ToString() ||
                       Codigo == 431.ToString() ||
                       Codigo == 432.ToString() ||
                       Codigo == 433.ToString() ||
                       Codigo == 434.ToString() ||
                       Codigo == 435.ToString() ||
                       Codigo == 436.ToString() ||
                       Codigo == 437.ToString();
            }
        }

        public bool EsFuerzaMayorOEstructural
        {
            get { return Codigo == 404.ToString(); }
        }
        public bool EsNoEstructural
        {
            get { return Codigo == 403.ToString(); }
        }

    }
}
