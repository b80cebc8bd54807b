/*
 * Accumulates the salary concepts of one pay document into the rows of a listing node. Each row is
 * matched by concept code, and four rows named TOTAL BRUTO, TOTAL DESCUENTO, TOTAL DESCUENTO S.S.
 * and TOTAL NETO hold running totals. The method branches on the exact generic type argument, and
 * each of its five branches runs the same two passes: positive accruals first, then positive
 * deductions, each added both to the row sharing the concept's code and to the matching total. The
 * branches differ only in which deduction codes also feed the S.S. total. Net is then rewritten
 * from the accumulated gross and deduction totals, so calling the method repeatedly on one node
 * sums several documents.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// ListaCSTrabajador must already hold rows named TOTAL BRUTO, TOTAL DESCUENTO and TOTAL
        /// NETO, and TOTAL DESCUENTO S.S. whenever a listed S.S. code appears; a missing row makes
        /// FirstOrDefault return null and the Importe access throw. Amounts are added with += and
        /// never reset here, so the caller owns the starting values.
        /// </summary>
        private void CalcularDevengosDeduccionesCategorias<TMyDto>(TMyDto sueldo, ListadoTrabajadoresDetalleNominaDto categoriaNodo, Categoria categoria) where TMyDto : Sueldo
        {
            // The test compares the type argument, not the runtime type of sueldo, so a call where
            // TMyDto is Sueldo or a subclass of one of these five types matches no branch and
            // leaves the node unchanged.
            if (typeof(TMyDto) == typeof(Nomina))
            {
                // Because the type argument is exactly Nomina, the cast succeeds for any non-null
                // sueldo; a null sueldo fails on the ConceptosSalariales access below.
                var nomina = sueldo as Nomina;
                // Only concepts with Devengo strictly above zero take part, so zero or negative
                // accruals change neither their code row nor TOTAL BRUTO.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    // When several rows share a code, only the first one returned receives the
                    // amount; a concept whose code has no row still counts toward TOTAL BRUTO
                    // below.
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Devengo;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += concepto.Devengo;
                }


                // A concept with both Devengo and Deduccion above zero is visited by both loops,
                // so its code row receives the sum of the two amounts while each amount goes to
                // its own total.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    // As with accruals, an unmatched deduction code is skipped here but still
                    // reaches TOTAL DESCUENTO on the next line.
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Deduccion;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += concepto.Deduccion;

                    // Only codes 400, 401, 402, 430 (MEI) and 432-434 (solidarity) feed TOTAL DESCUENTO S.S., which is a subset of
                    // TOTAL DESCUENTO. The match is an exact string comparison, so "0400" or "
                    // 400" would not be counted.
                    if (concepto.Codigo == 400.ToString() || concepto.Codigo == 401.ToString() || concepto.Codigo == 402.ToString() || concepto.Codigo == 430.ToString() || concepto.Codigo == 432.ToString() || concepto.Codigo == 433.ToString() || concepto.Codigo == 434.ToString())
                        categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += concepto.Deduccion;
                }


                // Net is reassigned rather than accumulated. For example, starting from zero,
                // accruals of 1000 and 200 and a deduction of 63.50 under code 400 give TOTAL
                // BRUTO 1200, TOTAL DESCUENTO 63.50, TOTAL DESCUENTO S.S. 63.50 and TOTAL NETO
                // 1136.50. The S.S. total is not subtracted again, since those deductions are
                // already inside TOTAL DESCUENTO.
                categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe =
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            }

            // ReciboPagaExtra runs the same two passes, but no deduction code feeds TOTAL
            // DESCUENTO S.S., so this branch never reads that row.
            if (typeof(TMyDto) == typeof(ReciboPagaExtra))
            {
                var nomina = sueldo as ReciboPagaExtra;
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Devengo;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += concepto.Devengo;
                }

                // Deductions here reach only their code row and TOTAL DESCUENTO.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Deduccion;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += concepto.Deduccion;
                }

                // Recomputed after both passes, so net reflects every amount this document added
                // and any totals left by earlier calls on the same node.
                categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe =
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            }

            // ReciboFiniquito shares the accrual pass with the other branches; only its S.S. code
            // list below differs.
            if (typeof(TMyDto) == typeof(ReciboFiniquito))
            {
                var nomina = sueldo as ReciboFiniquito;
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Devengo;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += concepto.Devengo;
                }

                // A deduction under 401 or 402 on this document still raises its code row and
                // TOTAL DESCUENTO, just not the S.S. total.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Deduccion;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += concepto.Deduccion;

                    // For severance settlements the S.S. total takes 400 and 410 to 412 and their MEI (430, 431) and solidarity (432-437), not 401
                    // or 402. Any other deduction code still goes into TOTAL DESCUENTO but not
                    // into the S.S. total.
                    if (concepto.Codigo == 400.ToString() ||
                        concepto.Codigo == 410.ToString() ||
                        concepto.Codigo == 411.ToString() ||
                        concepto.Codigo == 412.ToString() ||
                        concepto.Codigo == 430.ToString() ||
                        concepto.Codigo == 431.ToString() ||
                        concepto.Codigo == 432.ToString() ||
                        concepto.Codigo == 433.ToString() ||
                        concepto.Codigo == 434.ToString() ||
                        concepto.Codigo == 435.ToString() ||
                        concepto.Codigo == 436.ToString() ||
                        concepto.Codigo == 437.ToString())
                        categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += concepto.Deduccion;
                }

                // Same recomputation as the other branches: net equals accumulated gross minus
                // accumulated deductions.
                categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe =
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            }

            // Atraso uses the widest S.S. code list of the five branches, the union of the Nomina
            // and ReciboFiniquito lists.
            if (typeof(TMyDto) == typeof(Atraso))
            {
                var nomina = sueldo as Atraso;
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Devengo;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += concepto.Devengo;
                }


                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Deduccion;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += concepto.Deduccion;

                    // Back pay counts both code sets toward the S.S. total, 400 to 402 and 410 to
                    // 412 with their MEI (430, 431) and solidarity (432-437), because it can carry either kind of deduction.
                    if (concepto.Codigo == 400.ToString() || concepto.Codigo == 401.ToString() || concepto.Codigo == 402.ToString() || concepto.Codigo == 410.ToString() || concepto.Codigo == 411.ToString() || concepto.Codigo == 412.ToString() || concepto.Codigo == 430.ToString() || concepto.Codigo == 431.ToString() || concepto.Codigo == 432.ToString() || concepto.Codigo == 433.ToString() || concepto.Codigo == 434.ToString() || concepto.Codigo == 435.ToString() || concepto.Codigo == 436.ToString() || concepto.Codigo == 437.ToString())
                        categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += concepto.Deduccion;
                }


                // Because this assignment uses =, calling the method twice with the same Atraso
                // adds its concepts twice but still leaves net equal to the doubled gross minus
                // the doubled deductions.
                categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe =
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            }

            // A settlement uses the same S.S. codes as an ordinary payslip, 400 to 402 and 430.
            if (typeof(TMyDto) == typeof(Liquidacion))
            {
                // The as cast mirrors the other branches; the earlier type check guarantees it
                // yields a Liquidacion unless sueldo is null.
                var nomina = sueldo as Liquidacion;
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Devengo;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += concepto.Devengo;
                }


                // Deductions follow the same pattern: code row first, then TOTAL DESCUENTO, then
                // the S.S. total for listed codes.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    if (categoriaNodo.ListaCSTrabajador.Any(x => x.CodigoCS == concepto.Codigo))
                        categoriaNodo.ListaCSTrabajador.Where(x => x.CodigoCS == concepto.Codigo).FirstOrDefault().Importe += concepto.Deduccion;

                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += concepto.Deduccion;

                    // The list here is the same seven codes as in the Nomina branch, including 432
                    // to 434; 431 and 410 to 412 and 435 to 437 are not counted toward the S.S.
                    // total.
                    if (concepto.Codigo == 400.ToString() || concepto.Codigo == 401.ToString() || concepto.Codigo == 402.ToString() || concepto.Codigo == 430.ToString() || concepto.Codigo == 432.ToString() || concepto.Codigo == 433.ToString() || concepto.Codigo == 434.ToString())
                        categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += concepto.Deduccion;
                }

                // Net is computed last in the branch so it sees every deduction added above.
                categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe =
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                    categoriaNodo.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            }
        }
    }
}
