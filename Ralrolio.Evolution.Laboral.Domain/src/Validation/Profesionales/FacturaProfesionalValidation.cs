/*
 * Validates a professional's invoice: required fields must be set, a resident's identifier must be
 * a valid NIF, NIE or CIF, and amounts are checked against one another. Each Must rule hands a
 * private predicate the whole invoice plus one property value, and the predicate compares that
 * value with sibling fields, so no rule depends on another running first.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using System;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Profesionales
{
    public class FacturaProfesionalValidation : InternalAbstractValidator<FacturaProfesional>
    {
        public FacturaProfesionalValidation()
        {
            RuleFor(x => x.Profesional.Nombre).NotNull();
            RuleFor(x => x.Profesional.NifCif).Must(ValidarNifCif);
            RuleFor(x => x.ClavePercepcionIrpf).NotNull();
            RuleFor(x => x.SubClavePercepcionIrpf).NotNull();
            RuleFor(x => x.FechaLiquidacion).NotNull();
            RuleFor(x => x.BaseRetencion).Must(ValidarBaseRetencion);
            RuleFor(x => x.Valoracion).Must(ValidarValoracion);
            RuleFor(x => x.ImporteRetencion).Must(ValidarImporteRetencion);
            RuleFor(x => x.IngresoACuenta).Must(ValidarIngresoACuenta);
            RuleFor(x => x.IngresoACuentaRepercutido).Must(ValidarIngresoACuentaRepercutido);
            RuleFor(x => x.EjercicioDevengo).Must(ValidarEjercicioDevengo);
        }

        /// <summary>
        /// Non-residents always pass; a resident fails on a null or empty value, or on one that
        /// none of the NIF, NIE or CIF checks accepts.
        /// </summary>
        private bool ValidarNifCif(FacturaProfesional facturaProfesional, string nifCif)
        {
            if (facturaProfesional.Profesional.Residente
                && (string.IsNullOrEmpty(nifCif)
                    || (!NifCifValidationFunctions.ValidateNIF(nifCif)
                        && !NifCifValidationFunctions.ValidateNIE(nifCif)
                        && !NifCifValidationFunctions.ValidateCIF(nifCif))))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This and ValidarValoracion fail on the same case, both amounts zero, so that invoice
        /// reports two errors; a base of 0 with a valoracion of 100 passes both.
        /// </summary>
        private bool ValidarBaseRetencion(FacturaProfesional facturaProfesional, decimal baseRetencion)
        {
            if (baseRetencion == decimal.Zero && facturaProfesional.Valoracion == decimal.Zero)
                return false;

            return true;
        }

        private bool ValidarValoracion(FacturaProfesional facturaProfesional, decimal valoracion)
        {
            if (valoracion == decimal.Zero && facturaProfesional.BaseRetencion == decimal.Zero)
                return false;

            return true;
        }
        /// <summary>
        /// Compares magnitudes, so signs are ignored: with BaseRetencion 100, a retention of -80
        /// passes and -150 fails.
        /// </summary>
        private bool ValidarImporteRetencion(FacturaProfesional facturaProfesional, decimal importeRetencion)
        {
            if (Math.Abs(importeRetencion) <= Math.Abs(facturaProfesional.BaseRetencion))
                return true;

            return false;
        }

        private bool ValidarIngresoACuenta(FacturaProfesional facturaProfesional, decimal ingresoACuenta)
        {
            if (Math.Abs(ingresoACuenta) <= Math.Abs(facturaProfesional.Valoracion))
                return true;

            return false;
        }

        /// <summary>
        /// Together with ValidarIngresoACuenta this keeps the magnitudes ordered: the repercutido
        /// amount is at most the ingreso a cuenta, which is at most the valoracion.
        /// </summary>
        private bool ValidarIngresoACuentaRepercutido(FacturaProfesional facturaProfesional, decimal ingresoACuentaRepercutido)
        {
            if (Math.Abs(ingresoACuentaRepercutido) <= Math.Abs(facturaProfesional.IngresoACuenta))
                return true;

            return false;
        }

        /// <summary>
        /// A missing year passes; a given year must be strictly earlier than the FechaLiquidacion
        /// year, so one year earlier passes and the same year fails.
        /// </summary>
        private bool ValidarEjercicioDevengo(FacturaProfesional facturaProfesional, int? ejercicioDevengo)
        {
            if (!ejercicioDevengo.HasValue)
                return true;

            if (ejercicioDevengo.HasValue)
            {
                if (ejercicioDevengo.Value < facturaProfesional.FechaLiquidacion.Year)
                    return true;
            }

            return false;
        }
    }
}
