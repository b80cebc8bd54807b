/*
 * Works on a worker's pay records (Sueldo) for listings. One method picks the records that feed a
 * listing according to the retribution type. Another derives the multiplier for a salary concept
 * from the record's wage-reduction percentage or part-time coefficient. A static helper builds the
 * payroll concept codes to leave out. The picking method shares its position counter with the
 * caller through a ref parameter, so the caller's value changes between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Anualizado picks one record by its 1-based position in numeroFicha and lowers it by one,
        /// so repeated calls step backwards. A null numeroFicha starts from the last position; with
        /// no pay items of the record there is none to pick (null). Efectivo takes the referred
        /// record once, leaving numeroFicha at 0.
        /// </summary>
        private IList<Sueldo> GetSueldosSegunTipoRetribucion(IList<Sueldo> sueldos, TrabajadorListadoDto trabajador, TipoRetribucionEnum tipoRetribucion, ref int? numeroFicha)
        {
            // Stays null for any retribution type other than Anualizado or Efectivo, and
            // numeroFicha is then left untouched.
            IList<Sueldo> sueldosResult = null;

            if (tipoRetribucion == TipoRetribucionEnum.Anualizado)
            {
                // anualizado
                var sueldosFichaActiva = sueldos.Where(x => x.Ficha.Id.Equals(trabajador.IdFichaReferida)
                    && (!trabajador.FechaBaja.HasValue || x.FechaInicio.Year.Equals(((DateTime)trabajador.FechaBaja).Year)));
                // Holds one id per matching pay item, so it counts items and repeats the same id.
                // The query is lazy and runs again for Count and for OrderBy.
                var fichasId = sueldosFichaActiva.Select(x=>x.Ficha.Id);

                if (!numeroFicha.HasValue)
                {
                    // Como el número de ficha no se tiene en cuenta (anualizado)
                    numeroFicha = fichasId.Count();
                }

                // Sin sueldos de la ficha no queda ninguna que escoger
                if (numeroFicha > 0)
                {
                    // num_ficha -> cuenta el número de fichas que tiene ese centro
                    int resta = numeroFicha.Value - 1;

                    // id_ficha -> escoge la ficha (devuelve por orden de id_ficha)
                    int fichaIdMax = fichasId.OrderBy(x => x).ToList()[resta];
                    // The result is not narrowed by the leave year: it holds every pay item of the
                    // chosen record.
                    sueldosResult = sueldos.Where(x => x.Ficha.Id == fichaIdMax).ToList();
                    numeroFicha--;
                }
            }
            else if (tipoRetribucion == TipoRetribucionEnum.Efectivo)
            {
                sueldosResult = sueldos.Where(x => x.Ficha.Id == trabajador.IdFichaReferida).ToList();
                // Solo la ficha referida: no hay otra que probar
                numeroFicha = 0;
            }

            return sueldosResult;
        }

        #region Métodos privados

        /// <summary>
        /// Returns the factor a concept amount is scaled by when the record has reduced hours. A
        /// value of 1 means no scaling, and concepts excluded from the reduction always get 1.
        /// </summary>
        private decimal GetCoeficienteMultiplicador(Sueldo sueldo, ConceptoSalarialConvenio conceptoConvenio, ConceptoSalarialTrabajador conceptoSalarialTrabajador)
        {
            decimal porcentajeJornada = 1;
            bool esConceptoExcluido = EstaConceptoSalarialExcluidoReduccionSalarial(conceptoSalarialTrabajador, conceptoConvenio);

            // The zero checks keep both divisions from throwing DivideByZeroException. A reduction
            // percentage of 0 skips both blocks, since the second block needs the percentage to
            // have no value.
            if (sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue &&
                !esConceptoExcluido 
                && sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios != 0)
            {
                // For example, a reduction percentage of 50 gives 100 / 50 = 2.
                porcentajeJornada = 100 / sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value;
            }

            // Applies only when no reduction percentage is set, so it never overrides the value
            // from the block above.
            if (!sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue &&
                !esConceptoExcluido 
                && sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue 
                && sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value != 0)
            {
                // Divides 1000 rather than 100, so a coefficient of 500 gives 1000 / 500 = 2.
                porcentajeJornada = 1000 / sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value;
            }

            return porcentajeJornada;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller may add to or change it without affecting
        /// later calls.
        /// </summary>
        private static IList<string> GetCodigosAExcluirRegistroRetributivo(bool incluirPagaExtra)
        {
            // Each code is the enum member's integer value written as a decimal string.
            List<string> codigosAExcluir = new List<string>
            {
                    ((int)ConceptosNominaEnum.IncrementoFijo).ToString(),
                    ((int)ConceptosNominaEnum.IncrementoVariable).ToString(),
                    ((int)ConceptosNominaEnum.DesvinculacionProporcional).ToString(),
                    ((int)ConceptosNominaEnum.VacacionesNoDisfrutadas).ToString(),
                    ((int)ConceptosNominaEnum.VacacionesNoDisfrutadasAnioAnterior).ToString(),
                    ((int)ConceptosNominaEnum.ConceptoDiminutor).ToString(),
                    ((int)ConceptosNominaEnum.DescuentoSalarialProrrateable).ToString(),
                    ((int)ConceptosNominaEnum.DescuentoSalarialNoProrrateable).ToString(),
                    ((int)ConceptosNominaEnum.RegularizacionIRPF).ToString(),
                    ((int)ConceptosNominaEnum.AdelantoSalarial).ToString(),
                    ((int)ConceptosNominaEnum.SISTELASolidaridad).ToString(),
                    ((int)ConceptosNominaEnum.DevolucionDescuentoSalarialPorVacaciones).ToString(),
                    ((int)ConceptosNominaEnum.DifIdoneoRetribComplPenRegimenEspHjsMinerData).ToString(),
                    ((int)ConceptosNominaEnum.RegularizacionIRPFNegativa).ToString()
            };

            // Without extra pays, the seven literal codes 131 to 137 are appended after the
            // enum-based ones.
            if (!incluirPagaExtra)
            {
                codigosAExcluir.AddRange(new List<string>{"131",
                                                            "132",
                                                            "133",
                                                            "134",
                                                            "135",
                                                            "136",
                                                            "137"});
            }
            return codigosAExcluir;
        }
        #endregion
    }
}
