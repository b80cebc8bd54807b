/*
 * Part of the IRPF accumulated-totals service that stores edited monthly records, checks whether
 * an edited record for a ficha and month still differs from its original, and deletes the
 * accumulated records for a period. An edited record is an entity whose IdOriginal points to
 * another record with the same year, month, worker and ficha. The save method creates that linked
 * original when it is missing, and the comparison method follows the same link back. All reads and
 * writes go through RepositoryFactory.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        /// <summary>
        /// Persists only the DTOs that are not originals and report changes, and ignores every
        /// other entry. If Acumulados is empty, nothing is written and the method returns true.
        /// </summary>
        public bool SaveDatosAcumuladoIRPF(DatosAcumuladoIRPFDto datos)
        {
            // Nothing in the method sets this to false, so the method returns true whenever the
            // loop finishes without an exception.
            bool success = true;
            foreach (var acumulado in datos.Acumulados)
            {
                if (!acumulado.EsOriginal && acumulado.HasChanges)
                {
                    var e = EntityFromDto(acumulado);
                    // An edited record with no link yet gets a fresh original built by the factory
                    // from its own year, month, worker and ficha. The original must be saved first
                    // so that it has an Id before the edited record refers to it.
                    if (!acumulado.IdOriginal.HasValue)
                    {
                        var original = AcumuladoIRPFFactory.CreateAcumuladoIRPF(e.Anyo, e.Mes, e.IdTrabajador, e.IdFicha, e.Trabajador);
                        RepositoryFactory.SaveOrUpdate<AcumuladoIRPF>(original);
                        // Among the stored records with the same year, month, worker and ficha,
                        // the largest Id is taken as the new original's Id. For example, if Ids 40
                        // and 57 match after the save, IdOriginal becomes 57. Max throws if no row
                        // matches.
                        var idOriginal = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(a => a.Anyo == acumulado.Anyo &&
                            a.Mes == acumulado.Mes && a.IdTrabajador == acumulado.IdTrabajador && a.IdFicha == acumulado.IdFicha).Max(a => a.Id);
                        e.IdOriginal = idOriginal;
                    }
                    // The edited record is written last, after IdOriginal has been set when it was
                    // missing.
                    RepositoryFactory.SaveOrUpdate<AcumuladoIRPF>(e);
                }
            }
            return success;
        }

        /// <summary>
        /// Returns true only when an edited record exists for the ficha in the period's month and
        /// year, and at least one of its amounts differs from the record its IdOriginal points to.
        /// </summary>
        public bool HayAcumuladosIRPFModificados(FichaDto ficha, DateTime periodo)
        {
            // Only the first edited record found is checked, and the day and time of periodo are
            // not used in the filter.
            var acumuladoModif = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(ac => ac.IdFicha == ficha.Id && ac.Mes == periodo.Month && ac.Anyo == periodo.Year && ac.IdOriginal.HasValue).FirstOrDefault();
            // If the ficha has no edited record in that month, the period counts as unmodified.
            if (acumuladoModif == null)
                return false;
            var acumuladoOrigen = RepositoryFactory.GetById<AcumuladoIRPF>(acumuladoModif.IdOriginal.Value);
            // An IdOriginal that points to no stored record also counts as unmodified.
            if (acumuladoOrigen == null)
                return false;
            // Every listed amount must match for the record to count as unchanged. A difference in
            // any single field, such as Premios 100 against 120, skips this return, and the method
            // returns true.
            if (acumuladoModif.IRPF == acumuladoOrigen.IRPF &&
                acumuladoModif.Retribuciones == acumuladoOrigen.Retribuciones &&
                acumuladoModif.Retenciones == acumuladoOrigen.Retenciones &&
                acumuladoModif.ValoracionEnEspecie == acumuladoOrigen.ValoracionEnEspecie &&
                acumuladoModif.IngresoACuentaEnEspecie == acumuladoOrigen.IngresoACuentaEnEspecie &&
                acumuladoModif.IngresoRepercutidoEnEspecie == acumuladoOrigen.IngresoRepercutidoEnEspecie &&
                acumuladoModif.PagasExtraPercepcionesDinerarias == acumuladoOrigen.PagasExtraPercepcionesDinerarias &&
                acumuladoModif.PagasExtraRetencionesDinerarias == acumuladoOrigen.PagasExtraRetencionesDinerarias &&
                acumuladoModif.ILTPercepcionesDinerarias == acumuladoOrigen.ILTPercepcionesDinerarias &&
                acumuladoModif.ILTRetencionesDinerarias == acumuladoOrigen.ILTRetencionesDinerarias &&
                acumuladoModif.ILTValoracionPercepcionesEnEspecie == acumuladoOrigen.ILTValoracionPercepcionesEnEspecie &&
                acumuladoModif.ILTIngresosACuenta == acumuladoOrigen.ILTIngresosACuenta &&
                acumuladoModif.ILTIngresosACuentaRepercutidos == acumuladoOrigen.ILTIngresosACuentaRepercutidos &&
                acumuladoModif.AtrasosActualPercepcionesDinerarias == acumuladoOrigen.AtrasosActualPercepcionesDinerarias &&
                acumuladoModif.AtrasosActualRetencionesDinerarias == acumuladoOrigen.AtrasosActualRetencionesDinerarias &&
                acumuladoModif.AtrasosAnterior_1PercepcionesDinerarias == acumuladoOrigen.AtrasosAnterior_1PercepcionesDinerarias &&
                acumuladoModif.AtrasosAnterior_1RetencionesDinerarias == acumuladoOrigen.AtrasosAnterior_1RetencionesDinerarias &&
                acumuladoModif.AtrasosAnterior_1DescuentoSegSocial == acumuladoOrigen.AtrasosAnterior_1DescuentoSegSocial &&
                acumuladoModif.AtrasosAnterior_2PercepcionesDinerarias == acumuladoOrigen.AtrasosAnterior_2PercepcionesDinerarias &&
                acumuladoModif.AtrasosAnterior_2RetencionesDinerarias == acumuladoOrigen.AtrasosAnterior_2RetencionesDinerarias &&
                acumuladoModif.AtrasosAnterior_2DescuentoSegSocial == acumuladoOrigen.AtrasosAnterior_2DescuentoSegSocial &&
                acumuladoModif.AtrasosAnterior_3PercepcionesDinerarias == acumuladoOrigen.AtrasosAnterior_3PercepcionesDinerarias &&
                acumuladoModif.AtrasosAnterior_3RetencionesDinerarias == acumuladoOrigen.AtrasosAnterior_3RetencionesDinerarias &&
                acumuladoModif.AtrasosAnterior_3DescuentoSegSocial == acumuladoOrigen.AtrasosAnterior_3DescuentoSegSocial &&
                acumuladoModif.AtrasosAnterior_4PercepcionesDinerarias == acumuladoOrigen.AtrasosAnterior_4PercepcionesDinerarias &&
                acumuladoModif.AtrasosAnterior_4RetencionesDinerarias == acumuladoOrigen.AtrasosAnterior_4RetencionesDinerarias &&
                acumuladoModif.AtrasosAnterior_4DescuentoSegSocial == acumuladoOrigen.AtrasosAnterior_4DescuentoSegSocial &&
                acumuladoModif.DietasGastosViajes == acumuladoOrigen.DietasGastosViajes &&
                acumuladoModif.IndemnizacionDespido == acumuladoOrigen.IndemnizacionDespido &&
                acumuladoModif.AportacionEmpresaRD4392007 == acumuladoOrigen.AportacionEmpresaRD4392007 &&
                acumuladoModif.OtrasRetribucionesImporte == acumuladoOrigen.OtrasRetribucionesImporte &&
                acumuladoModif.EnEspecie == acumuladoOrigen.EnEspecie &&
                acumuladoModif.AportacionEmpresaPlanesPensiones == acumuladoOrigen.AportacionEmpresaPlanesPensiones &&
                acumuladoModif.AportaconEmpresaMutuaPreSoc == acumuladoOrigen.AportaconEmpresaMutuaPreSoc &&
                acumuladoModif.DerechosPasivosMutualidad == acumuladoOrigen.DerechosPasivosMutualidad &&
                acumuladoModif.DescuentosPrestamos == acumuladoOrigen.DescuentosPrestamos &&
                acumuladoModif.DescuentosEmbargos == acumuladoOrigen.DescuentosEmbargos &&
                acumuladoModif.CDImagen == acumuladoOrigen.CDImagen &&
                acumuladoModif.RetenDImagen == acumuladoOrigen.RetenDImagen &&
                acumuladoModif.CDImagenEnEspecie == acumuladoOrigen.CDImagenEnEspecie &&
                acumuladoModif.ImgresoACuentaEnEspecie == acumuladoOrigen.ImgresoACuentaEnEspecie &&
                acumuladoModif.IngresoRepercutidoCDImagenEnEspecie == acumuladoOrigen.IngresoRepercutidoCDImagenEnEspecie &&
                acumuladoModif.Premios == acumuladoOrigen.Premios &&
                acumuladoModif.RetenPremios == acumuladoOrigen.RetenPremios &&
                acumuladoModif.PremiosEnEspecie == acumuladoOrigen.PremiosEnEspecie &&
                acumuladoModif.PremiosImgresoACuentaEnEspecie == acumuladoOrigen.PremiosImgresoACuentaEnEspecie &&
                acumuladoModif.PremiosIngresoRepercutidoEnEspecie == acumuladoOrigen.PremiosIngresoRepercutidoEnEspecie)
                    return false;
            return true;
        }

        /// <summary>
        /// Hands the deletion to CalculoAcumuladoIRPF, built here with a null first argument and
        /// this service's RepositoryFactory. The ficha Id, the period and false are passed to that
        /// class unchanged.
        /// </summary>
        public void EliminarAcumuladosIRPF(FichaDto ficha, DateTime periodo)
        {
            var calculo = new CalculoAcumuladoIRPF(null, RepositoryFactory);
            calculo.EliminarAcumuladosIRPF(ficha.Id, periodo, false);
        }
    }
}
