/*
 * Builds a report that breaks down headcount, salary and supplement amounts by sex for a set of
 * groupings, with a totals row and pay-gap percentages. Each NodoDesgregacionSexoDto holds raw
 * counts and amounts for one grouping, and SumarNodo lets callers fold several nodes into one.
 * ListadoDesgregacionSexoDto keeps the nodes in Agrupaciones and computes every total on read from
 * the nodes not flagged NoAnyadirATotales. No value is cached, so changing a node or the list
 * changes the totals the next time they are read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoDesgregacionSexoDto
    {
        /// <summary>
        /// Agrupaciones starts as an empty list, so every total reads 0 rather than failing before
        /// any grouping is added.
        /// </summary>
        public ListadoDesgregacionSexoDto()
        {
            Agrupaciones = new List<NodoDesgregacionSexoDto>();
        }

        public string NombreAgrupacion { get; set; }
        public IList<NodoDesgregacionSexoDto> Agrupaciones { get; set; }

        /// <summary>
        /// Builds a new filtered list on every read, leaving out nodes flagged NoAnyadirATotales;
        /// it never returns null, even when Agrupaciones has been set to null.
        /// </summary>
        public IList<NodoDesgregacionSexoDto> AgrupacionesParaTotales
        {
            get
            {
                if (this.Agrupaciones != null)
                    return this.Agrupaciones.Where(x => x.NoAnyadirATotales == false).ToList();
                return new List<NodoDesgregacionSexoDto>();
            }
        }

        public string TituloListado { get; set; }
        public string NombreEmpresa { get; set; }
        public string Centro { get; set; }
        public string Periodo { get; set; }

        #region Totales

        /// <summary>
        /// Each total below re-runs the filter and sums one stored or derived node field over the
        /// nodes that remain; with no such nodes the sum is 0.
        /// </summary>
        public decimal NumeroHombresTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.NumeroHombres);
                return 0;
            }

        }
        public decimal NumeroMujeresTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.NumeroMujeres);
                return 0;
            }

        }
        public decimal SalariosHombreTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.SalariosHombre);
                return 0;
            }

        }
        public decimal SalariosMujerTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.SalariosMujer);
                return 0;
            }

        }
        public decimal ComplementosSalarialesHombreTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.ComplementosSalarialesHombre);
                return 0;
            }

        }
        public decimal ComplementosSalarialesMujerTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.ComplementosSalarialesMujer);
                return 0;
            }

        }
        public decimal ComplementosNoSalarialesHombreTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.ComplementosNoSalarialesHombre);
                return 0;
            }

        }
        public decimal ComplementosNoSalarialesMujerTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.ComplementosNoSalarialesMujer);
                return 0;
            }

        }
        public decimal SalariosMasComplementosHombreTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.SalariosMasComplementosHombre);
                return 0;
            }

        }
        public decimal SalariosMasComplementosMujerTotal
        {
            get
            {
                if (this.AgrupacionesParaTotales != null)
                    return this.AgrupacionesParaTotales.Sum(x => x.SalariosMasComplementosMujer);
                return 0;
            }
        }

        /// <summary>
        /// Returns a fraction, not a percentage: 3 men and 1 woman give 1 / 4 = 0.25. It stays 0
        /// when both counts are zero, which avoids a division by zero.
        /// </summary>
        public decimal PorcentajeMujeresTotal
        {
            get
            {
                decimal porcentaje = 0;
                if ((NumeroHombresTotal + NumeroMujeresTotal) != 0)
                    porcentaje = NumeroMujeresTotal / (NumeroMujeresTotal + NumeroHombresTotal);
                return porcentaje;
            }
        }
        /// <summary>
        /// Gap between the summed male and female salary amounts as a percentage of the male
        /// amount, without dividing by headcount. For example, 2000 for men and 1500 for women give
        /// (2000 - 1500) / 2000 * 100 = 25. A zero male total returns 0.
        /// </summary>
        public decimal SalariosTotal
        {
            get
            {
                if (SalariosHombreTotal != 0)
                {
                    return ((SalariosHombreTotal - SalariosMujerTotal) / SalariosHombreTotal) * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Same gap formula as SalariosTotal, applied to the salary supplement totals.
        /// </summary>
        public decimal DiferenciaComplementosSalarialesTotal
        {
            get
            {
                if (ComplementosSalarialesHombreTotal != 0)
                {
                    return ((ComplementosSalarialesHombreTotal - ComplementosSalarialesMujerTotal) / ComplementosSalarialesHombreTotal) * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Same gap formula, applied to the non-salary supplement totals.
        /// </summary>
        public decimal DiferenciaComplementosNoSalariales
        {
            get
            {
                if (ComplementosNoSalarialesHombreTotal != 0)
                {
                    return ((ComplementosNoSalarialesHombreTotal - ComplementosNoSalarialesMujerTotal) / ComplementosNoSalarialesHombreTotal) * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Same gap formula, applied to salary plus both kinds of supplements.
        /// </summary>
        public decimal Total
        {
            get
            {
                if (SalariosMasComplementosHombreTotal != 0)
                {
                    return ((SalariosMasComplementosHombreTotal - SalariosMasComplementosMujerTotal) / SalariosMasComplementosHombreTotal) * 100;
                }
                return 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// One grouping row: stored counts and amounts per sex, plus values derived from them on read.
    /// </summary>
    public class NodoDesgregacionSexoDto
    {
        /// <summary>
        /// Adds the eight stored counts and amounts of nodo into this node. The name and the
        /// NoAnyadirATotales flag stay as they are, and the derived values follow from the new
        /// sums.
        /// </summary>
        public void SumarNodo(NodoDesgregacionSexoDto nodo)
        {
            this.NumeroHombres += nodo.NumeroHombres;
            this.NumeroMujeres += nodo.NumeroMujeres;
            this.SalariosHombre += nodo.SalariosHombre;
            this.SalariosMujer += nodo.SalariosMujer;
            this.ComplementosSalarialesHombre += nodo.ComplementosSalarialesHombre;
            this.ComplementosSalarialesMujer += nodo.ComplementosSalarialesMujer;
            this.ComplementosNoSalarialesHombre += nodo.ComplementosNoSalarialesHombre;
            this.ComplementosNoSalarialesMujer += nodo.ComplementosNoSalarialesMujer;
        }
        /// <summary>
        /// When true, the node still appears in Agrupaciones but is left out of every total on the
        /// list.
        /// </summary>
        public bool NoAnyadirATotales { get; set; }

        public NodoDesgregacionSexoDto()
        {
        }


        public string Nombrenodo { get; set; }
        public decimal NumeroHombres { get; set; }
        public decimal NumeroMujeres { get; set; }
        public decimal SalariosHombre { get; set; }
        public decimal SalariosMujer { get; set; }
        public decimal ComplementosSalarialesHombre { get; set; }
        public decimal ComplementosSalarialesMujer { get; set; }
        public decimal ComplementosNoSalarialesHombre { get; set; }
        public decimal ComplementosNoSalarialesMujer { get; set; }

        /// <summary>
        /// Salary plus salary supplements plus non-salary supplements; it is recomputed on every
        /// read, so SumarNodo needs no separate step for it.
        /// </summary>
        public decimal SalariosMasComplementosHombre
        {
            get
            {
                return this.SalariosHombre + this.ComplementosSalarialesHombre + this.ComplementosNoSalarialesHombre;
            }
        }
        public decimal SalariosMasComplementosMujer
        {
            get
            {
                return this.SalariosMujer + this.ComplementosSalarialesMujer + this.ComplementosNoSalarialesMujer;
            }
        }

        /// <summary>
        /// Fraction of women in this node, between 0 and 1. It is 0 when there are no people.
        /// </summary>
        public decimal PorcentajeMujeres
        {
            get
            {
                decimal porcentaje = 0;
                if ((this.NumeroHombres + this.NumeroMujeres) != 0)
                    porcentaje = this.NumeroMujeres / (this.NumeroMujeres + this.NumeroHombres);
                return porcentaje;
            }
        }
        /// <summary>
        /// Unlike the list totals, this compares per-person averages. For example, men at 4000 over
        /// 2 give 2000 and women at 4500 over 3 give 1500, so the result is (2000 - 1500) / 2000 *
        /// 100 = 25. It returns 0 unless the male amount and both headcounts are non-zero.
        /// </summary>
        public decimal Salarios
        {
            get
            {
                if ((this.SalariosHombre != 0) && (this.NumeroHombres != 0) && (this.NumeroMujeres != 0) && (this.SalariosHombre != 0))
                {
                    return (((this.SalariosHombre / this.NumeroHombres) - (this.SalariosMujer / this.NumeroMujeres)) / (this.SalariosHombre / this.NumeroHombres)) * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Per-person gap for salary supplements, with the same zero guards as Salarios.
        /// </summary>
        public decimal DiferenciaComplementosSalariales
        {
            get
            {
                if ((this.ComplementosSalarialesHombre != 0) && (this.NumeroHombres != 0) && (this.NumeroMujeres != 0) && (this.ComplementosSalarialesHombre != 0))
                {
                    return (((this.ComplementosSalarialesHombre / this.NumeroHombres) - (this.ComplementosSalarialesMujer / this.NumeroMujeres)) / (this.ComplementosSalarialesHombre / this.NumeroHombres)) * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Per-person gap for non-salary supplements, with the same zero guards as Salarios.
        /// </summary>
        public decimal DiferenciaComplementosNoSalariales
        {
            get
            {
                if ((this.ComplementosNoSalarialesHombre != 0) && (this.NumeroHombres != 0) && (this.NumeroMujeres != 0) && (this.ComplementosNoSalarialesHombre != 0))
                {
                    return (((this.ComplementosNoSalarialesHombre / this.NumeroHombres) - (this.ComplementosNoSalarialesMujer / this.NumeroMujeres)) / (this.ComplementosNoSalarialesHombre / this.NumeroHombres)) * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Per-person gap on salary plus all supplements, with the same zero guards as Salarios.
        /// </summary>
        public decimal Total
        {
            get
            {
                if ((this.SalariosMasComplementosHombre != 0) && (this.NumeroHombres != 0) && (this.NumeroMujeres != 0) && (this.SalariosMasComplementosHombre != 0))
                {
                    return (((this.SalariosMasComplementosHombre / this.NumeroHombres) - (this.SalariosMasComplementosMujer / this.NumeroMujeres)) / (this.SalariosMasComplementosHombre / this.NumeroHombres)) * 100;
                }
                return 0;
            }
        }

    }
}
