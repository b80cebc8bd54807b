/*
 * Builds bonus DTOs for lists of workers and turns them into report rows. For a given bonus number
 * it returns each worker's stored bonuses, or a fresh draft when none exists and the worker has
 * payrolls in the distribution window. It also gathers bonuses that carry arrears within an
 * accrual range and flattens them into one listing row per worker, costing every arrear through
 * the payroll cost helpers. CalcularBonus hands a bonus and its payrolls to the prorated or
 * minimized routine according to its generation mode. Repository reads go through
 * RepositoryFactory, and SetFicha needs the worker and accrual period already set on the bonus.
 */
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        #region Metodos

        #region p3
        /// <summary>
        /// Each worker yields either all of its stored bonuses with this number, or at most one
        /// unsaved draft. The final OrderBy is stable and every returned bonus has the same Numero,
        /// so the result keeps the order of the input workers.
        /// </summary>
        public IEnumerable<BonusDto> GetBonus(IList<TrabajadorListadoDto> trabajadores, DateTime fechaDevengo, int numeroBonus, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, ModoGeneracionBonus modo, MotivoAtrasoEnum motivo, ConceptoSalarialDto conceptoBonus)
        {
            IList<BonusDto> resultado = new List<BonusDto>();
            foreach (TrabajadorListadoDto trabajador in trabajadores)
            {
                IList<Bonus> bonus = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && x.Numero == numeroBonus).ToList().Where(x => x.Numero == numeroBonus).ToList();
                BonusDto dtoBonus = null;
                if (bonus == null || bonus.Count == 0)
                {
                    // The draft takes its dates, number, mode and reason from the arguments, and
                    // its worker, company and centre from the listing row.
                    dtoBonus = NewDto();
                    dtoBonus.PeriodoDevengo = fechaDevengo;
                    dtoBonus.FechaControl = fechaControl;
                    dtoBonus.FechaCompensacionDesde = fechaDistribucionDesde;
                    dtoBonus.FechaCompensacionHasta = fechaDistribucionHasta;
                    dtoBonus.Numero = numeroBonus;
                    dtoBonus.ModoGeneracion = modo;
                    dtoBonus.Motivo = motivo;
                    dtoBonus.Trabajador = trabajador.ToTrabajadorListDto();
                    // SetFicha reads Trabajador.Id and PeriodoDevengo, so both must be assigned
                    // before this call.
                    dtoBonus.Ficha = this.SetFicha(dtoBonus);
                    dtoBonus.Empresa = trabajador.ToEmpresaListDto();
                    dtoBonus.Centro = trabajador.ToCentroListDto();
                    dtoBonus.Concepto = conceptoBonus;

                    // A draft is returned only when the worker has at least one payroll between
                    // the distribution dates. For example, a worker hired after
                    // fechaDistribucionHasta gets no draft at all.
                    int numeroNominas = trabajador != null ? RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(trabajador.Id, fechaDistribucionDesde, fechaDistribucionHasta)).Count() : 0;
                    if (numeroNominas > 0)
                        resultado.Add(dtoBonus);
                }
                else
                {
                    foreach (var itemBonus in bonus)
                    {
                        dtoBonus = itemBonus.ProjectedAs<BonusDto>();
                        // Stored bonuses also get the caller's concept, which replaces whatever
                        // the projection produced.
                        dtoBonus.Concepto = conceptoBonus;
                        resultado.Add(dtoBonus);
                    }
                }
            }
            return resultado.OrderBy(x => x.Numero);
        }
        #endregion

        #region Metodos consulta atrasos
        /// <summary>
        /// Selects bonuses whose accrual period lies in the inclusive range [periodoInicial,
        /// periodoFinal]. It keeps only those that have arrears, and sorts the combined result of
        /// all workers by accrual period.
        /// </summary>
        public IEnumerable<BonusDto> GetBonus(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal)
        {
            IList<BonusDto> resultado = new List<BonusDto>();
            foreach (TrabajadorListadoDto trabajador in trabajadores)
            {
                IList<Bonus> bonus = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo <= periodoFinal && x.PeriodoDevengo >= periodoInicial).ToList();

                BonusDto dtoBonus = null;
                foreach (var itemBonus in bonus)
                {
                    dtoBonus = null;
                    if(itemBonus!=null) dtoBonus = itemBonus.ProjectedAs<BonusDto>();
                    // Bonuses without arrears are dropped here because the arrears listing has
                    // nothing to show for them.
                    if (dtoBonus.Atrasos != null && itemBonus.Atrasos.Count > 0)
                        resultado.Add(dtoBonus);
                }
            }
            return resultado.OrderBy(x => x.PeriodoDevengo);
        }
        #endregion

        #region Metodo para informes
        /// <summary>
        /// Groups the bonuses by worker id. The first bonus of each group creates that worker's row
        /// and sets its period, company and worker name. Every later bonus only appends its
        /// arrears. For example, bonuses A and B of worker 7 produce one row with A's period and
        /// the arrears of both A and B. A null or empty input returns an empty list.
        /// </summary>
        public IList<BonusListadoDto> GetBonusListado(IList<BonusDto> bonuses)
        {
            IList<BonusListadoDto> atrasosListado = new List<BonusListadoDto>();

            if (bonuses != null && bonuses.Count > 0)
            {
                Dictionary<int, List<BonusDto>> bonusesAgrupadosPorTrabajador = bonuses.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());
                BonusListadoDto bonusListado;
                foreach (KeyValuePair<int, List<BonusDto>> atraso in bonusesAgrupadosPorTrabajador)
                {
                    bonusListado = null;
                    foreach (BonusDto item in atraso.Value)
                    {
                        if (bonusListado == null)
                            bonusListado = NewBonusListado(item);
                        else
                        {
                            AddBonus(bonusListado, item);
                        }
                    }
                    if (bonusListado != null)
                    {
                        atrasosListado.Add(bonusListado);
                    }
                }
            }

            return atrasosListado;
        }

        public IList<BonusListadoDto> GetBonusListado(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal)
        {
            // Feeds the arrears query for the date range straight into the grouping overload.
            return GetBonusListado(GetBonus(trabajadores, periodoInicial, periodoFinal).ToList());
        }

        public IList<BonusListadoDto> GetBonusListado(IList<int> bonusIds)
        {
            // Ids that match no stored bonus are simply absent from the result. Sorting by accrual
            // period means each worker's row takes the period of that worker's earliest bonus.
            return GetBonusListado(RepositoryFactory.GetAll<Bonus>().Where(x => bonusIds.Contains(x.Id)).ToList()
                                                    .Select(x => x.ProjectedAs<BonusDto>()).OrderBy(x => x.PeriodoDevengo).ToList());
        }

        /// <summary>
        /// Builds a row with an empty arrears list first, because AddBonus appends to that list.
        /// </summary>
        public BonusListadoDto NewBonusListado(BonusDto bonus)
        {
            BonusListadoDto bonusListado = new BonusListadoDto();
            bonusListado.Periodo = bonus.PeriodoDevengo;
            bonusListado.Empresa = bonus.Empresa.NombreEmpresa;
            bonusListado.Trabajador = bonus.Trabajador.ToString();
            bonusListado.Atrasos = new List<AtrasoListadoBonusDto>();
            AddBonus(bonusListado, bonus);
            return bonusListado;
        }

        /// <summary>
        /// Appends one report line per arrear of the bonus. A null bonus, or one whose Atrasos is
        /// null, adds nothing.
        /// </summary>
        public void AddBonus(BonusListadoDto bonusListado, BonusDto bonus)
        {
            if (bonus != null && bonus.Atrasos!=null)
            {
                AtrasoListadoBonusDto atrasoTemporal;
                foreach (var itemAtraso in bonus.Atrasos)
                {
                    atrasoTemporal = new AtrasoListadoBonusDto();
                    // Each arrear is costed on its own as a single-item list, because the cost
                    // helpers take a list of calculations. A bonus read back from storage (as the
                    // listing reads it) holds no calculation beside its arrear: the stored arrear is costed.
                    var nominas = new List<Atraso>();
                    nominas.Add(itemAtraso.Calculo ?? RepositoryFactory.GetById<Atraso>(itemAtraso.Id));
                    atrasoTemporal.Atraso = itemAtraso;
                    atrasoTemporal.NumeroBonus = bonus.Numero;
                    // The reason is shown as its translated text, and the control date is moved to
                    // the last day of its month.
                    atrasoTemporal.Motivo = bonus.Motivo.GetTranslatedValue();
                    atrasoTemporal.Devengo = bonus.PeriodoDevengo;
                    atrasoTemporal.FechaControl = bonus.FechaControl.EndOfMonth();
                    // The IRPF deduction, TC1 cost and total company cost are each computed from
                    // the same single-arrear list, so they describe that arrear alone.
                    atrasoTemporal.DescuentoIRPF = CalculoImportesCostesNominaHelper.GetDeduccionesIRPF(nominas);
                    atrasoTemporal.CosteTC1 = CalculoImportesCostesNominaHelper.GetCosteTC1(nominas, RepositoryFactory, false);
                    atrasoTemporal.TotalCosteEmpresa = CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(nominas, RepositoryFactory);

                    bonusListado.Atrasos.Add(atrasoTemporal);
                }
            }
        }

        #endregion

        #region Calcular bonus (nominas -> conceptos)

        /// <summary>
        /// Dispatches the payroll calculation for a bonus according to its generation mode.
        /// </summary>
        public void CalcularBonus(BonusDto bonus)
        {
            DateTime fechaDesde = bonus.FechaCompensacionDesde.StartOfMonth();
            DateTime fechaHasta = bonus.FechaCompensacionHasta.EndOfMonth();
            if (bonus.Trabajador != null)
            {
                // SetFicha keeps any file already on the bonus and looks one up only when none is
                // set.
                bonus.Ficha = this.SetFicha(bonus);
            }
            else
                bonus.Ficha = null;


            // Obtenemos las nóminas correspondientes:
            IList<Nomina> nominas = NominasService.ObtenerNominasEntityDelPeriodo(bonus.FechaCompensacionDesde, bonus.FechaCompensacionHasta, bonus.Trabajador.Id).OrderBy(x => x.FechaInicio).ToList();

            // Nothing is calculated when the compensation window has no payrolls, or when the mode
            // is neither prorated nor minimized. The payrolls are handed over sorted by start
            // date.
            if (nominas!=null && nominas.Count>0)
            {
                // Calculamos los bonus en nóminas prorrateadas:
                if (bonus.ModoGeneracion == ModoGeneracionBonus.BonusProrrateado)
                {
                    CalcularBonusProrrateado(bonus, nominas);
                }
                // Calculamos los bonus en nóminas minimizadas:
                else if (bonus.ModoGeneracion == ModoGeneracionBonus.BonusMinimizado)
                {
                    CalcularBonusMinimizado(bonus, nominas);
                }
            }
        }

        /// <summary>
        /// Picks the worker file for the bonus and stores it on the bonus as well as returning it.
        /// The chosen file is the highest-numbered one in the accrual month, or the worker's
        /// highest-numbered file overall when none falls in that month. For example, with files 1,
        /// 2 and 3, where 2 and 3 fall in the accrual month, file 3 is chosen.
        /// </summary>
        private FichaListDto SetFicha(BonusDto bonus)
        {
            if (bonus.Ficha == null)
            {
                Trabajador trabajador = RepositoryFactory.GetById<Trabajador>(bonus.Trabajador.Id);
                var fichasTemporal = trabajador.GetFichasEnMismoMes(bonus.PeriodoDevengo.StartOfMonth(), bonus.PeriodoDevengo.EndOfMonth()).OrderBy(x => x.Numero).ToList();
                Ficha fichaTemporal = null;
                if (fichasTemporal != null && fichasTemporal.Count > 0)
                {
                    fichaTemporal = fichasTemporal.Last();
                    if (fichaTemporal != null) bonus.Ficha = fichaTemporal.ProjectedAs<FichaListDto>();
                }
                else
                {
                    fichaTemporal = trabajador.Fichas.OrderBy(x => x.Numero).Last();
                    if (fichaTemporal != null) bonus.Ficha = fichaTemporal.ProjectedAs<FichaListDto>();
                }
            }
            return bonus.Ficha;
        }
        #endregion

        #endregion
    }
}
