/*
 * Recalculates the IRPF accumulated totals of a saved payroll for its month, passes payroll
 * deletion over a date range on to CalculoNominaService, and loads a pay record by id as the DTO
 * that fits its concrete type. RectificarCalculo persists the payroll and its calculation data
 * before it recalculates, so the recalculation works from the stored state.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Nomina, NominaDto>, INominasService
    {
        public NominaDto RectificarCalculo(NominaDto nomina, DatosCalculoNominaDto datosCalculoNomina,
            bool modificarAcumuladosIRPFDeclarados)
        {
            var calculoNomina = new CalculoAcumuladoIRPF(null, RepositoryFactory);
            // The payroll is saved first and the entity is then built from the returned DTO, so
            // the recalculation sees the persisted calculation data attached to it.
            var nominaDto = SaveOrUpdate(nomina);
            nominaDto.DatosCalculoNomina = SaveDatosCalculoNomina(datosCalculoNomina);
            var nominaEntity = EntityFromDto(nominaDto);
            // Only totals of the same ficha in the month and year of FechaInicio count; a payroll
            // starting on the 15th of March matches Mes 3 of that year.
            var acumuladosIRPF = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(ac =>
                ac.IdFicha == nomina.IdFicha
                && ac.Mes == nomina.FechaInicio.Month && ac.Anyo == nomina.FechaInicio.Year).ToList();
            // A total without IdOriginal is the current one, and one with IdOriginal is the
            // earlier declared one; the first match of each kind is used.
            var acumuladoIRPF = acumuladosIRPF.Where(ac => !ac.IdOriginal.HasValue).FirstOrDefault();
            var acumuladoIRPFAnterior = acumuladosIRPF.Where(ac => ac.IdOriginal.HasValue).FirstOrDefault();
            var mus = calculoNomina.CalculateAcumuladoIRPF(nominaEntity, null);
            // The recalculated figures replace the current total's, and the earlier (declared)
            // total's only when modificarAcumuladosIRPFDeclarados is set; each keeps its id and link.
            acumuladoIRPF.CopyPropertyValuesFromDto(mus, cloning: true, ignoreEmpty: false);
            if (modificarAcumuladosIRPFDeclarados && acumuladoIRPFAnterior != null)
            {
                mus.IdOriginal = acumuladoIRPFAnterior.IdOriginal;
                acumuladoIRPFAnterior.CopyPropertyValuesFromDto(mus, cloning: true, ignoreEmpty: false);
            }
            // With one total in the list, both calls save the same object; with two, each is saved
            // once.
            RepositoryFactory.SaveOrUpdate(acumuladosIRPF.FirstOrDefault());
            RepositoryFactory.SaveOrUpdate(acumuladosIRPF.LastOrDefault());
            return nominaDto;
        }

        public void EliminarNominasPosteriores(FichaDto ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            CalculoNominaService.EliminarNominasAnteriores(ficha.Id, fechaInicio, fechaFin);
        }

        public void EliminarNominasPosteriores(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            CalculoNominaService.EliminarNominasAnteriores(fichaId, fechaInicio, fechaFin);
        }

        /// <summary>
        /// Returns null when no Sueldo has the id or its type matches none of the branches. Nomina,
        /// ReciboPagaExtra and ReciboFiniquito all project to NominaDto, while Atraso and
        /// Liquidacion get their own DTOs.
        /// </summary>
        public BaseDto GetSueldo(int id)
        {
            var item = RepositoryFactory.GetAll<Sueldo>().FirstOrDefault(s => s.Id == id);
            if (item == null)
            {
                return null;
            }
            else if (item as Nomina != null)
            {
                return ((Nomina)item).ProjectedAs<NominaDto>(TypeAdapter);
            }
            else if (item as ReciboPagaExtra != null)
            {
                return ((ReciboPagaExtra)item).ProjectedAs<NominaDto>(TypeAdapter);
            }
            else if (item as ReciboFiniquito != null)
            {
                return ((ReciboFiniquito)item).ProjectedAs<NominaDto>(TypeAdapter);
            }
            else if (item as Atraso != null)
            {
                return ((Atraso)item).ProjectedAs<AtrasoDto>(TypeAdapter);
            }
            else if (item as Liquidacion != null)
            {
                return ((Liquidacion)item).ProjectedAs<LiquidacionDto>(TypeAdapter);
            }
            return null;
        }
    }
}
