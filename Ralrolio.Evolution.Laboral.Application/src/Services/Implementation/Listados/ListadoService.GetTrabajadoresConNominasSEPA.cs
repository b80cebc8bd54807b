/*
 * Builds the payment rows for a SEPA transfer for one month. It loads the workers of the given
 * centres, then finds each worker's payrolls for that month and passes each payroll to either the
 * court-garnishment handler or the salary handler. Workers with no payroll that month go to a
 * separate handler. Advances are added per worker when requested. Every handler appends to one
 * shared list, which is returned. A private helper turns a worker row into a blank payment row for
 * those handlers to fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Bancos;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Core.Application.Dto;
using System.Transactions;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency
    {
        #region Métodos Privados

        /// <summary>
        /// Copies the identity, centre and company fields from the worker row. IBAN and BIC start
        /// empty, the amount starts at zero and the row starts unselectable. TipoLiquidacion falls
        /// back to No when there is no payroll or it has no value. The centre account comes from
        /// the payroll's record, projected to CuentaBancoDto.
        /// </summary>
        private TrabajadorListadoDto CrearTrabajadorPagoSueldo(TrabajadorListadoDto trabajador, Nomina nomina, Ficha ficha = null)
        {
            var trabajadorPago = new TrabajadorListadoDto
            {
                Id = trabajador.Id,
                IdFichaReferida = trabajador.IdFichaReferida,
                NifCif = trabajador.NifCif,
                NombreTrabajador = trabajador.NombreTrabajador,
                CodigoCentro = trabajador.CodigoCentro,
                NombreCentro = trabajador.NombreCentro,
                IdCentro = trabajador.IdCentro,
                CodigoEmpresa = trabajador.CodigoEmpresa,
                NombreEmpresa = trabajador.NombreEmpresa,
                IdEmpresaLaboral=trabajador.IdEmpresaLaboral,
                CifEmpresa=trabajador.CifEmpresa,
                CodigoTrabajador=trabajador.CodigoTrabajador,
                IBAN=string.Empty,
                BIC=string.Empty,
                TipoLiquidacion = nomina != null && nomina.TipoLiquidacion.HasValue ? nomina.TipoLiquidacion.Value : TipoLiquidacionEnum.No,
                Importe = 0,
                CuentaPagoCentro =  (nomina != null && nomina.Ficha.DatosParametros.FormasPago.CuentaPagoCentro != null) ? nomina.Ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>() : null,
                IsSelectable = false
            };

            // A supplied record overrides the payroll's centre account. This also clears it to
            // null when that record has no centre account.
            if (ficha != null)
                trabajadorPago.CuentaPagoCentro = (ficha != null && ficha.DatosParametros.FormasPago.CuentaPagoCentro != null) ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>() : null; 

            return trabajadorPago;
        }

        #endregion

        #region SEPA

        /// <summary>
        /// Each boolean chooses which kinds of payment go into the result. EmbargosJudiciales
        /// switches payroll handling to garnishments only.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConNominasSEPA(IList<CentroListadoDto> centros, DateTime periodo, bool NominasDelPeriodo,
            bool PagasExtra, bool EmbargosJudiciales, bool FiniquitosImportesNominas, bool FiniquitosImportesLiquidacion, bool atrasos, bool  utilizarCuentaBancoCentroTrabajador
            , bool bonus, bool anticipos, bool visualizarTrabajadoresConFechaDeBaja)
        {
            var nominasPagos = new List<TrabajadorListadoDto>();
            // Whether workers with a leave date are included depends on
            // visualizarTrabajadoresConFechaDeBaja.
            var trabajadores = GetTrabajadores(centros, periodo, visualizarTrabajadoresConFechaDeBaja);

            foreach (var trabajador in trabajadores)
            {
                // A payroll matches only on both the worker Id and the worker's IdFichaReferida,
                // and on the year and month of FechaInicio. The day is ignored, so any payroll
                // starting in the same month and year as periodo is picked.
                var nominas = RepositoryFactory.GetAll<Nomina>().Where(x => x.Trabajador.Id == trabajador.Id
                    && x.Ficha.Id == trabajador.IdFichaReferida
                    && x.FechaInicio.Year == periodo.Year && x.FechaInicio.Month == periodo.Month).ToList();

                // Only the garnishment handler uses this map. It is created fresh for each worker,
                // so entries never carry over between workers.
                var dtos = new Dictionary<int, TrabajadorListadoDto>();
                if (nominas.Count > 0)
                {
                    foreach (var nomina in nominas)
                    {
                        // The flag is checked for each payroll. When it is set, the salary handler
                        // never runs, so payrolls yield only garnishment rows.
                        if (EmbargosJudiciales)
                        {
                            GetTrabajadoresEmbargosJudicialesSepa(nominasPagos, trabajador, dtos, nomina);
                        }
                        else
                        {
                            GetTrabajadoresSueldosSepa(periodo, NominasDelPeriodo, PagasExtra, FiniquitosImportesNominas, FiniquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, nominasPagos, trabajador, nomina);
                        }
                    }
                }
                else if (visualizarTrabajadoresConFechaDeBaja ||(!visualizarTrabajadoresConFechaDeBaja && nominas.Count == 0) )
                {
                    // This branch is reached only when no payroll matched, so every such worker is
                    // passed to the handler without a payroll.
                    GetTrabajadoresSueldosSepaWithoutNomina(periodo, NominasDelPeriodo, PagasExtra, FiniquitosImportesNominas, FiniquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, nominasPagos, trabajador);
                }
                // Advances are added whether or not a payroll matched, and regardless of the
                // garnishment flag.
                if (anticipos)
                {
                    GetTrabajadoresAnticiposSepa(periodo, utilizarCuentaBancoCentroTrabajador, nominasPagos, trabajador);
                }
            }
            // The list is empty when no worker produced a row.
            return nominasPagos;
        }
        #endregion
    }
}
