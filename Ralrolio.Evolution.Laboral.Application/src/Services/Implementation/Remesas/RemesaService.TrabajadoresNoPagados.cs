/*
 * Builds worker rows for payment-remittance listings. GetTrabajadoresConNominasSEPA walks the
 * workers that ListadoService returns for the given centres and period and loads each worker's
 * payrolls for that calendar month. It hands each payroll to a helper that appends rows to one
 * shared result list, choosing garnishment or salary handling by flag, and appends advances
 * afterwards. GetTrabajadorRemesasAnteriores totals what paid remittances already hold for one
 * worker, building its row with CrearTrabajadorPagoSueldo, which copies the worker's identity and,
 * given a ficha, its contract dates, centre account and holder. GetTrabajadoresNoPagados regroups
 * a supplied worker list by Id and IBAN.
 */
using Ralrolio.Core.Application.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Application.Services.Interfaces.Asientos;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Remesa, RemesaDto>, IRemesaService
    {
        #region Listados

        /// <summary>
        /// Returns every supplied worker, and none is dropped even when Id and IBAN repeat. Rows
        /// that share the same Id-plus-IBAN key end up next to each other. A null list yields an
        /// empty list rather than null.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresNoPagados(DateTime periodo, EmpresaLaboralListadoDto empresa, Evolution.Application.Dto.Bancos.CuentaBancoDto cuenta, bool nominasDelPeriodo, bool pagasExtra,
            bool embargosJudiciales, bool finiquitosImportesNominas, bool finiquitosImportesLiquidacion, bool atrasos, bool bonus, bool anticipos, bool utilizarCuentaBancoCentroTrabajador, List<TrabajadorListadoDto> trabajadores)
        {

            IList<TrabajadorListadoDto> result = new List<TrabajadorListadoDto>();

            if (trabajadores != null)
            {
                // The key concatenates Id and IBAN, so two rows for the same worker with different
                // IBANs land in separate groups, while identical pairs share one group.
                // ToDictionary cannot hit a duplicate key here because GroupBy has already
                // produced unique keys.
                var trabajadoresPorValoresDuplicados = trabajadores.GroupBy(x => { return x.Id + x.IBAN; }).ToDictionary(x => x.Key, x => x.ToList());
                // Flattening the groups back out keeps rows with equal keys together, so for input
                // A1, B2, A1 the two A1 rows come out adjacent.
                foreach (var item in trabajadoresPorValoresDuplicados)
                {
                    foreach (var trab in item.Value)
                    {
                        result.Add(trab);
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Sums the amounts on this worker's lines in remittances already marked Pagada for this
        /// company and exact period, or returns null when there are none. IBAN and expediente
        /// narrow the lines only when they are non-null.
        /// </summary>
        private TrabajadorListadoDto GetTrabajadorRemesasAnteriores(TrabajadorListadoDto trabajador, DateTime periodo, int empresaLaboralID, string IBAN = null, Ficha ficha = null, string expediente = null)
        {
            TrabajadorListadoDto result = null;
            // A remittance qualifies only if it contains the worker, and SelectMany then keeps
            // that worker's lines, matching IBAN when one is given. Periodo is compared for
            // equality, so a different day in the same month does not match.
            var aux = RepositoryFactory.GetAll<Remesa>().Where(x => x.Estado == EstadoRemesaEnum.Pagada && x.EmpresaLaboralId == empresaLaboralID && x.Periodo == periodo && x.Trabajadores.Any(y => y.TrabajadorId == trabajador.Id))
                .SelectMany(x => x.Trabajadores.Where(t => (IBAN == null ? true : t.IBAN == IBAN))).Where(x => x.TrabajadorId == trabajador.Id).ToList();
            if (expediente != null)
            {
                aux = aux.Where(x => x.Expediente == expediente).ToList();
            }
            // Returns null when no paid line matched, so callers can tell "nothing paid" apart
            // from a zero total.
            if ((aux != null) && (aux.Count > 0))
            {
                if (ficha != null)
                {
                    // The ficha filter applies only if some line records a FichaId, and when none
                    // do, all lines are kept. If some lines do but none equals ficha.Id, the row
                    // is still built, with every total zero.
                    if (aux.Any(x => x.FichaId.HasValue))
                    {
                        aux = aux.Where(x => x.FichaId.HasValue && x.FichaId.Value == ficha.Id).ToList();
                    }
                }

                // Built without a payroll, so TipoLiquidacion falls back to L00 and the centre
                // account can come only from ficha.
                result = CrearTrabajadorPagoSueldo(trabajador, null, ficha);

                // Example: two paid remittances with ImporteNominas of 500 and 300 for this worker
                // give 800. Each category is summed on its own.
                result.ImporteNominas = aux.Sum(x => x.ImporteNominas);
                result.ImportePagasExtra = aux.Sum(x => x.ImportePagasExtra);
                result.ImporteFiniquitosLiquidacion = aux.Sum(x => x.ImporteFiniquitosLiquidacion);
                result.ImporteFiniquitosNomina = aux.Sum(x => x.ImporteFiniquitosNomina);
                result.ImporteAnticipos = aux.Sum(x => x.ImporteAnticipos);
                result.ImporteBonus = aux.Sum(x => x.ImporteBonus);
                result.ImporteAtrasos = aux.Sum(x => x.ImporteAtrasos);
                result.ImporteEmbargos = aux.Sum(x => x.ImporteEmbargos);
                result.ImporteEmbargosDietas = aux.Sum(x => x.ImporteEmbargosDietas);
                result.ImporteEmbargosSalarios = aux.Sum(x => x.ImporteEmbargosSalarios);
            }
            return result;
        }

        /// <summary>
        /// Copies the worker's identity fields into a fresh row that is not selectable, with IBAN,
        /// BIC and Titular left empty. A non-null nomina must be a Sueldo or the cast throws, and
        /// it supplies TipoLiquidacion and the centre account.
        /// </summary>
        private TrabajadorListadoDto CrearTrabajadorPagoSueldo(TrabajadorListadoDto trabajador, Nomina nomina, Ficha ficha = null)
        {
            var result = new TrabajadorListadoDto
            {
                Id = trabajador.Id,
                IdFichaReferida = trabajador.IdFichaReferida,
                NumeroFicha = trabajador.NumeroFicha,
                NifCif = trabajador.NifCif,
                NombreTrabajador = trabajador.NombreTrabajador,
                Nombre = trabajador.Nombre,
                Apellido = trabajador.Apellido,
                SegundoApellido = trabajador.SegundoApellido,
                CodigoCentro = trabajador.CodigoCentro,
                NombreCentro = trabajador.NombreCentro,
                IdCentro = trabajador.IdCentro,
                CodigoEmpresa = trabajador.CodigoEmpresa,
                NombreEmpresa = trabajador.NombreEmpresa,
                IdEmpresaLaboral = trabajador.IdEmpresaLaboral,
                CifEmpresa = trabajador.CifEmpresa,
                CodigoTrabajador = trabajador.CodigoTrabajador,
                IBAN = string.Empty,
                BIC = string.Empty,
                Titular = string.Empty,
                TipoLiquidacion = nomina != null && ((Sueldo)nomina).TipoLiquidacion.HasValue ? ((Sueldo)nomina).TipoLiquidacion.Value : TipoLiquidacionEnum.L00,
                CuentaPagoCentro = nomina != null && ((Sueldo)nomina).Ficha.DatosParametros.FormasPago.CuentaPagoCentro != null ? ((Sueldo)nomina).Ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<Evolution.Application.Dto.Bancos.CuentaBancoDto>() : (CuentaBancoDto)null,
                IsSelectable = false,
                FechaAlta = trabajador.FechaAlta,
                FechaBaja = trabajador.FechaBaja
            };

            // A ficha overrides the payroll's centre account, setting it to null when the ficha
            // has none. It also replaces the worker's registration dates with the contract's
            // dates.
            if (ficha != null)
            {
                result.CuentaPagoCentro = ficha != null && ficha.DatosParametros.FormasPago.CuentaPagoCentro != null ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<Evolution.Application.Dto.Bancos.CuentaBancoDto>() : (CuentaBancoDto)null;
                result.FechaAlta = ficha.DatosContrato.FechaAlta;
                result.FechaBaja = ficha.DatosContrato.FechaBaja;
                // Titular comes from the last DatosCCCPago entry when that entry has a non-empty
                // holder, otherwise from the worker's full name. Without a ficha it stays empty.
                result.Titular = ficha != null && ficha.DatosParametros != null && ficha.DatosParametros.FormasPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago.LastOrDefault() != null && !string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.DatosCCCPago.LastOrDefault().Titular) ? ficha.DatosParametros.FormasPago.DatosCCCPago.LastOrDefault().Titular : trabajador.NombreCompleto;
            }

            return result;
        }

        /// <summary>
        /// The flags decide which amounts the helpers gather. Result is filled by the helpers,
        /// never directly here.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConNominasSEPA(IList<CentroListadoDto> centros, DateTime periodo, bool NominasDelPeriodo, bool PagasExtra, bool EmbargosJudiciales, bool FiniquitosImportesNominas,
            bool FiniquitosImportesLiquidacion, bool atrasos, bool utilizarCuentaBancoCentroTrabajador, bool bonus, bool anticipos, bool visualizarTrabajadoresConFechaDeBaja, MetodoPagoEnum metodoPago)

        {
            IList<TrabajadorListadoDto> result = new List<TrabajadorListadoDto>();

            foreach (var trabajador in ListadoService.GetTrabajadores(centros, periodo, visualizarTrabajadoresConFechaDeBaja))
            {
                // Matches payrolls on the worker and its referenced ficha, with FechaInicio in the
                // same year and month as periodo. The day part of periodo is therefore ignored.
                var nominasTrabajador = RepositoryFactory.GetAll<Nomina>().Where(x => x.Trabajador.Id == trabajador.Id && x.Ficha.Id == trabajador.IdFichaReferida && x.FechaInicio.Year == periodo.Year && x.FechaInicio.Month == periodo.Month).ToList();

                // Created once per worker, so whatever the garnishment helper records in it is
                // shared among that worker's payrolls but not carried over to the next worker.
                Dictionary<int, TrabajadorListadoDto> trabajadoresNoEncontradosArevibir = new Dictionary<int, TrabajadorListadoDto>();
                if (nominasTrabajador.Count > 0)
                {
                    foreach (var nomina in nominasTrabajador)
                    {
                        // With EmbargosJudiciales set, each payroll goes to the garnishment helper
                        // instead of the salary helper, so the two kinds of row are never mixed
                        // for one payroll.
                        if (EmbargosJudiciales)
                        {
                            GetTrabajadoresEmbargosJudicialesSepa(periodo, result, trabajador, trabajadoresNoEncontradosArevibir, nomina, metodoPago);
                        }
                        else
                        {
                            GetTrabajadoresSueldosSepa(periodo, NominasDelPeriodo, PagasExtra, FiniquitosImportesNominas, FiniquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, result, trabajador, nomina, metodoPago);
                        }
                    }
                }
                else if (visualizarTrabajadoresConFechaDeBaja || nominasTrabajador.Count == 0)
                {
                    // A worker with no payroll that month still goes through a helper that builds
                    // salary rows without a payroll.
                    GetTrabajadoresSueldosSepaWithoutNomina(periodo, NominasDelPeriodo, PagasExtra, FiniquitosImportesNominas, FiniquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, result, trabajador, metodoPago);
                }

                //Esto esta puesto aqui y no en el else para que se cojan aunque el trabajador se de de baja y no tenga nomina
                if (anticipos)
                {
                    // Advances are appended after the payroll rows for the same worker, whichever
                    // branch ran above.
                    GetTrabajadoresAnticiposSepa(periodo, utilizarCuentaBancoCentroTrabajador, result, trabajador, metodoPago);
                }
            }

            return result;
        }
        #endregion
    }
}
