/*
 * Builds the extra lines of a settlement payslip and the payroll bonuses for the worker being
 * calculated. The settlement part turns the unused-vacation pension quota in CalculoFiniquito into
 * concept lines, matched against PlanesPension filtered to one managing entity. It also adds any
 * precomputed excess-vacation concept. The bonus part registers the reduction for workers aged 62,
 * runs pluggable IBonificacionCalculator instances against a Sueldo, and adds training bonuses
 * taken from the centre's variations for the month of FechaInicio. All of this reads shared
 * calculator state: CalculoFiniquito, ConceptosSalariales, PlanesPension, Trabajador, the
 * FechaInicio/FechaFin period and Nomina.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Finiquito

        /// <summary>
        /// Adds pension-plan lines to the settlement: one per concept tied to a worker
        /// contribution, and one or two per concept tied to a company contribution. Only plans
        /// whose EntidadGestora equals T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE are considered.
        /// </summary>
        private void AnyadirConceptosPPE(Sueldo finiquito)
        {
            // A quota of zero or less adds nothing, and finiquito is left untouched.
            if (this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas > 0)
            {
                // A concept qualifies when its master has PlanPensiones set and a filtered plan
                // lists a Trabajador-type contribution with the same code. The loop runs over
                // concepts, so a concept matching several plans still yields one line.
                foreach (var concepto in this.ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.PlanPensiones && this.PlanesPension.Where(plan => plan.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).Any(y => y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Trabajador && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo))))
                {
                    // Añadir una línea de concepto por cada concepto salarial con "Petición de plan de pensiones por la empresa"
                    Concepto conceptoPPEAfectoAFSS = NominasFactory.CrearConceptoSalarialNomina(concepto.ConceptoSalarialMaestro.Codigo.ToString(), concepto.ConceptoSalarialMaestro.Descripcion, 1, this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas, 0, this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas, true, false);

                    // Repeats the loop filter's match to pick the first such plan, so that its
                    // contribution entry can supply the line's final values.
                    var planTrabajador = this.PlanesPension.Where(plan => plan.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).FirstOrDefault(y => y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Trabajador && z.ConceptoSalarial.Codigo == concepto.ConceptoSalarialMaestro.Codigo));
                    if (planTrabajador != null)
                    {
                        // Overwrites the factory values: Cantidad becomes the plan entry's Importe
                        // and Importe becomes ImporteVacacionesNormalizadoCCSinPPE. The line
                        // therefore ends up carrying the plan contribution rather than the quota
                        // it was created with.
                        var concepPensioPlandn = planTrabajador.PlanPensionEmpresa.PlanPension.Conceptos.FirstOrDefault(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Trabajador && z.ConceptoSalarial.Codigo == concepto.ConceptoSalarialMaestro.Codigo);
                        // If the factory returns a Concepto that is not a ConceptoSalarialNomina,
                        // the line keeps the quota values it was created with.
                        if (concepPensioPlandn != null && conceptoPPEAfectoAFSS is ConceptoSalarialNomina)
                        {
                            (conceptoPPEAfectoAFSS as ConceptoSalarialNomina).Cantidad = concepPensioPlandn.Importe;
                            (conceptoPPEAfectoAFSS as ConceptoSalarialNomina).Importe = this.CalculoFiniquito.ImporteVacacionesNormalizadoCCSinPPE;
                        }

                    }

                    // Added only after the adjustment above, so the worker-contribution line is
                    // appended with its final values.
                    finiquito.AnyadirConcepto(conceptoPPEAfectoAFSS);
                }

                // Añadir una línea de concepto por cada concepto salarial "No Incidencia SGAFS       Sí" con "Petición de plan de pensiones por la empresa"
                foreach (var concepto in this.ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && !x.EsDescuentoTrabajadorOrCentro && x.ConceptoSalarialMaestro.PlanPensiones && this.PlanesPension.Where(plan => plan.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).Any(y => y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo))))
                {
                    // Company-contribution line: the quota goes in the fifth argument with zero in
                    // the sixth, which is the reverse of the worker-contribution line.
                    Concepto conceptoPPENoAfectoAFSS = NominasFactory.CrearConceptoSalarialNomina(concepto.ConceptoSalarialMaestro.Codigo.ToString(), concepto.ConceptoSalarialMaestro.Descripcion, 1,  this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas, this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas, 0, true, false);
                    // Unlike the worker-contribution line, this one is appended before its
                    // Cantidad and Importe are overwritten below.
                    finiquito.AnyadirConcepto(conceptoPPENoAfectoAFSS);
                   
                    // Same lookup as the loop filter, but for Empresa-type contributions.
                    var planTrabajador = this.PlanesPension.Where(plan => plan.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).FirstOrDefault(y => y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == concepto.ConceptoSalarialMaestro.Codigo));
                    if (planTrabajador != null)
                    {
                        var concepPensioPlandn = planTrabajador.PlanPensionEmpresa.PlanPension.Conceptos.FirstOrDefault(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == concepto.ConceptoSalarialMaestro.Codigo);
                        if (concepPensioPlandn != null && conceptoPPENoAfectoAFSS is ConceptoSalarialNomina)
                        {
                            (conceptoPPENoAfectoAFSS as ConceptoSalarialNomina).Cantidad = concepPensioPlandn.Importe;
                            (conceptoPPENoAfectoAFSS as ConceptoSalarialNomina).Importe = this.CalculoFiniquito.ImporteVacacionesNormalizadoCCSinPPE;
                        }

                    }


                    //Remuneraciones en especie.
                    if (concepto.PagoEnEspecieTrabajadorOrCentro)
                    {
                        // In-kind concepts get an extra line with code 291 and the
                        // DtoValoresEnEspecie enum name as description. The quota sits in the
                        // sixth argument position, as on the worker-contribution line.
                        Concepto conceptoPagoEspecie = NominasFactory.CrearConceptoSalarialNomina(291.ToString(), ConceptosNominaEnum.DtoValoresEnEspecie.ToString(), 1, this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas, 0, this.CalculoFiniquito.CuotaPPEVacacionesNoDisfrutadas, true, false);

                        var planTrabajador2 = this.PlanesPension.Where(plan => plan.PlanPensionEmpresa.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).FirstOrDefault(y => y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == concepto.ConceptoSalarialMaestro.Codigo));
                        // The adjustment reuses the plan found for this concept above, so the
                        // in-kind line takes the same Cantidad and Importe as the company line.
                        if (planTrabajador != null)
                        {
                            var concepPensioPlandn = planTrabajador.PlanPensionEmpresa.PlanPension.Conceptos.FirstOrDefault(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == concepto.ConceptoSalarialMaestro.Codigo);
                            if (concepPensioPlandn != null && conceptoPagoEspecie is ConceptoSalarialNomina)
                            {
                                (conceptoPagoEspecie as ConceptoSalarialNomina).Cantidad = concepPensioPlandn.Importe;
                                (conceptoPagoEspecie as ConceptoSalarialNomina).Importe = this.CalculoFiniquito.ImporteVacacionesNormalizadoCCSinPPE;
                            }

                        }

                        // Appended whether or not the adjustment ran.
                        finiquito.AnyadirConcepto(conceptoPagoEspecie);
                    }

                }
            }
        }

        /// <summary>
        /// Copies the excess-vacation concept prepared in CalculoFiniquito onto the settlement;
        /// null means there is no excess and nothing is added.
        /// </summary>
        private void AnyadirConceptoExcesoVacacionesDisfrutadas(Sueldo finiquito)
        {
            if (this.CalculoFiniquito.ConceptoExcesoVacacionesDisfrutadas != null)
            {
                finiquito.AnyadirConcepto(this.CalculoFiniquito.ConceptoExcesoVacacionesDisfrutadas);
            }
        }
        #endregion

        /// <summary>
        /// Registers the contribution reduction for workers who reach 62. The period end must be
        /// strictly after the fixed threshold date, the birth date must be known, the 62nd birthday
        /// must fall on or before FechaFin, and the PlanIgualdadNoRegistrado particularity must not
        /// apply.
        /// </summary>
        protected virtual void CalcularYAnyadirBonificacionReduccion(Sueldo sueldo)
        {
            // Strict comparison: a FechaFin equal to the threshold date does not qualify.
            if (new DateTime(2022, 1, 1) < FechaFin)
            {
                if (this.Trabajador.FechaNacimiento != null)
                {
                    // The birth date is passed through StartOfDay before the 62 years are added,
                    // so the comparison with FechaFin works on that normalised value.
                    DateTime cumple62 = ((DateTime)this.Trabajador.FechaNacimiento).StartOfDay().AddYears(62);

                    // Se calcula si es mayor 62 durante el periodo de cálculo. Actualmente no aplica si tiene plan de igualdad no registrado
                    if (cumple62 <= this.FechaFin && !this.AplicaParticularidad(ParticularidadesEnum.PlanIgualdadNoRegistrado))
                    {
                        BonificacionTrabajador bonificacion = TrabajadorFactory.CreateBonificacion();

                        // Only incapacity periods between the birthday and the end of the period
                        // can move the concession date.
                        IEnumerable<PeriodoCalculoNomina> periodosIT = this.ObtenerPeriodosIT(cumple62, this.FechaFin);

                        // El apartado c) del Artículo 20.(IV.14). Bonificaciones de las cuotas de contingencias comunes dice que la reducción de la cotización por cumplir los 62 años:
                        // "surtirá efecto a partir del mes siguiente a aquél en que el trabajador cumpla la edad correspondiente según los apartados anteriores o, en su caso, desde el primer día del mismo mes en que dicho cumplimiento de edad se produzca,
                        // siempre y cuando en este último supuesto la baja por incapacidad temporal se hubiera producido con anterioridad al día en que aquél se cumpla y continuara con posterioridad a dicho cumplimiento,
                        // sin que en ningún caso la aplicación de dicha reducción se extienda más allá de la fecha de efectos de la baja por incapacidad temporal que se hubiera producido con anterioridad".
                        if (periodosIT != null && periodosIT.Count() > 0)
                        {
                            // The earliest IT start wins. If it comes after the birthday, the
                            // concession moves to it; for a birthday on day 10 and an IT starting
                            // day 20, the concession is day 20. An IT already running before the
                            // birthday leaves the birthday unchanged.
                            DateTime fechaPrimerPeriodoIT = periodosIT.OrderBy(x => x.FechaInicio).First().FechaInicio;
                            if (fechaPrimerPeriodoIT > cumple62)
                            {
                                cumple62 = fechaPrimerPeriodoIT;
                            }
                        }

                        bonificacion.FechaConcesion = cumple62;
                        // No expiry: the reduction stays open-ended.
                        bonificacion.FechaVencimiento = null;

                        // Calcular reducción
                        int codigoBonificacion = ConceptosNominaEnum.ReduccionCCCITTrabajadores62Anyos.GetIntValue();
                        // Loads every Bonificacion and picks the one whose code matches the
                        // reduction. If none is configured, no bonus is added.
                        Bonificacion b = RepositoryFactory.GetAll<Bonificacion>().FirstOrDefault(x => x.Codigo == codigoBonificacion);
                        if (b != null)
                        {
                            bonificacion.Importe = Convert.ToDecimal(b.LineasBonificacion.FirstOrDefault(x => x.Linea == 1).Porcentaje);

                            bonificacion.WithBonificacionNew(b);
                            // Registered on this calculator through AnyadirBonificacion, not added
                            // directly to the sueldo argument.
                            this.AnyadirBonificacion(bonificacion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs one bonus calculator against a payslip. A null calculator throws. The bonus is
        /// added only when Aplica returns true and the result is non-null with a positive Importe;
        /// zero or negative results are dropped. Nomina.Tramos is passed so the payslip can place
        /// the bonus in its sections.
        /// </summary>
        protected void CalcularYAnyadirBonificacionASueldo(IBonificacionCalculator calculator, Sueldo sueldo)
        {
            if (calculator == null)
            {
                throw new ArgumentNullException("calculator (Bonificación)");
            }

            // Comprobar si es necesario el cálculo de la bonificación
            if (calculator.Aplica(this, sueldo))
            {
                BonificacionNomina bonificacion = calculator.CalcularBonificacion(this, sueldo);
                if (bonificacion != null && bonificacion.Importe > 0)
                {
                    sueldo.AnyadirBonificacion(bonificacion, this.Nomina.Tramos, this);
                }
            }

        }

        /// <summary>
        /// Añadir bonificaciones que no forman parte del cálculo base el Cálculo de los conceptos salariales
        /// </summary>
        protected virtual void AnyadirBonificacionesAdicionales()
        {
            // Calcular Bonificación por Formación Continua
            this.AnyadirBonificacionFormacionContinua();
        }

        /// <summary>
        /// Adds a Formación Continua bonus for each centre variation of the month and year of
        /// FechaInicio that carries a positive BonificacionFormacionContinua and lists this worker.
        /// Two such variations in the same month give two bonuses.
        /// </summary>
        private void AnyadirBonificacionFormacionContinua()
        {
            // A centre with null Variaciones gets no training bonus.
            if (this.Centro.Variaciones != null)
            {
                // Comprobar que se trata de una variación de datos por Cambio de Bonificación de Formación (Tipo B)
                List<Variacion> variacionesPeriodo = this.Centro.Variaciones.Where(x => x.Anyo == this.FechaInicio.Year && x.Mes == this.FechaInicio.Month && x.BonificacionFormacionContinua.HasValue && x.BonificacionFormacionContinua.Value > 0).ToList();

                foreach (Variacion variacion in variacionesPeriodo)
                {
                    // Matched by worker Id. A variation with a null worker list yields null
                    // through the null-conditional and is skipped.
                    TrabajadorBonificacionFormacionContinua bonificacionFormContinua = variacion.TrabajadoresBonificacionFormacionContinua?.Where(x => x.Trabajador.Id == this.Trabajador.Id).FirstOrDefault();

                    if (bonificacionFormContinua != null)
                    {
                        // The configured BonificacionFormacionContinua concept supplies the bonus
                        // description and code.
                        ConceptoSalarial concepFormContinua = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.BonificacionFormacionContinua);

                        // Crear bonificación
                        BonificacionTrabajador bonificacion = TrabajadorFactory.CreateBonificacion();

                        // A new, empty Bonificacion must be attached before the next lines, which
                        // write the description and code through bonificacion.Bonificacion.
                        bonificacion.WithBonificacionNew(new Bonificacion());
                        // Value on an empty FechaAlta throws InvalidOperationException, so a
                        // worker with no contract start date stops here.
                        bonificacion.FechaConcesion = this.Ficha.DatosContrato.FechaAlta.Value;
                        bonificacion.Bonificacion.Descripcion = concepFormContinua.Descripcion;
                        bonificacion.Bonificacion.Codigo = concepFormContinua.Codigo;
                        bonificacion.Importe = bonificacionFormContinua.Importe;

                        // Quantity 1 with the same amount passed twice, dates resolved by the
                        // bonus for this calculator, three zero arguments and type
                        // FormacionContinua.
                        BonificacionNomina resultado = NominasFactory.CrearBonificacion(1, bonificacion.Importe, bonificacion.Importe, bonificacion.Bonificacion.Descripcion, bonificacion.Bonificacion.Codigo, bonificacion.FechaInicio(this), bonificacion.FechaFin(this), 0, 0, 0, TipoBonificacionEnum.FormacionContinua);

                        // Añaidr bonificación si el resultado es correcto
                        if (resultado != null)
                        {
                            // Added straight to Nomina with its Tramos, bypassing any Sueldo.
                            this.Nomina.AnyadirBonificacion(resultado, this.Nomina.Tramos);
                        }
                    }
                }
            }
        }
    }
}
