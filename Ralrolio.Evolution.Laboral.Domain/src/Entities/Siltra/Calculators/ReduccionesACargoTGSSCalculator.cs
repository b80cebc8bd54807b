/*
 * Computes the reduction amount for the B115 total from payslips, final settlements and arrears.
 * Only bonus lines whose code belongs to a master bonus with deduction key 06, 31 or 34 are
 * counted. CalcularImporte loads the master bonus records, builds that code set and passes both to
 * GetCuota for payslips and arrears, while settlement lines are summed at face value. GetCuota
 * adjusts its total according to TipoDCL through GetImporteExoneradoReduccion. That method relies
 * on the two PorcentajeExonerado overloads to weigh each bonus against overlapping exemption
 * bonuses on the same pay record.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Calculador de Reducciones a Cargo B115 general
    /// </summary>
    public class ReduccionesACargoTGSSCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repositoryFactory">Repositorio de factor&#237;a</param>
        /// <param name="nominas">Lista de n&#243;minas</param>
        /// <param name="atrasos">Lista de atrasos</param>
        /// <param name="finiquitos">Lista de finiquitos</param>
        /// <param name="tipoDCL">TipoDCL</param>
        public ReduccionesACargoTGSSCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, TipoDCLRLCEnum? tipoDCL) : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, tipoDCL) { }

        /// <summary>
        /// Calcular Base
        /// </summary>
        /// <returns>CalcularBase</returns>
        public override decimal CalcularBase()
        {
            // No base is computed for this concept; callers get zero whatever the inputs are.
            return decimal.Zero;
        }

        /// <summary>
        /// Calcular Importe
        /// </summary>
        /// <returns>Importe</returns>
        public override decimal CalcularImporte()
        {
            decimal resultado = 0;
            // The full master list is kept so GetCuota can look up each pay-record bonus by its
            // code; the code set below comes from the same repository and stays a query.
            var bonificacionesList = RepositoryFactory.GetAll<Bonificacion>();
            var codigoBonificaciones = RepositoryFactory.GetAll<Bonificacion>().Where(x => x.ClaveDeduccion == "06" || (x.ClaveDeduccion == "31") || (x.ClaveDeduccion == "34")).Select(x => x.Codigo);

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                // Plain assignment is enough here because resultado is still zero at this point;
                // the later sources add on top of it.
                resultado = GetCuota(bonificacionesList, codigoBonificaciones, this.Nominas);
            }

            // Each non-empty source adds to the result, so with payslips, final settlements
            // and arrears all present, their totals are summed.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Settlement lines do not go through GetCuota, so no TipoDCL adjustment applies to
                // them: their matching Importe values are added as they are.
                var bonificacionNomina = Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo)));
                if (bonificacionNomina != null && bonificacionNomina.Count() > 0)
                {
                    resultado += bonificacionNomina.Select(c => c.Importe).Sum();
                }
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                // Arrears go through the same TipoDCL-dependent path as payslips.
                resultado += GetCuota(bonificacionesList, codigoBonificaciones, Atrasos);
            }

            return resultado;
        }

        /// <summary>
        /// Returns the reduction total for one kind of pay record. It first sums Importe over every
        /// matching bonus line, and that raw sum is the answer when TipoDCL is null or is neither
        /// E1 nor E4. With no matching lines the result is zero whatever TipoDCL is.
        /// </summary>
        private decimal GetCuota<TSueldo>(IQueryable<Bonificacion> bonificacionesList, IQueryable<int> codigoBonificaciones, IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal resultado = 0;
            // The records are loaded into memory before SelectMany. The resulting list only serves
            // the emptiness check and the raw sum, and the variable is reused per record below.
            IList<BonificacionNomina> bonificacionNomina = sueldos.ToList().SelectMany(n => n.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo))).ToList();
            if (bonificacionNomina != null && bonificacionNomina.Count() > 0)
            {
                resultado = bonificacionNomina.Select(c => c.Importe).Sum();

                if (TipoDCL != null)
                {
                    switch (TipoDCL.Value)
                    {
                        // For E1 each matching bonus adds its Importe minus its exempted part.
                        // Bonuses whose code has no master record add nothing here, although they
                        // were part of the raw sum.
                        case TipoDCLRLCEnum.E1:
                            resultado = 0;
                            foreach (TSueldo sued in sueldos)
                            {
                                Sueldo sueldo = (Sueldo)sued;
                                bonificacionNomina = sueldo.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo)).ToList();
                                foreach (BonificacionNomina bonificacionNom in bonificacionNomina)
                                {
                                    var bonificacion = bonificacionesList.Where(x => x.Codigo == bonificacionNom.Codigo).FirstOrDefault();
                                    if (bonificacion != null)
                                    {
                                        // ERE leave days count only when the payslip has partial
                                        // ERE days; otherwise zero is passed, which shortens the
                                        // day count used for FM and FD bonuses.
                                        decimal diasBajaEREBonificados = sueldo.DatosCalculoNomina.DiasEreParcial > 0 ? bonificacionNom.DiasBajaEREBonificados : 0;
                                        resultado += bonificacionNom.Importe - GetImporteExoneradoReduccion(sueldo, bonificacionNom, bonificacion, diasBajaEREBonificados);
                                    }
                                }
                            }
                            break;
                        // For E4 the result is the sum of the exempted parts of every matching
                        // bonus with a master record.
                        case TipoDCLRLCEnum.E4:
                            resultado = 0;
                            foreach (TSueldo sued in sueldos)
                            {
                                Sueldo sueldo = (Sueldo)sued;
                                bonificacionNomina = sueldo.Bonificaciones.Where(c => codigoBonificaciones.Contains(c.Codigo)).ToList();
                                foreach (BonificacionNomina bonificacionNom in bonificacionNomina)
                                {
                                    // The first master record with the same code is used; when
                                    // none exists the bonus is skipped.
                                    var bonificacion = bonificacionesList.Where(x => x.Codigo == bonificacionNom.Codigo).FirstOrDefault();
                                    if (bonificacion != null)
                                    {
                                        decimal diasBajaEREBonificados = sueldo.DatosCalculoNomina.DiasEreParcial > 0 ? bonificacionNom.DiasBajaEREBonificados : 0;
                                        resultado += GetImporteExoneradoReduccion(sueldo, bonificacionNom, bonificacion, diasBajaEREBonificados);
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            return resultado;
        }

        /// <summary>
        /// Devuelve el importe exonerado de una bonificaci&#243;n
        /// </summary>
        /// <param name="sueldo">sueldo</param>
        /// <param name="bonificacionNomina">Bonificacion n&#243;mina</param>
        /// <param name="bonificacion">Bonificaci&#243;n</param>
        /// <param name="diasBajaEREBonificados">D&#237;as de baja bonificados</param>
        /// <returns>Importe a reducir</returns>
        protected decimal GetImporteExoneradoReduccion(Sueldo sueldo, BonificacionNomina bonificacionNomina, Bonificacion bonificacion, decimal diasBajaEREBonificados)
        {
            // Returns zero when the master bonus has no PorcentajeImporte; otherwise the formula
            // depends on its code.
            decimal resultado = 0;
            if (bonificacion.PorcentajeImporte != null)
            {
                if (bonificacion.PorcentajeImporte.Codigo == "FM" || bonificacion.PorcentajeImporte.Codigo == "FD")
                {
                    // Day-based bonuses take Importe minus Valor times the overlap factor times
                    // the total bonified days. For example, Importe 100, Valor 2, factor 0.6 and
                    // 30 + 0 + 0 days give 100 - 2 * 0.6 * 30 = 64.
                    resultado += bonificacionNomina.Importe - bonificacionNomina.Valor * PorcentajeExonerado(bonificacionNomina, sueldo.Bonificaciones) *
                                 (bonificacionNomina.DiasAltaBonificados + bonificacionNomina.DiasBajaBonificados + diasBajaEREBonificados);
                }
                else
                {
                    // Other bonuses are handled per line: each line's Importe is weighted by its
                    // line-level percentage and the products are added, so a null Lineas
                    // collection yields zero.
                    if (bonificacionNomina.Lineas != null)
                    {
                        foreach (var linea in bonificacionNomina.Lineas)
                        {
                            decimal importeLinea = linea.Importe;
                            decimal porcentajeExoneradoLinea = PorcentajeExonerado(bonificacionNomina, linea, sueldo.Bonificaciones);
                            resultado += importeLinea * porcentajeExoneradoLinea;

                        }
                    }
                }
            }
            return resultado;
        }

        /// <summary>
        /// Devuelve el porcentaje de exoneracion de una l&#237;nea
        /// </summary>
        /// <param name="bonificacionNomina">Bonificacion n&#243;mina</param>
        /// <param name="linea">L&#237;nea</param>
        /// <param name="bonificaciones">Bonificaciones</param>
        /// <returns>Porcentaje exonerado</returns>
        protected decimal PorcentajeExonerado(BonificacionNomina bonificacionNomina, LineaBonificacionNomina linea, IList<BonificacionNomina> bonificaciones)
        {
            // A bonus that itself exempts fees keeps the factor 1, so its whole line amount
            // counts.
            decimal porcentajeExonerado = 1;
            if (!bonificacionNomina.ExoneracionCuotas)
            {
                // Otherwise the factor is the sum of distinct Porcentaje values on lines of
                // fee-exempting bonuses whose dates overlap this bonus and whose TipoDiaBonificado
                // matches this line. The four Between checks detect overlap whether either range
                // starts or ends inside the other. Repeated percentages count once, so lines of 50
                // and 50 give 50, and with no match the sum is zero.
                porcentajeExonerado = bonificaciones.ToList()
                            .Where(x => x.ExoneracionCuotas && (bonificacionNomina.Inicio.Between(x.Inicio, x.Fin)
                                || bonificacionNomina.Fin.Between(x.Inicio, x.Fin) || x.Inicio.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin) ||
                                x.Fin.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin))).ToList()
                    .SelectMany(x => x.Lineas)
                    .Where(x => x.TipoDiaBonificado == linea.TipoDiaBonificado)
                    .DistinctBy(x => x.Porcentaje)
                    .Sum(x => x.Porcentaje);
            }

            return porcentajeExonerado;
        }

        /// <summary>
        /// Devuelve el porcentaje de exoneracion de una linea
        /// </summary>
        /// <param name="bonificacionNomina">Bonificacion de nomina</param>
        /// <param name="bonificaciones">Bonificaciones</param>
        /// <returns>Porcentaje exonerado</returns>
        protected decimal PorcentajeExonerado(BonificacionNomina bonificacionNomina, IList<BonificacionNomina> bonificaciones)
        {
            // The starting point is the same as in the line overload: a fee-exempting bonus gets
            // 1.
            decimal porcentajeExonerado = 1;
            if (!bonificacionNomina.ExoneracionCuotas)
            {
                // Collects the fee-exempting bonuses on the same pay record whose date range
                // overlaps this one. The bonus being priced is never among them, because it fails
                // the ExoneracionCuotas test.
                IList<BonificacionNomina> bonificacionesSolapadas = bonificaciones.ToList().Where(x => x.ExoneracionCuotas && (bonificacionNomina.Inicio.Between(x.Inicio, x.Fin)
                                || bonificacionNomina.Fin.Between(x.Inicio, x.Fin) || x.Inicio.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin) ||
                                x.Fin.Between(bonificacionNomina.Inicio, bonificacionNomina.Fin))).ToList();

                if (bonificacionesSolapadas != null && bonificacionesSolapadas.Count > 0)
                {
                    // The factor is the share the overlapping bonuses leave uncovered: the line
                    // percentages of their master records are summed and taken from 100. For
                    // example, master lines of 40 and 20 give (100 - 60) / 100 = 0.4. Here every
                    // master line counts whatever its day type, and duplicates are not removed.
                    porcentajeExonerado = (decimal)((100 - RepositoryFactory.GetAll<Bonificacion>().ToList()
                                .Where(x => bonificacionesSolapadas.Any(y => y.Codigo == x.Codigo))
                                .SelectMany(x => x.LineasBonificacion)
                                .Select(x => x.Porcentaje).Sum()) / 100);
                }
            }

            return porcentajeExonerado;
        }
    }
}
