/*
 * Spreads a bonus amount over the periods (atrasos) it covers, as two methods of BonusService.
 * RepartoDiferenciasProrrateado reworks the existing periods. It first trims each period whose
 * gross base exceeds its computed contribution base. It then shares the given difference among the
 * remaining periods in proportion to their headroom under the maximum contribution limit. Finally
 * it clips periods once the running total passes the bonus amount. CalcularBonusMinimizado builds
 * one period per payroll, filling each up to its computed base, with the last taking the
 * remainder. Every changed period is refilled by RellenarDatosCalculo and recomputed by
 * CalcularAtraso on a new Atraso calculation.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        private void RepartoDiferenciasProrrateado(BonusDto bonus, IList<Nomina> nominas, decimal difereciaBonusImporteBaseTotal)
        {
            var atrasosProcesados = new List<AtrasoDto>();
            var atrasosMaximoBC = new List<AtrasoDto>();
            // The part of bonus.Importe not yet assigned to a period.
            var importeBonusRestante = bonus.Importe;
            foreach (var atraso in bonus.Atrasos)
            {
                var bccAltaYIT = atraso.BCCAlta + atraso.BCCIT;
                var bcpAltaYIT = atraso.BCPAlta + atraso.BCPIT;
                // The computed base is the larger of the CC and CP bases, each being alta plus IT.
                var bcAtrasoCalculado = bccAltaYIT > bcpAltaYIT ? bccAltaYIT : bcpAltaYIT;
                var diferenciaBC = atraso.BrutoCotizableAtraso - bcAtrasoCalculado;
                if (diferenciaBC > 0)
                {
                    // Takes the first payroll whose dates overlap the period; it is null when none
                    // overlaps.
                    var nomina = nominas.Where(x => x.FechaInicio <= atraso.FechaFin && atraso.FechaInicio <= x.FechaFin).FirstOrDefault();
                    // Leaves the gross base equal to the computed base. For example, a gross of
                    // 1,200 against a computed 1,000 gives diferenciaBC 200 and a base of 1,000.
                    atraso.BrutoCotizableAtraso -= diferenciaBC;
                    // The last period takes the unassigned amount, when positive, instead of its
                    // trimmed base.
                    if (bonus.Atrasos.IndexOf(atraso) == bonus.Atrasos.Count - 1 && importeBonusRestante > 0) atraso.BrutoCotizableAtraso = importeBonusRestante;
                    else importeBonusRestante -= atraso.BrutoCotizableAtraso;

                    atraso.Calculo = new Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso();
                    RellenarDatosCalculo(bonus, atraso, nomina);
                    var atrasoNuevo = CalcularAtraso(bonus, atraso, nomina, nominas);
                    atrasosProcesados.Add(atrasoNuevo);
                }
                else
                {
                    // Periods not above their computed base keep their gross and are the ones that
                    // later receive the shared difference.
                    importeBonusRestante -= atraso.BrutoCotizableAtraso;
                    atrasosMaximoBC.Add(atraso);
                }
            }

            foreach (var atraso in atrasosMaximoBC)
            {
                // Uses the calculation the period already carries, since it is not rebuilt before
                // this loop. The daily maximum limit is multiplied by the days contributed in
                // alta.
                var limiteDiarioCC = CalculoNominaFactory.ObtenerLimiteMaximoDiarioCC(RepositoryFactory, atraso.Calculo.Ficha, atraso.Calculo.FechaInicio) * atraso.Calculo.DatosCalculoNomina.DiasCotizadosAlta;
                var limiteDiarioCP = CalculoNominaFactory.ObtenerLimiteMaximoDiarioCP(RepositoryFactory, atraso.Calculo.Ficha, atraso.Calculo.FechaInicio) * atraso.Calculo.DatosCalculoNomina.DiasCotizadosAlta;
                var limite = limiteDiarioCC > limiteDiarioCP ? limiteDiarioCC : limiteDiarioCP;

                var bccAltaYIT = atraso.BCCAlta + atraso.BCCIT;
                var bcpAltaYIT = atraso.BCPAlta + atraso.BCPIT;
                var bcAtrasoCalculado = bccAltaYIT > bcpAltaYIT ? bccAltaYIT : bcpAltaYIT;

                // For example, limits of 4,000 and 3,800 against a base of 3,000 leave a headroom
                // of 1,000.
                atraso.DiferenciaLimiteMaximoBCAtraso = limite - bcAtrasoCalculado;
            }

            // This total is the denominator of every proportional share. If it is zero, every
            // share is zero and the rounding residue places the whole difference on the last
            // capped period.
            var diferenciaLimiteMaximoBCAtrasoTotal = atrasosMaximoBC.Sum(x => x.DiferenciaLimiteMaximoBCAtraso);
            var importeTotalAtrasosSinMaximoBC = atrasosMaximoBC.Sum(x => diferenciaLimiteMaximoBCAtrasoTotal == 0 ? 0m : (difereciaBonusImporteBaseTotal * x.DiferenciaLimiteMaximoBCAtraso / diferenciaLimiteMaximoBCAtrasoTotal).Redondear());
            // Shares are rounded one by one, so their sum can miss the total. For example, 100
            // over three equal headrooms gives 33.33 each, a sum of 99.99 and a residue of -0.01.
            var difereciaRedondeoNeto = importeTotalAtrasosSinMaximoBC - difereciaBonusImporteBaseTotal;

            foreach (var atraso in atrasosMaximoBC)
            {
                decimal importeSumarNuevo = diferenciaLimiteMaximoBCAtrasoTotal == 0 ? 0m : (difereciaBonusImporteBaseTotal * atraso.DiferenciaLimiteMaximoBCAtraso / diferenciaLimiteMaximoBCAtrasoTotal).Redondear();
                atraso.BrutoCotizableAtraso = atraso.BrutoCotizableAtraso + importeSumarNuevo;
                // In that example, the last capped period ends with 33.34, so the shares add up
                // exactly.
                if (difereciaRedondeoNeto != 0 && atrasosMaximoBC.IndexOf(atraso) == atrasosMaximoBC.Count - 1) atraso.BrutoCotizableAtraso -= difereciaRedondeoNeto; //último elemento

                atraso.Calculo = new Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso();
                var nomina = nominas.Where(x => x.FechaInicio <= atraso.FechaFin && atraso.FechaInicio <= x.FechaFin).FirstOrDefault();
                RellenarDatosCalculo(bonus, atraso, nomina);
                var atrasoNuevo = CalcularAtraso(bonus, atraso, nomina, nominas);
                atrasosProcesados.Add(atrasoNuevo);
            }

            var importeBrutoCotizableBonus = new decimal(0);
            var atrasosOrdenados = atrasosProcesados.OrderBy(x => x.FechaInicio).ToList();
            foreach (var atraso in atrasosOrdenados)
            {
                importeBrutoCotizableBonus += atraso.BrutoCotizableAtraso;
                if (importeBrutoCotizableBonus > bonus.Importe)
                {
                    // The base becomes the bonus amount minus the bases of periods ending before
                    // this one starts. The running total is never reset, so later periods also
                    // enter this branch while it stays above the amount.
                    atraso.BrutoCotizableAtraso = bonus.Importe - atrasosOrdenados.Where(x => atraso.FechaInicio > x.FechaFin).Sum(x => x.BrutoCotizableAtraso);

                    atraso.Calculo = new Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso();
                    var nomina = nominas.Where(x => x.FechaInicio <= atraso.FechaFin && atraso.FechaInicio <= x.FechaFin).FirstOrDefault();
                    RellenarDatosCalculo(bonus, atraso, nomina);
                    var atrasoNuevo = CalcularAtraso(bonus, atraso, nomina, nominas);
                    // The recomputed period replaces the entry in atrasosProcesados, which is what
                    // the final ordering reads.
                    atrasosProcesados[atrasosProcesados.IndexOf(atraso)] = atrasoNuevo;
                }
            }

            // The count is zero only when bonus.Atrasos was empty; the collection is then left as
            // it was.
            if (atrasosProcesados.Count > 0)
                bonus.Atrasos = new ObservableCollection<AtrasoDto>(atrasosProcesados.OrderBy(x => x.FechaInicio));
        }

        private void CalcularBonusMinimizado(BonusDto bonus, IList<Nomina> nominas)
        {
            // Drops any existing periods, so an empty nominas list leaves the bonus with none.
            bonus.Atrasos = new System.Collections.ObjectModel.ObservableCollection<AtrasoDto>();
            var importeBruto = bonus.Importe;
            foreach (var nomina in nominas)
            {
                var brutoCotizable = new decimal(0);
                AtrasoDto atraso = new AtrasoDto(nomina.FechaInicio, nomina.FechaFin, bonus.PeriodoDevengo, nomina.Ficha.ProjectedAs<FichaListDto>(), nomina.Trabajador.ProjectedAs<TrabajadorListDto>());
                // The first calculation is a probe: the period is given all the unassigned amount,
                // and its resulting bases show how much it can hold.
                atraso.BrutoCotizableAtraso = importeBruto;
                atraso.Calculo = new Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso();
                RellenarDatosCalculo(bonus, atraso, nomina);
                atraso = CalcularAtraso(bonus, atraso, nomina, nominas);
                var bccAltaYIT = atraso.BCCAlta + atraso.BCCIT;
                var bcpAltaYIT = atraso.BCPAlta + atraso.BCPIT;
                if (bccAltaYIT >= bcpAltaYIT) brutoCotizable = bccAltaYIT;
                else brutoCotizable = bcpAltaYIT;
                                
                // For example, a bonus of 1,000 over two payrolls whose first probe yields 600
                // gives 600 and then 400. If nothing remains, the last keeps its computed base.
                if (nominas.IndexOf(nomina) == nominas.Count - 1 && importeBruto > 0) brutoCotizable = importeBruto; //último elemento
                else importeBruto -= brutoCotizable;

                atraso.BrutoCotizableAtraso = brutoCotizable;
                // Recomputes the period with the base actually assigned.
                atraso.Calculo = new Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso();
                RellenarDatosCalculo(bonus, atraso, nomina);
                atraso = CalcularAtraso(bonus, atraso, nomina, nominas);
                bonus.Atrasos.Add(atraso);
            }
        }


    }
}
