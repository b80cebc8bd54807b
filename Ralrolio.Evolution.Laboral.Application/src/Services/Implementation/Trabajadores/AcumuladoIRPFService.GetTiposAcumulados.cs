/*
 * Labels each month of a listing as "Manual" or "Calculado" by comparing the stored accumulated
 * IRPF row for that month with the row its IdOriginal points to. For each month from 1 to 12 in
 * calendar order, the first matching row in actuales is projected to a DTO. Its Original is then
 * loaded by id from the repository and projected, and TieneAlgunaModificacion on that pair picks
 * the label written into the month's Tipo field. The twelve blocks are independent and share only
 * the elemento they write into and the repository they read. GetDatosAcumuladoIRPFNew calls this
 * right after building each listing, before GetIRPF and the period and totals steps, passing the
 * rows of one record and one year.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Domain;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        /// <summary>
        /// Sets each month's Tipo field on elemento from the stored IRPF accumulated record for
        /// that month; months with no record in actuales keep whatever value the field already had.
        /// </summary>
        private void GetTiposAcumulados(ListadosAcumuladosIRPFTrabajadorDto elemento, IList<AcumuladoIRPF> actuales)
        {
            // Only the first record with Mes == 1 is used; any further January records in actuales
            // are ignored. The projection to AcumuladoIRPFDto happens only when a match exists, so
            // an empty list leaves every month untouched.
            AcumuladoIRPFDto acumuladoEnero = actuales.FirstOrDefault(x => x.Mes == 01) != null ? actuales.Where(x => x.Mes == 01).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            // A month with no row in actuales leaves TipoEnero holding whatever the listing
            // already had, so only months that exist are relabelled.
            if (acumuladoEnero != null)
            {
                // IdOriginal.Value throws if the month's record has no original id, so every
                // record passed in for months 1 to 12 must point to the record it was derived
                // from. GetById is called once per present month, so up to twelve lookups run per
                // worker.
                acumuladoEnero.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoEnero.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                // Original has to be assigned before TieneAlgunaModificacion is called, because
                // the comparison against the original record is what decides between "Manual" and
                // "Calculado". The null check on acumuladoEnero is always true inside this block.
                elemento.TipoEnero = acumuladoEnero != null && acumuladoEnero.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // Each block scans actuales twice, once to test for a match and once to fetch it. Both
            // scans return the same first row with Mes 2, so the test and the value always agree.
            AcumuladoIRPFDto acumuladoFebrero = actuales.FirstOrDefault(x => x.Mes == 02) != null ? actuales.Where(x => x.Mes == 02).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoFebrero != null)
            {
                // The original DTO exists only in this local variable for the comparison. Nothing
                // is written back to the repository, and elemento receives only the label string.
                acumuladoFebrero.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoFebrero.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                // Example: if the February row differs from its original in what
                // TieneAlgunaModificacion checks, TipoFebrero becomes "Manual"; if they match, it
                // becomes "Calculado".
                elemento.TipoFebrero = acumuladoFebrero != null && acumuladoFebrero.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // The literal 03 is the integer 3, and the leading zero changes nothing in C#; months
            // 10 to 12 are written without one and compare the same way.
            AcumuladoIRPFDto acumuladoMarzo = actuales.FirstOrDefault(x => x.Mes == 03) != null ? actuales.Where(x => x.Mes == 03).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoMarzo != null)
            {
                acumuladoMarzo.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoMarzo.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoMarzo = acumuladoMarzo != null && acumuladoMarzo.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // Each month has its own DTO variable, so loading one month's Original never affects
            // another month's label or comparison.
            AcumuladoIRPFDto acumuladoAbril = actuales.FirstOrDefault(x => x.Mes == 04) != null ? actuales.Where(x => x.Mes == 04).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoAbril != null)
            {
                acumuladoAbril.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoAbril.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoAbril = acumuladoAbril != null && acumuladoAbril.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            AcumuladoIRPFDto acumuladoMayo = actuales.FirstOrDefault(x => x.Mes == 05) != null ? actuales.Where(x => x.Mes == 05).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoMayo != null)
            {
                acumuladoMayo.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoMayo.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoMayo = acumuladoMayo != null && acumuladoMayo.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }
            
            AcumuladoIRPFDto acumuladoJunio = actuales.FirstOrDefault(x => x.Mes == 06) != null ? actuales.Where(x => x.Mes == 06).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoJunio != null)
            {
                acumuladoJunio.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoJunio.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoJunio = acumuladoJunio != null && acumuladoJunio.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            AcumuladoIRPFDto acumuladoJulio = actuales.FirstOrDefault(x => x.Mes == 07) != null ? actuales.Where(x => x.Mes == 07).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoJulio != null)
            {
                acumuladoJulio.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoJulio.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoJulio = acumuladoJulio != null && acumuladoJulio.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // If actuales held rows from several records, the first row with Mes 8 would win
            // whichever record it came from. The caller in GetDatosAcumuladoIRPFNew filters the
            // rows to one record and one year first.
            AcumuladoIRPFDto acumuladoAgosto = actuales.FirstOrDefault(x => x.Mes == 08) != null ? actuales.Where(x => x.Mes == 08).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoAgosto != null)
            {
                acumuladoAgosto.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoAgosto.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoAgosto = acumuladoAgosto != null && acumuladoAgosto.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // The two labels are fixed literal strings and are not translated, unlike GetIRPF,
            // which translates its description through ResourceProviderFactory.
            AcumuladoIRPFDto acumuladoSeptiembre = actuales.FirstOrDefault(x => x.Mes == 09) != null ? actuales.Where(x => x.Mes == 09).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoSeptiembre != null)
            {
                acumuladoSeptiembre.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoSeptiembre.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoSeptiembre = acumuladoSeptiembre != null && acumuladoSeptiembre.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            AcumuladoIRPFDto acumuladoOctubre = actuales.FirstOrDefault(x => x.Mes == 10) != null ? actuales.Where(x => x.Mes == 10).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoOctubre != null)
            {
                acumuladoOctubre.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoOctubre.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoOctubre = acumuladoOctubre != null && acumuladoOctubre.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // Since every block searches actuales from the start, the work is twelve scans of the
            // list plus one repository read for each month present.
            AcumuladoIRPFDto acumuladoNoviembre = actuales.FirstOrDefault(x => x.Mes == 11) != null ? actuales.Where(x => x.Mes == 11).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            if (acumuladoNoviembre != null)
            {
                acumuladoNoviembre.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoNoviembre.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                elemento.TipoNoviembre = acumuladoNoviembre != null && acumuladoNoviembre.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }

            // Months are matched by number 1 to 12; a record whose Mes falls outside that range is
            // never read here.
            AcumuladoIRPFDto acumuladoDiciembre = actuales.FirstOrDefault(x => x.Mes == 12) != null ? actuales.Where(x => x.Mes == 12).FirstOrDefault().ProjectedAs<AcumuladoIRPFDto>() : null;
            // As in every month, December writes only when a row exists. With an empty actuales
            // the method changes nothing on elemento and makes no repository call.
            if (acumuladoDiciembre != null)
            {
                acumuladoDiciembre.Original = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoDiciembre.IdOriginal.Value).ProjectedAs<AcumuladoIRPFDto>();
                // After the method returns, each month that had a row holds exactly one of the two
                // strings "Manual" or "Calculado", and every other month keeps its earlier value.
                elemento.TipoDiciembre = acumuladoDiciembre != null && acumuladoDiciembre.TieneAlgunaModificacion() ? "Manual" : "Calculado";
            }
        }
    }
}
