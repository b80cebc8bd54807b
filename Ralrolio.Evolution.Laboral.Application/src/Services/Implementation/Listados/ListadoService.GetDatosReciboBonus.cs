/*
 * Lists the workers who have bonus payments accrued in a given month, then builds bonus receipt
 * payslips for those workers. GetTrabajadoresConBonus picks the workers, optionally including
 * those on leave. GetDatosReciboBonus gathers the arrears of the matching Bonus records. It then
 * sorts them, maps them to NominaDto and can merge them into one receipt per worker. Last, it
 * repeats the list once per requested copy. Both methods read Bonus through RepositoryFactory and
 * use the same optional filter: a null numero accepts every bonus number.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Bonus
        public IList<TrabajadorListadoDto> GetTrabajadoresConBonus(IList<CentroListadoDto> centros, DateTime periodo, int? numero, bool mostrarTrabajadoresEnBaja)
        {
            var trabajadoresConBonus = new List<TrabajadorListadoDto>();
            var fini = periodo;

            //En caso de mostrar los trabajadores que se encuentren en baja, como fecha de inicio, establecemos el primer día del año situado cien años antes del periodo
            //para poder recoger todos los bonus de un trabajador, ya que sus contratos de trabajo podrían estar repartidos en varias líneas desde cualquier mes anterior
            IList<TrabajadorListadoDto> trabajadores = null;
            if (mostrarTrabajadoresEnBaja)
            {
                // For example, a periodo in March 2024 gives fini of 1 January 1924, and the
                // five-argument overload then covers everything from that date up to periodo.
                fini = new DateTime(periodo.Year - 100, 1, 1).StartOfYear();
                trabajadores = GetTrabajadores(centros, fini, periodo, false, false);
            }
            else
            {
                trabajadores = GetTrabajadores(centros, periodo, false);
            }
            foreach (TrabajadorListadoDto trabajador in trabajadores)
            {
                // Only the accrual year and month of periodo are compared, so the day and time of
                // periodo do not matter here. A count above zero just means at least one match
                // exists.
                bool hasPagosBonus = RepositoryFactory.GetAll<Bonus>().Count(x => x.Trabajador.Id == trabajador.Id &&
                                                                                  x.PeriodoDevengo.Year == periodo.Year &&
                                                                                  x.PeriodoDevengo.Month == periodo.Month &&
                                                                                  (!numero.HasValue || (numero.HasValue && x.Numero == numero.Value))) > 0;
                if (hasPagosBonus)
                {
                    trabajadoresConBonus.Add(trabajador);
                }
            }
            return trabajadoresConBonus;
        }

        public IList<NominaDto> GetDatosReciboBonus(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoImpresionReciboAtrasoEnum tipoImpresion, int? numero, int numeroCopias)
        {
            var atrasos = new List<Atraso>();

            // The range runs from the start to the end of periodo's month, with both ends
            // inclusive.
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = fechaInicio.EndOfMonth();

            foreach (TrabajadorListadoDto trabajador in trabajadores)
            {
                // Bonus records without a Trabajador are skipped before the Id is read. Only
                // arrears that have at least one concept are kept, so bonuses with no concepts add
                // nothing to the receipt.
                IList<Atraso> atrasosTrabajador = RepositoryFactory.GetAll<Bonus>().
                                                                Where(x => x.Trabajador != null &&
                                                                           x.Trabajador.Id == trabajador.Id &&
                                                                           x.PeriodoDevengo >= fechaInicio &&
                                                                           x.PeriodoDevengo <= fechaFin &&
                                                                           (!numero.HasValue || (numero.HasValue && x.Numero == numero.Value))).
                                                                            SelectMany(x => x.Atrasos).
                                                                            Where(x => x.Conceptos.Count > 0).ToList();
                if (atrasosTrabajador != null && atrasosTrabajador.Count > 0)
                {
                    atrasos.AddRange(atrasosTrabajador);
                }
            }

            // The sort order is company code, then centre code, then worker code, each compared
            // with CustomSort. This sets the order that projection and merging receive.
            atrasos = atrasos.OrderBy(x => x.Empresa.Codigo, new CustomSort()).
                              ThenBy(x => x.CodigoCentro, new CustomSort()).
                              ThenBy(x => x.Trabajador.CodigoTrabajador, new CustomSort()).ToList();

            var nominasAtrasos = atrasos.ProjectedAsCollection<Atraso, NominaDto>(TypeAdapter).ToList();
            if (tipoImpresion == TipoImpresionReciboAtrasoEnum.UnicoRecibo)
            {
                // Every payslip is flagged for merging before the list is passed to
                // RefundirNominas, which returns the list used from here on.
                nominasAtrasos.ForEach(x => x.RefundirNominas = true);
                nominasAtrasos = NominasService.RefundirNominas(nominasAtrasos, false, "", false);
            }

            // A numeroCopias of 0 or 1, or a negative one, leaves the list unchanged.
            if (numeroCopias > 1)
            {
                var copiaNominasAtrasos = nominasAtrasos.ToList(); //Nos hacemos una copia de la lista original, para que a la hora de hacer los AddRange no duplique registros 
                nominasAtrasos.Clear();

                // The whole list is appended once per copy. For example, payslips A and B with 3
                // copies give A, B, A, B, A, B.
                for (int i = 1; i <= numeroCopias; i++)
                {
                    nominasAtrasos.AddRange(copiaNominasAtrasos);
                }
            }

            // The final order is by FechaInicio, newest first. LINQ's OrderByDescending is stable,
            // so entries with equal dates keep the company, centre and worker order set above.
            return nominasAtrasos.OrderByDescending(x => x.FechaInicio).ToList();
        }
        #endregion
    }
}
