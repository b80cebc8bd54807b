/*
 * Defines FluentValidation rules for a worker's contract data, and prefixes each failure message
 * with text that identifies the record. The constructor builds that prefix once, from the optional
 * Ficha or from Instance, and then registers the rules. Custom Must predicates call the private
 * Validar methods, and most of these set Instance to the object being checked before testing it.
 * The Ficha argument is also captured by its own rule, which checks the occupation code against
 * the work centre's labour regime.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using FluentValidation;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores {
    public class DatosContratoValidation : InternalAbstractValidator<DatosContrato> {
        public DatosContratoValidation(Ficha ficha = null) {
            // Shared prefix that is concatenated into almost every message below. With a Ficha
            // numbered 12 and no Instance, it reads "Ficha 12 : ".
            string ficheroYFechas = string.Empty;
            if (ficha != null) {
                ficheroYFechas = String.Format("Ficha {0}{1}", ficha.Numero, " : ");
            }

            // When Instance already holds a DatosContrato at construction, the date range replaces
            // any Ficha prefix. The translated label picks a from-to or a from-only template,
            // filled with dd/MM/yyyy dates. For example, an alta of 01/03/2020 with no baja gives
            // the from-only text plus ": ". The messages are concatenated here, so values that
            // Instance takes later inside the predicates do not change them.
            if (Instance != null) {
                ficheroYFechas = Instance.FechaBaja.HasValue
                                     ? ResourceProviderFactory.TranslateDialogLabel("DesdeFechaHastaFecha")
                                     : ResourceProviderFactory.TranslateDialogLabel("DesdeFecha");
                ficheroYFechas = string.Format(ficheroYFechas,
                                               Instance.FechaAlta.HasValue
                                                   ? Instance.FechaAlta.Value.ToString("dd/MM/yyyy")
                                                   : string.Empty,
                                               Instance.FechaBaja.HasValue
                                                   ? Instance.FechaBaja.Value.ToString("dd/MM/yyyy")
                                                   : string.Empty);
                ficheroYFechas += ": ";
            }
            // The four rules on Contrato are evaluated independently, so one contract can produce
            // several messages at once.
            RuleFor(x => x.Contrato)
                .Must((datosContrato, contrato) => ValidarContrato540(datosContrato, contrato))
                .WithMessage(ficheroYFechas + ResourceProviderFactory.TranslateLabel("Contrato540ErrorMessage"));
            RuleFor(x => x.Contrato)
                .Must((datosContrato, contrato) => ValidarJornadaD(datosContrato, contrato))
                .WithMessage(ficheroYFechas + ResourceProviderFactory.TranslateDialogLabel("DatosContratoJornadaDErrorMessage"));
            RuleFor(x => x.Contrato)
                .Must((datosContrato, contrato) => ValidarPorcentajeMinusvalia(datosContrato, contrato))
                .WithMessage(ficheroYFechas + ResourceProviderFactory.TranslateDialogLabel("DatosContratoPorcentajeMinusvaliaMessage"));
            RuleFor(x => x.Contrato)
                .Must((datosContrato, contrato) => ValidarCotizaDesempleo(datosContrato, contrato))
                .WithMessage(ficheroYFechas + ResourceProviderFactory.TranslateDialogLabel("DatosContratoCotizaDesempleoMessage"));
            RuleFor(x => x.ContratoTiempoParcial)
                .Must((datosContrato, tiempoParcial) => ValidarHorasTiempoParcial(datosContrato, tiempoParcial))
                .WithMessage(ficheroYFechas +
                             ResourceProviderFactory.TranslateDialogLabel("ValidationContratoTiempoParcial"));
            // Affiliation data is checked by its own validator, which is created without a Ficha.
            RuleFor(x => x.DatosContratoAfiliacion).SetValidator(new DatosAfiliacionValidation());
            // An alta date is required regardless of contract type.
            RuleFor(x => x.FechaAlta).NotEmpty().WithMessage(
                ficheroYFechas +
                ResourceProviderFactory.TranslateDialogLabel("DatosContratoFechaAltaMessage"));

            // Each weekday's presence hours must be strictly below 24, so a value of 24 fails. The
            // shared translated template receives the localized day name.
            RuleFor(x => x.HorasDePresenciaLunes).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Lunes")));
            RuleFor(x => x.HorasDePresenciaMartes).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Martes")));
            RuleFor(x => x.HorasDePresenciaMiercoles).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Miercoles")));
            RuleFor(x => x.HorasDePresenciaJueves).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Jueves")));
            RuleFor(x => x.HorasDePresenciaViernes).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Viernes")));
            RuleFor(x => x.HorasDePresenciaSabado).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Sabado")));
            RuleFor(x => x.HorasDePresenciaDomingo).LessThan(24).WithMessage(
                ficheroYFechas +
                String.Format(ResourceProviderFactory.TranslateDialogLabel("DatosContratoHorasPresenciaMessage"),
                              ResourceProviderFactory.TranslateDialogLabel("Domingo")));
            // This rule targets the captured ficha argument rather than a property of the
            // DatosContrato, so every object this validator checks is tested against the same
            // Ficha. Its message has no prefix.
            RuleFor(x => ficha)
                .Must((datosContrato, fichaTrabajador) => ValidarCodigoCNO(datosContrato, fichaTrabajador))
                .WithMessage(ResourceProviderFactory.TranslateLabel("ValidacionCNO"));
        }

        /// <summary>
        /// Fails only when every link in the chain is present, the CodigoCNO is null and the regime
        /// is not Artistas. A null ficha or any null step in the chain passes, as does a set CNO
        /// code.
        /// </summary>
        private bool ValidarCodigoCNO(DatosContrato datosContrato,Ficha ficha) {
            if ((ficha != null)
                 && (ficha.DatosIdentificacion != null) && (ficha.DatosIdentificacion.CodigoCNO == null)
                 && (ficha.DatosContrato != null)
                 && (ficha.DatosIdentificacion != null)
                 && (ficha.DatosIdentificacion.CentroTrabajo != null)
                 && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null)
                 && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null)
                 && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value !=
                     RegimenEnum.Artistas)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies only to part-time contracts. The coefficient, daily hours and weekly hours must
        /// each be non-null and greater than zero. For example, coefficient 0.5, 4 hours a day and
        /// 0 hours a week fails on the weekly check.
        /// </summary>
        private bool ValidarHorasTiempoParcial(DatosContrato datosContrato, bool tiempoParcial) {
            Instance = datosContrato;
            if (tiempoParcial) {
                if ((datosContrato.CoeficienteTiempoParcial == null) || (datosContrato.CoeficienteTiempoParcial <= 0)) {
                    return false;
                }
                if (datosContrato.HorasTrabajoDia == null || (datosContrato.HorasTrabajoDia <= 0)) {
                    return false;
                }
                if (datosContrato.HorasTrabajoSemana == null || (datosContrato.HorasTrabajoSemana <= 0)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For Practicas or FormacionAprendizaje contracts, affiliation data must exist. A missing
        /// contract or modality passes.
        /// </summary>
        private bool ValidarCotizaDesempleo(DatosContrato datosContrato, Contrato contrato) {
            Instance = datosContrato;
            if (contrato != null) {
                ModalidadContrato modalidadContrato = contrato.Modalidad;
                if (modalidadContrato != null
                    && ((modalidadContrato.Value == ModalidadContratoEnum.Practicas)
                        || (modalidadContrato.Value == ModalidadContratoEnum.FormacionAprendizaje))) {
                    if (datosContrato.DatosContratoAfiliacion == null) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// For PersonasConDiscapacidad contracts, affiliation data must exist and carry a
        /// disability percentage above zero, so 0 fails and 33 passes.
        /// </summary>
        private bool ValidarPorcentajeMinusvalia(DatosContrato datosContrato, Contrato contrato) {
            Instance = datosContrato;
            if (contrato == null) {
                return true;
            }
            ModalidadContrato modalidadContrato = contrato.Modalidad;
            if (modalidadContrato != null && modalidadContrato.Value ==
                ModalidadContratoEnum.PersonasConDiscapacidad) {
                if (datosContrato.DatosContratoAfiliacion == null ||
                    datosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador <= 0) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Always returns true, so the rule on Contrato that uses this method never reports its
        /// message.
        /// </summary>
        private bool ValidarJornadaD(DatosContrato datosContrato, Contrato contrato) {
            return true;
        }

        /// <summary>
        /// Contract code 540 requires both the affiliation data and its Contrato540 value. Any
        /// other code, or a null contract, passes.
        /// </summary>
        private bool ValidarContrato540(DatosContrato datosContrato, Contrato contrato) {
            Instance = datosContrato;
            if (contrato != null && contrato.Codigo == 540) {
                if (datosContrato.DatosContratoAfiliacion == null) {
                    return false;
                }
                if (datosContrato.DatosContratoAfiliacion.Contrato540 == null) {
                    return false;
                }
            }
            return true;
        }
    }
}
