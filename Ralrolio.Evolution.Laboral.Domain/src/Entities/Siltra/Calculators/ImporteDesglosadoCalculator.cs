/*
 * Sums the BCC and BCP values of payroll Tramo periods, and percentage-based cuotas on them, for
 * tramos of the pago-directo, Maternidad, RiesgoEmbarazo and training-contract or becario kinds,
 * as shared helpers for subclasses that implement CalcularBase and CalcularImporte. Each helper
 * walks salary records (Nomina, Atraso or any Sueldo), goes through their Tramos, and filters them
 * by TipoTramo and by the SinPrestacion and PagoDirecto flags of the VariacionPeriodoIT entries in
 * the record's DatosCalculoNomina. The Cuota helpers read the Nominas set given to the constructor
 * and apply percentages from that payroll's AportacionesEmpresa or ConceptosSalariales. Most base
 * helpers take their records as a parameter instead. No helper writes to the shared properties, so
 * the helpers can be called in any order.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Base class for calculators that split a Siltra amount into its parts; each subclass picks
    /// which of the helpers below feed its base and its amount.
    /// </summary>
    public abstract class ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Returned base of the subclass's Siltra line; the helpers in this class return raw sums
        /// that a subclass can combine here.
        /// </summary>
        public abstract decimal CalcularBase();

        /// <summary>
        /// Returned amount of the subclass's Siltra line; the protected Cuota helpers already round
        /// their result, while the BCC and BCP helpers do not.
        /// </summary>
        public abstract decimal CalcularImporte();

        /// <summary>
        /// Kept for subclasses; no helper in this class reads it.
        /// </summary>
        public IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays at default(DateTime) until a caller
        /// assigns it.
        /// </summary>
        public DateTime FechaInicio { get; set; }

        public DateTime FechaFin { get; set; }

        /// <summary>
        /// Source of every Cuota helper that takes no parameter; those helpers enumerate it
        /// directly, so it has to be non-null before one of them is called.
        /// </summary>
        public IQueryable<Nomina> Nominas { get; set; }

        public IQueryable<Atraso> Atrasos { get; set; }

        public IQueryable<Liquidacion> Liquidaciones { get; set; }

        public IQueryable<Nomina> NominasDeFiniquitos { get; set; }

        public IQueryable<ReciboFiniquito> Finiquitos { get; set; }

        /// <summary>
        /// Optional and null unless passed to the constructor.
        /// </summary>
        public TipoDCLRLCEnum? TipoDCL { get; set; }

        /// <summary>
        /// Only repositoryFactory, nominas, atrasos and finiquitos are required; the other three
        /// default to null and are stored as given.
        /// </summary>
        public ImporteDesglosadoCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, IQueryable<Nomina> nominasDeFiniquitos = null, IQueryable<Liquidacion> liquidaciones = null, TipoDCLRLCEnum? tipoDCL = null)
        {
            RepositoryFactory = repositoryFactory;
            this.Nominas = nominas;
            Atrasos = atrasos;
            Liquidaciones = liquidaciones;
            Finiquitos = finiquitos;
            NominasDeFiniquitos = nominasDeFiniquitos;
            TipoDCL = tipoDCL;
        }

        /// <summary>
        /// Adds BCP for full RiesgoEmbarazo and Maternidad tramos, and for EnfermedadPagoDirecto or
        /// AccidentePagoDirecto tramos that have a qualifying VariacionPeriodoIT and no training
        /// contract or becario; it adds BCPParcial for the two partial-worked types. Only Nomina
        /// and Atraso are handled; for any other TSueldo both branches are skipped and 0 is
        /// returned. The sum is not rounded.
        /// </summary>
        public decimal GetBCPOtrasCotizacionesPagoDirecto<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            // The type test makes the cast below an identity conversion, so the loop runs over the
            // given query as Nomina records.
            if (typeof(TSueldo) == typeof(Nomina))
            {
                foreach (Nomina nomina in (IQueryable<Nomina>)sueldos)
                {
                    if (nomina.Tramos != null)
                    {
                        foreach (Tramo tramo in nomina.Tramos)
                        {
                            // For Nomina the illness and accident tramos qualify when any IT
                            // variation has SinPrestacion or PagoDirecto set to true;
                            // RiesgoEmbarazo and Maternidad add their BCP with no further check.
                            // Example: a Maternidad tramo with BCP 900 and an
                            // EnfermedadPagoDirecto tramo with BCP 300 and only PagoDirecto true
                            // give 1200.
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.Maternidad || ((tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto) && !tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => (x.SinPrestacion.HasValue && x.SinPrestacion.Value) || (x.PagoDirecto.HasValue && x.PagoDirecto.Value))))
                            {
                                retorno += tramo.BCP.Safe();
                            }
                            // The partial-worked types never match the first test, so one tramo
                            // adds either BCP or BCPParcial, never both.
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado)
                            {
                                // Here only the training or becario test and the presence of the
                                // variation list matter; the flags inside the variations are not
                                // read.
                                if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null)
                                {
                                    retorno += tramo.BCPParcial.Safe();
                                }
                            }
                        }
                    }
                }
            }
            // Same walk over Atraso records; the two branches are separate ifs, but at most one
            // can match a given TSueldo.
            if (typeof(TSueldo) == typeof(Atraso))
            {
                foreach (Atraso atraso in (IQueryable<Atraso>)sueldos)
                {
                    if (atraso.Tramos != null)
                    {
                        foreach (Tramo tramo in atraso.Tramos)
                        {
                            // Unlike the Nomina branch, an Atraso illness or accident tramo
                            // qualifies only through SinPrestacion; a variation with PagoDirecto
                            // true alone does not add its BCP here.
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.Maternidad || ((tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto) && !tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value)))
                            {
                                retorno += tramo.BCP.Safe();
                            }
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado)
                            {
                                if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null)
                                {
                                    retorno += tramo.BCPParcial.Safe();
                                }
                            }
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Sums, over the constructor's Nominas, BCC times the combined rate of employer concepts
        /// 604, 605 and 606 plus worker deductions 401 and 402, for EnfermedadPagoDirecto and
        /// AccidentePagoDirecto tramos outside training contracts whose record has an IT variation
        /// with SinPrestacion true.
        /// </summary>
        protected decimal GetCuotaOtrasCotizacionesPagoDirecto()
        {
            decimal retorno = 0;
            foreach (Nomina nomina in Nominas)
            {
                if (nomina.Tramos != null)
                {
                    foreach (Tramo tramo in nomina.Tramos)
                    {
                        // Only the full illness and accident pago-directo types count; maternity
                        // and pregnancy-risk tramos add nothing here.
                        if (tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                        {
                            if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null)
                            {
                                // PagoDirecto is not read here, only SinPrestacion.
                                if (tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value))
                                {
                                    // Concepts are matched by comparing their Codigo with the
                                    // decimal text of the enum value; FirstOrDefault leaves a
                                    // missing concept null, and it then adds 0 to the rate below.
                                    ConceptoAportacionEmpresa concepto604 = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString())).FirstOrDefault();
                                    ConceptoAportacionEmpresa concepto605 = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())).FirstOrDefault();
                                    ConceptoAportacionEmpresa concepto606 = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())).FirstOrDefault();
                                    // The two worker deductions come from ConceptosSalariales and
                                    // add their Cantidad, while the employer concepts add their
                                    // Porcentaje.
                                    ConceptoSalarialNomina concepto401 = nomina.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionDesempleoTrabajador).ToString())).FirstOrDefault();
                                    ConceptoSalarialNomina concepto402 = nomina.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador).ToString())).FirstOrDefault();

                                    // All five values are summed and divided by 100 to form a
                                    // fraction. Example: 5.5 + 0.6 + 0.2 + 1.55 + 0.1 = 7.95,
                                    // giving 0.0795, so a tramo with BCC 1000 adds 79.5.
                                    decimal porcentaje = ((concepto604 != null ? concepto604.Porcentaje : 0)
                                        + (concepto605 != null ? concepto605.Porcentaje : 0)
                                        + (concepto606 != null ? concepto606.Porcentaje : 0)
                                        + (concepto401 != null ? concepto401.Cantidad : 0)
                                        + (concepto402 != null ? concepto402.Cantidad : 0)) / 100;

                                    // The concepts are looked up again for each qualifying tramo,
                                    // so every tramo of one Nomina uses the same rate.
                                    retorno += tramo.BCC.Safe() * porcentaje;
                                }
                            }
                        }
                    }
                }
            }
            // Rounding is applied once to the total, not to each tramo's share.
            return retorno.Redondear();
        }

        /// <summary>
        /// Same selection as GetCuotaOtrasCotizacionesPagoDirecto, but the rate uses only employer
        /// concepts 604, 605 and 606, so the result leaves out the worker deductions 401 and 402.
        /// </summary>
        protected decimal GetCuotaOtrasCotizacionesEmpresarialPagoDirecto()
        {
            decimal retorno = 0;
            foreach (Nomina nomina in Nominas)
            {
                if (nomina.Tramos != null)
                {
                    foreach (Tramo tramo in nomina.Tramos)
                    {
                        if (tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                        {
                            if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null)
                            {
                                if (tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value))
                                {
                                    ConceptoAportacionEmpresa concepto604 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString())).FirstOrDefault();
                                    ConceptoAportacionEmpresa concepto605 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())).FirstOrDefault();
                                    ConceptoAportacionEmpresa concepto606 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())).FirstOrDefault();

                                    // Example: 5.5 + 0.6 + 0.2 = 6.3, divided by 100 to 0.063; a
                                    // tramo with BCC 1000 adds 63.
                                    decimal porcentaje = ((concepto604 != null ? concepto604.Porcentaje : 0)
                                        + (concepto605 != null ? concepto605.Porcentaje : 0)
                                        + (concepto606 != null ? concepto606.Porcentaje : 0)) / 100;

                                    retorno += tramo.BCC.Safe() * porcentaje;
                                }
                            }
                        }
                    }
                }
            }
            return retorno.Redondear();
        }

        /// <summary>
        /// Applies the employer rate of concepts 604, 605 and 606 to BCP, not BCC, for maternity,
        /// pregnancy-risk and illness or accident pago-directo tramos, with no test on variations
        /// or training contracts. Each tramo's share is rounded before it is added, and the total
        /// is rounded again.
        /// </summary>
        protected decimal GetCuotaOtrasCotizacionesEmpresarialMaternidadPaternidadPagoDirecto()
        {
            decimal retorno = 0;
            foreach (Nomina nomina in Nominas)
            {
                if (nomina.Tramos != null)
                {
                    // Looked up once per Nomina that has tramos and reused for all of its tramos.
                    ConceptoAportacionEmpresa concepto604 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString())).FirstOrDefault();
                    ConceptoAportacionEmpresa concepto605 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())).FirstOrDefault();
                    ConceptoAportacionEmpresa concepto606 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFogasaEmpresa).ToString())).FirstOrDefault();
                    // Kept as a percentage here; the division by 100 happens per tramo below.
                    decimal porcentaje = ((concepto604 != null ? concepto604.Porcentaje : 0)
                        + (concepto605 != null ? concepto605.Porcentaje : 0)
                        + (concepto606 != null ? concepto606.Porcentaje : 0));
                    foreach (Tramo tramo in nomina.Tramos)
                    {
                        // Of the two partial-worked types only MaternidadParcial_Trabajado is in
                        // this list, so it is the one that reaches the BCPParcial branch.
                        if (tramo.TipoTramo == TipoTramoEnum.Maternidad || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto
                        || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                        {
                            decimal BCPTotal = 0;
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.Maternidad || tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto
                                || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                            {
                                BCPTotal += tramo.BCP.Safe();
                            }
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado)
                            {
                                BCPTotal += tramo.BCPParcial.Safe();
                            }
                            // Example: BCP 1000 with a rate of 6.3 gives 1000 * 6.3 / 100 = 63,
                            // rounded on its own before it joins the running total.
                            retorno += (BCPTotal * porcentaje / 100).Redondear();
                        }
                    }
                }
            }
            return retorno.Redondear();
        }

        /// <summary>
        /// Returns true when any tramo of the pago-directo, Maternidad or RiesgoEmbarazo kinds,
        /// full or partial, covers inicio or fin as tested by Between against the tramo's
        /// FechaInicio and FechaFin. An empty list gives false.
        /// </summary>
        public bool EsPagoDirecto(IList<Tramo> tramos, DateTime inicio, DateTime fin)
        {
            return tramos.Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado).ToList().Any(x => inicio.Between(x.FechaInicio, x.FechaFin) || fin.Between(x.FechaInicio, x.FechaFin));
        }

        /// <summary>
        /// Applies concept 601's Porcentaje to BCC, or to BCCParcial for
        /// MaternidadParcial_Trabajado, on the same tramo kinds as
        /// GetCuotaOtrasCotizacionesEmpresarialMaternidadPaternidadPagoDirecto, rounding each
        /// tramo's share and then the total. Example: BCC 1500 with 601 at 23.6 adds 354.
        /// </summary>
        public decimal GetCuotaCCMaternidadPaternidadPagoDirecto()
        {
            decimal retorno = 0;
            foreach (Nomina nomina in Nominas)
            {
                if (nomina.Tramos != null)
                {
                    foreach (Tramo tramo in nomina.Tramos)
                    {
                        if (tramo.TipoTramo == TipoTramoEnum.Maternidad || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                        {
                            // Looked up for every matching tramo; a Nomina without concept 601
                            // gives a rate of 0, so its tramos add nothing.
                            ConceptoAportacionEmpresa concepto601 = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())).FirstOrDefault();
                            decimal BCCTotal = 0;
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.Maternidad || tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto
                                || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                            {
                                BCCTotal += tramo.BCC.Safe();
                            }
                            if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado)
                            {
                                BCCTotal += tramo.BCCParcial.Safe();
                            }
                            decimal porcentaje = concepto601 != null ? concepto601.Porcentaje : 0;
                            retorno += (BCCTotal * porcentaje / 100).Redondear();
                        }
                    }
                }
            }
            return retorno.Redondear();
        }

        /// <summary>
        /// Sums BCC of full Maternidad and RiesgoEmbarazo tramos and BCCParcial of their
        /// partial-worked types across the given records, with no check on variations or training
        /// contracts and no rounding.
        /// </summary>
        protected decimal GetBCCMaternidadPaternidad<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            // SelectMany flattens every record's Tramos and ToList materializes them before the
            // type filter runs in memory; the resulting list is never null, so the check below
            // always passes.
            IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado).ToList();
            if (tramos != null)
            {
                foreach (Tramo tramo in tramos)
                {
                    // Each selected tramo is of exactly one type, so it adds either its full or
                    // its partial BCC.
                    if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.Maternidad)
                    {
                        retorno += tramo.BCC.Safe();
                    }
                    if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado)
                    {
                        retorno += tramo.BCCParcial.Safe();
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// BCP counterpart of GetBCCMaternidadPaternidad: full Maternidad and RiesgoEmbarazo tramos
        /// add BCP, their partial-worked types add BCPParcial, unrounded.
        /// </summary>
        protected decimal GetBCPMaternidadPaternidad<TSueldo>(IList<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TipoTramo == TipoTramoEnum.Maternidad || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado).ToList();
            if (tramos != null)
            {
                foreach (Tramo tramo in tramos)
                {
                    if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazo || tramo.TipoTramo == TipoTramoEnum.Maternidad)
                    {
                        retorno += tramo.BCP.Safe();
                    }
                    if (tramo.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado || tramo.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado)
                    {
                        retorno += tramo.BCPParcial.Safe();
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Sums BCC of EnfermedadEmpresa and AccidenteLaboral tramos outside training contracts
        /// whose record has an IT variation with SinPrestacion true and PagoDirecto unset or false.
        /// </summary>
        protected decimal GetBCCSinPrestacionNoPagoDirecto<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadEmpresa || x.TipoTramo == TipoTramoEnum.AccidenteLaboral).ToList();
            if (tramos != null)
            {
                foreach (Tramo tramo in tramos)
                {
                    if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null)
                    {
                        // A variation with both flags true does not qualify here; such tramos fall
                        // under the pago-directo helpers instead. Example: SinPrestacion true with
                        // PagoDirecto null counts, while SinPrestacion true with PagoDirecto true
                        // does not.
                        if (tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value && ((!x.PagoDirecto.HasValue || (x.PagoDirecto.HasValue && !x.PagoDirecto.Value)))))
                        {
                            retorno += tramo.BCC.Safe();
                        }
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// Materializes the records and sums GetBCCTotal of each whose Ficha reports
        /// AplicaTrabajadorPracticasNoRemuneradas; an empty set gives 0.
        /// </summary>
        protected decimal GetBCCPracticasNoRemuneradas<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            return sueldos.ToList().Where(x => x.Ficha.AplicaTrabajadorPracticasNoRemuneradas()).Sum(x => x.GetBCCTotal());
        }

        /// <summary>
        /// Sums BCC plus BCCParcial of illness and accident pago-directo tramos, of ERE tramos when
        /// calculoAgrario is true, and of Maternidad tramos under a training contract, leaving out
        /// tramos the skip rule below removes. A null sueldos gives 0.
        /// </summary>
        protected decimal GetBCCPagoDirecto<TSueldo>(IQueryable<TSueldo> sueldos, bool calculoAgrario = false) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            if (sueldos != null)
            {
                // With calculoAgrario false, ERETotal and EREParcial_Trabajado tramos are never
                // selected.
                IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || (calculoAgrario && (x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado)) || (x.TieneContratoFormacionoEsBecario() && x.TipoTramo == TipoTramoEnum.Maternidad)).ToList();
                if (tramos != null)
                {
                    foreach (Tramo tramo in tramos)
                    {
                        // The skip rule needs an IT variation with both SinPrestacion and
                        // PagoDirecto true; tramos without one, or whose record lacks the data
                        // chain, are always added.
                        if (tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value && x.PagoDirecto.HasValue && x.PagoDirecto.Value))
                        {
                            // With calculoAgrario true, a tramo whose worker is in the Agrario
                            // regime and is not a consejero-administrador asimilado is kept even
                            // with both flags set.
                            if (!calculoAgrario || !(tramo.Sueldo.Trabajador.RegimenEnumBases(tramo.Sueldo.Ficha) == RegimenEnum.Agrario && !tramo.Sueldo.Ficha.AplicaConsejeroAdministradorAsimilado()))
                            {
                                // A training-contract Maternidad tramo is kept as well; every
                                // other flagged tramo is skipped. Example: calculoAgrario false,
                                // an EnfermedadPagoDirecto tramo with both flags true is skipped,
                                // and the same tramo with PagoDirecto false adds its BCC.
                                if (!tramo.TieneContratoFormacionoEsBecario() || tramo.TipoTramo != TipoTramoEnum.Maternidad)
                                {
                                    continue;
                                }
                            }
                        }
                        // Both full and partial BCC are added for every tramo that gets here,
                        // whatever its type.
                        retorno += tramo.BCC.Safe() + tramo.BCCParcial.Safe();
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same as GetBCCPagoDirecto except that illness and accident pago-directo tramos under a
        /// training contract or becario are left out of the selection, while training-contract
        /// Maternidad tramos still enter.
        /// </summary>
        protected decimal GetBCCPagoDirectoMEI<TSueldo>(IQueryable<TSueldo> sueldos, bool calculoAgrario = false) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            if (sueldos != null)
            {
                IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => ((x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto) && !x.TieneContratoFormacionoEsBecario()) || (calculoAgrario && (x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado)) || (x.TieneContratoFormacionoEsBecario() && x.TipoTramo == TipoTramoEnum.Maternidad)).ToList();
                if (tramos != null)
                {
                    foreach (Tramo tramo in tramos)
                    {
                        // The skip rule is the same as in GetBCCPagoDirecto: both flags true, no
                        // Agrario exception, and not a training-contract Maternidad tramo.
                        if (tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value && x.PagoDirecto.HasValue && x.PagoDirecto.Value))
                        {
                            if (!calculoAgrario || !(tramo.Sueldo.Trabajador.RegimenEnumBases(tramo.Sueldo.Ficha) == RegimenEnum.Agrario && !tramo.Sueldo.Ficha.AplicaConsejeroAdministradorAsimilado()))
                            {
                                if (!tramo.TieneContratoFormacionoEsBecario() || tramo.TipoTramo != TipoTramoEnum.Maternidad)
                                {
                                    continue;
                                }
                            }
                        }
                        retorno += tramo.BCC.Safe() + tramo.BCCParcial.Safe();
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Sums BCC plus BCCParcial of Maternidad tramos under a training contract or becario,
        /// provided their record has at least one VariacionPeriodoIT.
        /// </summary>
        protected decimal GetBCCPagoDirectoFormacionMaternidadPaternidad<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            if (sueldos != null)
            {
                IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TieneContratoFormacionoEsBecario() && x.TipoTramo == TipoTramoEnum.Maternidad).ToList();
                if (tramos != null)
                {
                    foreach (Tramo tramo in tramos)
                    {
                        // The condition inside Any reads the tramo, which the selection already
                        // fixed, and not the variation x, so the test passes whenever one IT
                        // variation exists.
                        if (tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => tramo.TieneContratoFormacionoEsBecario() && tramo.TipoTramo == TipoTramoEnum.Maternidad))
                        {
                            retorno += tramo.BCC.Safe() + tramo.BCCParcial.Safe();
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// BCP counterpart of GetBCCPagoDirectoFormacionMaternidadPaternidad, adding BCP plus
        /// BCPParcial of training-contract Maternidad tramos whose record has any
        /// VariacionPeriodoIT.
        /// </summary>
        protected decimal GetBCPPagoDirectoFormacionMaternidadPaternidad<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            if (sueldos != null)
            {
                IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TieneContratoFormacionoEsBecario() && x.TipoTramo == TipoTramoEnum.Maternidad).ToList();
                if (tramos != null)
                {
                    foreach (Tramo tramo in tramos)
                    {
                        if (tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => tramo.TieneContratoFormacionoEsBecario() && tramo.TipoTramo == TipoTramoEnum.Maternidad))
                        {
                            retorno += tramo.BCP.Safe() + tramo.BCPParcial.Safe();
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same selection and skip rule as GetBCCPagoDirecto without the training-contract
        /// Maternidad case: flagged illness or accident tramos are skipped unless the Agrario
        /// exception applies, and the rest add BCP plus BCPParcial.
        /// </summary>
        protected decimal GetBCPPagoDirecto<TSueldo>(IQueryable<TSueldo> sueldos, bool calculoAgrario = false) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            if (sueldos != null)
            {
                IList<Tramo> tramos = sueldos.SelectMany(n => n.Tramos).ToList().Where(x => x.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || x.TipoTramo == TipoTramoEnum.AccidentePagoDirecto || (calculoAgrario && (x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado))).ToList();
                if (tramos != null)
                {
                    foreach (Tramo tramo in tramos)
                    {
                        if (tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value && x.PagoDirecto.HasValue && x.PagoDirecto.Value))
                        {
                            // With calculoAgrario false this always skips a tramo that carries a
                            // variation with both flags true.
                            if (!calculoAgrario || !(tramo.Sueldo.Trabajador.RegimenEnumBases(tramo.Sueldo.Ficha) == RegimenEnum.Agrario && !tramo.Sueldo.Ficha.AplicaConsejeroAdministradorAsimilado()))
                            {
                                continue;
                            }
                        }
                        retorno += tramo.BCP.Safe() + tramo.BCPParcial.Safe();
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Applies concept 605's Porcentaje to BCP of illness and accident pago-directo tramos
        /// outside training contracts, summing per tramo and rounding once at the end. Only Nomina
        /// and Atraso records are handled; other types return 0.
        /// </summary>
        protected decimal GetCuotaFormacionPagoDirecto<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal retorno = 0;
            if (typeof(TSueldo) == typeof(Nomina))
            {
                foreach (Nomina nomina in (IQueryable<Nomina>)sueldos)
                {
                    if (nomina.Tramos != null)
                    {
                        foreach (Tramo tramo in nomina.Tramos)
                        {
                            if (tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                            {
                                // A tramo qualifies either through an IT variation with
                                // SinPrestacion true or because the worker's regime for its Ficha
                                // is Agrario, even with no such variation.
                                if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && (tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value) || tramo.Sueldo.Trabajador.RegimenEnumBases(tramo.Sueldo.Ficha) == RegimenEnum.Agrario))
                                {
                                    ConceptoAportacionEmpresa concepto605 = nomina.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())).FirstOrDefault();
                                    // Example: BCP 1200 with 605 at 0.6 adds 1200 * 0.6 / 100 =
                                    // 7.2; a record without concept 605 adds 0.
                                    retorno += tramo.BCP.Safe() * (concepto605 != null ? concepto605.Porcentaje : 0) / 100;
                                }
                            }
                        }
                    }
                }
            }
            else if (typeof(TSueldo) == typeof(Atraso))
            {
                foreach (Atraso atraso in (IQueryable<Atraso>)sueldos)
                {
                    if (atraso.Tramos != null)
                    {
                        foreach (Tramo tramo in atraso.Tramos)
                        {
                            if (tramo.TipoTramo == TipoTramoEnum.EnfermedadPagoDirecto || tramo.TipoTramo == TipoTramoEnum.AccidentePagoDirecto)
                            {
                                if (!tramo.TieneContratoFormacionoEsBecario() && tramo.Sueldo != null && tramo.Sueldo.DatosCalculoNomina != null && tramo.Sueldo.DatosCalculoNomina.Variaciones != null && (tramo.Sueldo.DatosCalculoNomina.Variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x => x.SinPrestacion.HasValue && x.SinPrestacion.Value) || tramo.Sueldo.Trabajador.RegimenEnumBases(tramo.Sueldo.Ficha) == RegimenEnum.Agrario))
                                {
                                    // The rate comes from the Atraso's own AportacionesEmpresa,
                                    // not from a Nomina.
                                    ConceptoAportacionEmpresa concepto605 = atraso.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString())).FirstOrDefault();
                                    retorno += tramo.BCP.Safe() * (concepto605 != null ? concepto605.Porcentaje : 0) / 100;
                                }
                            }
                        }
                    }
                }
            }
            // Rounding applies only to the final total, so the shares of several tramos are summed
            // unrounded first.
            return retorno.Redondear();
        }
    }
}
