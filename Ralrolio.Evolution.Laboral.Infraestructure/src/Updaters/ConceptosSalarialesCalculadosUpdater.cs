/*
 * Seeds and adjusts the master rows of ConceptoSalarial in an Entity Framework DbContext, with
 * rows identified by their integer Codigo. Update stores the context's ConceptoSalarial set in a
 * field that every helper reads, then runs the creation steps in a fixed order and saves once more
 * at the end. Several of those steps also call SaveChanges themselves. Each creation step first
 * asks the database whether its code, or the first code of its block, is already stored, so a
 * second run skips what the first one saved. The Actualizar methods look up rows by code and set
 * flags, CRA links or texts on them, in most cases leaving out rows that already hold the target
 * value.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System;
using System.Linq;
using Unity;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.Entity.SqlServer;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// An instance keeps one piece of state, the set captured by Update, so the private helpers
    /// only work after Update has assigned it.
    /// </summary>
    class ConceptosSalarialesCalculadosUpdater : IUpdater
    {
        /// <summary>
        /// Assigned at the start of Update and read by every helper. It stays null until then, so
        /// calling a helper first would throw a NullReferenceException at its first query or Add.
        /// </summary>
        private DbSet<ConceptoSalarial> conceptoSalarialSet;

        /// <summary>
        /// Returns a fixed timestamp, built anew on every get. It is not derived from the stored
        /// data and changes only when this constant is edited.
        /// </summary>
        public DateTime UltimaActualizacion { get { return new DateTime(2025, 12, 2, 14, 0, 0); } }

        /// <summary>
        /// Generic over any DbContext, provided that context maps both ConceptoSalarial and
        /// ConceptoCRA, because context.Set&lt;T&gt;() throws for an unmapped type. The creation
        /// steps add entities that stay pending until the next SaveChanges on the same context.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Must run before every step below, since each of them queries or adds through this
            // field.
            conceptoSalarialSet = context.Set<ConceptoSalarial>();

            // Runs first and saves at its own end, so the codes it adds are already stored when
            // the later existence checks query the database.
            CreaConceptosSalarialesNuevos(context);
            // Changes rows 53 and 213 if they exist. It sits between the two saves and commits its
            // own changes when it finds either row.
            ActualizarConceptoSalarialesFaltaPreaviso20170905(context);
            // This call and the two after it add entities without saving. Their pending additions
            // are committed together by the final SaveChanges.
            CrearConceptosSalarialesLibres(context);
            CrearConceptosDescuentoPagaExtra(context);
            CrearConceptosFijos(context);

            // Commits what the last three steps added. If this call throws, those pending rows are
            // not stored, while rows saved by the earlier steps remain in the database.
            context.SaveChanges();
        }

        /// <summary>
        /// Adds codes 662, 663 and 664, each only when it is absent, all with the same pattern:
        /// master, fixed, every tax and contribution flag off, and no month marked for calculation.
        /// Each block checks its own code, so one missing code is added even when the other two
        /// exist.
        /// </summary>
        private void CrearConceptosFijos<TContext>(TContext context) where TContext : DbContext
        {
            // The check runs against the database, not against entities added in this run and
            // still unsaved.
            if (!ExisteConceptoSalarial(662))
            {
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(662, true);
                conceptoSalarial.Descripcion = "Indemnización INNSS";
                conceptoSalarial.DescripcionReducida = "Indemnización INNSS";
                // CrearConceptoSalarial leaves EsMaestro as the factory sets it, but these three
                // blocks mark the row as master explicitly.
                conceptoSalarial.EsMaestro = true;
                conceptoSalarial.Especial = false;
                conceptoSalarial.Fijo = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = false;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                // FirstOrDefault yields null when no CRA has this code. The concept is then left
                // without a CRA link instead of failing. The query runs again in each of the three
                // blocks.
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "####").FirstOrDefault();
                // All twelve monthly flags are false here, the opposite of CrearConceptoSalarial,
                // which marks every month true.
                conceptoSalarial.CalcularMes01 = false;
                conceptoSalarial.CalcularMes02 = false;
                conceptoSalarial.CalcularMes03 = false;
                conceptoSalarial.CalcularMes04 = false;
                conceptoSalarial.CalcularMes05 = false;
                conceptoSalarial.CalcularMes06 = false;
                conceptoSalarial.CalcularMes07 = false;
                conceptoSalarial.CalcularMes08 = false;
                conceptoSalarial.CalcularMes09 = false;
                conceptoSalarial.CalcularMes10 = false;
                conceptoSalarial.CalcularMes11 = false;
                conceptoSalarial.CalcularMes12 = false;
                // Add only marks the entity as pending. It is written by the SaveChanges at the
                // end of Update.
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            if (!ExisteConceptoSalarial(663))
            {
                // Same flags and CRA as 662; only the code and the texts differ.
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(663, true);
                conceptoSalarial.Descripcion = "Cuotra trabajador en formación bonificada";
                conceptoSalarial.DescripcionReducida = "Cuotra trabajador en formación bonificada";
                conceptoSalarial.EsMaestro = true;
                conceptoSalarial.Especial = false;
                conceptoSalarial.Fijo = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = false;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "####").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = false;
                conceptoSalarial.CalcularMes02 = false;
                conceptoSalarial.CalcularMes03 = false;
                conceptoSalarial.CalcularMes04 = false;
                conceptoSalarial.CalcularMes05 = false;
                conceptoSalarial.CalcularMes06 = false;
                conceptoSalarial.CalcularMes07 = false;
                conceptoSalarial.CalcularMes08 = false;
                conceptoSalarial.CalcularMes09 = false;
                conceptoSalarial.CalcularMes10 = false;
                conceptoSalarial.CalcularMes11 = false;
                conceptoSalarial.CalcularMes12 = false;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            if (!ExisteConceptoSalarial(664))
            {
                // Same flags and CRA as 662 and 663; only the code and the texts differ.
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(664, true);
                conceptoSalarial.Descripcion = "Previsión de pagas";
                conceptoSalarial.DescripcionReducida = "Previsión de pagas";
                conceptoSalarial.EsMaestro = true;
                conceptoSalarial.Especial = false;
                conceptoSalarial.Fijo = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = false;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "####").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = false;
                conceptoSalarial.CalcularMes02 = false;
                conceptoSalarial.CalcularMes03 = false;
                conceptoSalarial.CalcularMes04 = false;
                conceptoSalarial.CalcularMes05 = false;
                conceptoSalarial.CalcularMes06 = false;
                conceptoSalarial.CalcularMes07 = false;
                conceptoSalarial.CalcularMes08 = false;
                conceptoSalarial.CalcularMes09 = false;
                conceptoSalarial.CalcularMes10 = false;
                conceptoSalarial.CalcularMes11 = false;
                conceptoSalarial.CalcularMes12 = false;
                conceptoSalarialSet.Add(conceptoSalarial);
            }
        }

        /// <summary>
        /// Adds the calculated contribution, deduction and employer-contribution codes through
        /// CrearConceptoSalarial. It then builds codes 111, 292, 112, 338, 113, 114 and 115 by hand
        /// and saves everything in one call at the end. Each code has its own existence check, so a
        /// later run fills in single missing codes without touching the stored ones.
        /// </summary>
        private void CreaConceptosSalarialesNuevos(DbContext context)
        {
            // Seguridad Social
            if (!ExisteConceptoSalarial(400))
            {
                // CrearConceptoSalarial already adds the entity to the set, so these calls need no
                // Add after them. The row gets the helper's defaults: fixed, not taxed and
                // calculated every month.
                CrearConceptoSalarial(400, "Contingencias Comunes", "Dcto Seg.Social");
            }

            if (!ExisteConceptoSalarial(601))
            {
                CrearConceptoSalarial(601, "Aportacion Contingencias Comunes", "Aportacion Seg.Social");
            }

            if (!ExisteConceptoSalarial(602))
            {
                CrearConceptoSalarial(602, "Aportacion IT Empresa", "IT Empresa");
            }

            if (!ExisteConceptoSalarial(603))
            {
                CrearConceptoSalarial(603, "Aportación IMS", "IMS Empresa");
            }

            if (!ExisteConceptoSalarial(604))
            {
                CrearConceptoSalarial(604, "Aportacion Desempleo", "Aportacion Desempleo");
            }

            if (!ExisteConceptoSalarial(401))
            {
                CrearConceptoSalarial(401, "Descuento Desempleo", "Dcto Desempleo");
            }

            if (!ExisteConceptoSalarial(402))
            {
                CrearConceptoSalarial(402, "Descuento Formación Profesional", "Dcto Formación Profesional");
            }

            if (!ExisteConceptoSalarial(605))
            {
                CrearConceptoSalarial(605, "Aportación Formacion Profesional", "Aportación Formación Profesional");
            }

            if (!ExisteConceptoSalarial(409))
            {
                CrearConceptoSalarial(409, "Deducción Fondo Garantia Salarial", "Dcto Fogasa");
            }

            if (!ExisteConceptoSalarial(606))
            {
                CrearConceptoSalarial(606, "Aportación Fondo Garantia Salarial", "Aportación Fogasa");
            }

            if (!ExisteConceptoSalarial(420))
            {
                CrearConceptoSalarial(420, "Descuento IRPF", "Dcto IRPF");
            }

            if (!ExisteConceptoSalarial(494))
            {
                CrearConceptoSalarial(494, "Descuento Adicional Horas Extra", "Dcto Adicional Horas Extra");
            }

            if (!ExisteConceptoSalarial(608))
            {
                CrearConceptoSalarial(608, "Aportación Adicional Horas Extra", "Aportación Adicional Horas Extra");
            }

            if (!ExisteConceptoSalarial(498))
            {
                CrearConceptoSalarial(498, "Descuento Adicional Horas Extra Estructurales", "Dcto Adicional Horas Extra Estructurales");
            }

            if (!ExisteConceptoSalarial(607))
            {
                CrearConceptoSalarial(607, "Aportación Adicional Horas Extra Estructurales", "Aportación Adicional Horas Extra Estructurales");
            }

            if (!ExisteConceptoSalarial(291))
            {
                // Built with the same helper, so 291 starts as fixed and not taxed like the codes
                // above. The method further down that targets 291 and 111 marks both as excluded
                // from salary reduction.
                CrearConceptoSalarial(291, "Dcto Valores en Especie", "En Especie");
            }

            if (!ExisteConceptoSalarial(428))
            {
                CrearConceptoSalarial(428, "Descuento IRPF en Especie", "Dcto IRPF Espec");
            }

            // Descuentos seguridad social vacaciones
            if (!ExisteConceptoSalarial(410))
            {
                CrearConceptoSalarial(410, "Descuento Seg. Social CC Vacaciones", "Dcto CC Vacaciones");
            }

            if (!ExisteConceptoSalarial(411))
            {
                CrearConceptoSalarial(411, "Descuento Desempleo Vacaciones", "Dcto Desmpleo Vacaciones");
            }

            if (!ExisteConceptoSalarial(412))
            {
                CrearConceptoSalarial(412, "Descuento Formacion Profesional Vacaciones", "Dcto For. Prof. Vacaciones");
            }

            // Aportaciones empresa vacaciones
            if (!ExisteConceptoSalarial(609))
            {
                CrearConceptoSalarial(609, "Cuota Empresa Cont.Comunes Vacaciones", "Cuota Emp. CC Vacaciones");
            }

            if (!ExisteConceptoSalarial(610))
            {
                CrearConceptoSalarial(610, "Cuota Empresa IT Vacaciones", "Cuota Emp. IT Vacaciones");
            }

            if (!ExisteConceptoSalarial(611))
            {
                CrearConceptoSalarial(611, "Cuota Empresa IMS Vacaciones", "Cuota Emp. IMS Vacaciones");
            }

            if (!ExisteConceptoSalarial(612))
            {
                CrearConceptoSalarial(612, "Cuota Empresa Desempleo Vacaciones", "Cuota Emp. Desemp. Vacaciones");
            }

            if (!ExisteConceptoSalarial(613))
            {
                CrearConceptoSalarial(613, "Cuota Empresa F. Profesional Vacaciones", "Cuota Emp  FP Vacaciones");
            }

            if (!ExisteConceptoSalarial(614))
            {
                CrearConceptoSalarial(614, "Cuota Empresa Fogasa Vacaciones", "Cuota Emp. Fogasa. Vacaciones");
            }

            // Descuento IRPF finiquitos
            if (!ExisteConceptoSalarial(429))
            {
                CrearConceptoSalarial(429, "Descuento IRPF Finiquito", "Dcto IRPF Finiquito");
            }

            if (!ExisteConceptoSalarial(656))
            {
                CrearConceptoSalarial(656, "Bonificación Formación Continua", "Bonif. Formación Continua");
            }

            if (!ExisteConceptoSalarial(657))
            {
                CrearConceptoSalarial(657, "Reducción Cot.Reg.Agrario IT", "Reduc.R.Agrario IT");
            }

            if (!ExisteConceptoSalarial(658))
            {
                CrearConceptoSalarial(658, "Incremento Cot. CC de empresa (contrato temporal menor de 7 días)", "Inc. Cot. CC emp.(cont. < 7 días)");
            }

            if (!ExisteConceptoSalarial(659))
            {
                CrearConceptoSalarial(659, "Cot. adicional solidaridad por jubilación", "Cot. adic. solid. por jub.");
            }

            if (!ExisteConceptoSalarial(660))
            {
                CrearConceptoSalarial(660, "Cot. adicional por jubilación bomberos", "Cot. adic. por jub. bomb.");
            }

            if (!ExisteConceptoSalarial(661))
            {
                CrearConceptoSalarial(661, "Cot. reducción funcionarios", "Cot. red. funcionarios");
            }

            if (!ExisteConceptoSalarial(430))
            {
                CrearConceptoSalarial(430, "Descuento MEI", "Dcto MEI");
            }

            if (!ExisteConceptoSalarial(431))
            {
                CrearConceptoSalarial(431, "Descuento MEI Vacaciones", "Dcto MEI Vacaciones");
            }

            if (!ExisteConceptoSalarial(615))
            {
                CrearConceptoSalarial(615, "Cuota Empresa MEI", "Cuota Emp. MEI");
            }

            if (!ExisteConceptoSalarial(616))
            {
                CrearConceptoSalarial(616, "Cuota Empresa MEI Vacaciones", "Cuota Emp. MEI Vacaciones");
            }

            if (!ExisteConceptoSalarial(432))
            {
                CrearConceptoSalarial(432, "Descuento Cot. solidaridad Tramo 1", "Dcto Cot. solidaridad Tramo 1");
            }

            if (!ExisteConceptoSalarial(433))
            {
                CrearConceptoSalarial(433, "Descuento Cot. solidaridad Tramo 2", "Dcto Cot. solidaridad Tramo 2.");
            }

            if (!ExisteConceptoSalarial(434))
            {
                CrearConceptoSalarial(434, "Descuento Cot. solidaridad Tramo 3", "Dcto Cot. solidaridad Tramo 3");
            }

            if (!ExisteConceptoSalarial(435))
            {
                CrearConceptoSalarial(435, "Descuento Cot. solidaridad Tramo 1 Vacaciones", "Dcto Cot. solidaridad Tramo 1 Vac.");
            }

            if (!ExisteConceptoSalarial(436))
            {
                CrearConceptoSalarial(436, "Descuento Cot. solidaridad Tramo 2 Vacaciones", "Dcto Cot. solidaridad Tramo 2 Vac.");
            }

            if (!ExisteConceptoSalarial(437))
            {
                CrearConceptoSalarial(437, "Descuento Cot. solidaridad Tramo 3 Vacaciones", "Dcto Cot. solidaridad Tramo 3 Vac.");
            }

            if (!ExisteConceptoSalarial(617))
            {
                CrearConceptoSalarial(617, "Cuota Empresa Cot. solidaridad Tramo 1", "Cuota Emp. Cot. solidaridad Tramo 1");
            }

            if (!ExisteConceptoSalarial(618))
            {
                CrearConceptoSalarial(618, "Cuota Empresa Cot. solidaridad Tramo 2", "Cuota Emp. cot. solidaridad Tramo 2.");
            }

            if (!ExisteConceptoSalarial(619))
            {
                CrearConceptoSalarial(619, "Cuota Empresa Cot. solidaridad Tramo 3", "Cuota Emp. Cot. solidaridad Tramo 3");
            }

            if (!ExisteConceptoSalarial(620))
            {
                CrearConceptoSalarial(620, "Cuota Empresa Cot. solidaridad Tramo 1 Vacaciones", "Cuota Emp. Cot. solidaridad Tramo 1 Vac.");
            }

            if (!ExisteConceptoSalarial(621))
            {
                CrearConceptoSalarial(621, "Cuota Empresa Cot. solidaridad Tramo 2 Vacaciones", "Cuota Emp. Cot. solidaridad Tramo 2 Vac.");
            }

            if (!ExisteConceptoSalarial(622))
            {
                CrearConceptoSalarial(622, "Cuota Empresa Cot. solidaridad Tramo 3 Vacaciones", "Cuota Emp. Cot. solidaridad Tramo 3 Vac.");
            }

            // Built by hand rather than through the helper because its flags differ: it is paid in
            // kind, taxed in IRPF and in IRPF in kind, and excluded from salary reduction.
            // EsMaestro is not set in this block, so it keeps the value the factory gives it.
            if (!ExisteConceptoSalarial(111))
            {
                // Cuota autónomo
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(111, true);
                conceptoSalarial.Descripcion = "Cuota autónomo";
                conceptoSalarial.DescripcionReducida = "Cuota autónomo";
                conceptoSalarial.Especial = false;
                conceptoSalarial.Fijo = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = true;
                conceptoSalarial.TributaIRPF = true;
                conceptoSalarial.TributaIRPFEnEspecie = true;
                conceptoSalarial.EspeciesLiquidas = true;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = true;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                // Linked to the CRA whose code is "0000", or to no CRA if that code is not stored.
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0000").FirstOrDefault();
                // Calculated in all twelve months, unlike codes 662 to 664.
                conceptoSalarial.CalcularMes01 = true;
                conceptoSalarial.CalcularMes02 = true;
                conceptoSalarial.CalcularMes03 = true;
                conceptoSalarial.CalcularMes04 = true;
                conceptoSalarial.CalcularMes05 = true;
                conceptoSalarial.CalcularMes06 = true;
                conceptoSalarial.CalcularMes07 = true;
                conceptoSalarial.CalcularMes08 = true;
                conceptoSalarial.CalcularMes09 = true;
                conceptoSalarial.CalcularMes10 = true;
                conceptoSalarial.CalcularMes11 = true;
                conceptoSalarial.CalcularMes12 = true;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            // Built as a copy of 111, so its creation depends on 111 already being stored.
            if (!ExisteConceptoSalarial(292))
            {
                // Dcto seguridad social cuota autónomo
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(292, true);

                // This query goes to the database, so a 111 added a few lines above in this same
                // call is not found until it has been saved. In that case 292 is skipped now and
                // created on the next run of Update.
                ConceptoSalarial conceptoSalarial111 = conceptoSalarialSet.Where(x => x.Codigo == 111).FirstOrDefault();
                if (conceptoSalarial111 != null)
                {
                    // Copies property values between the two entities. The lines after it then set
                    // the code, extend the texts and set EsMaestro, so every other field of 292
                    // comes from the copy.
                    DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarial, conceptoSalarial111, true);
                    // Set again after the copy, so 292 keeps its own code even if the copy carried
                    // 111's code across.
                    conceptoSalarial.Codigo = 292;
                    // Appends to whatever text the copy left. If the copy brought 111's texts,
                    // Descripcion becomes "Cuota autónomo Autónomo" and DescripcionReducida
                    // becomes "Cuota autónomo Aut.".
                    conceptoSalarial.Descripcion += " Autónomo";
                    conceptoSalarial.DescripcionReducida += " Aut.";
                    conceptoSalarial.EsMaestro = true;
                    // Added only inside the null check, so when 111 is missing no 292 is created
                    // and nothing reports it.
                    conceptoSalarialSet.Add(conceptoSalarial);
                }
            }

            // Bonus is created with Especial false and both contingency flags false. The bonus
            // method further down sets Especial and both contingencies to true on rows with this
            // code.
            if (!ExisteConceptoSalarial(112))
            {
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(112, true);
                conceptoSalarial.Descripcion = "Bonus";
                conceptoSalarial.DescripcionReducida = "Bonus";
                conceptoSalarial.Especial = false;
                conceptoSalarial.Fijo = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = true;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                // The only hand-built concept in this method linked to the CRA with code "0008";
                // the lookup yields null if that code is not stored.
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0008").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = true;
                conceptoSalarial.CalcularMes02 = true;
                conceptoSalarial.CalcularMes03 = true;
                conceptoSalarial.CalcularMes04 = true;
                conceptoSalarial.CalcularMes05 = true;
                conceptoSalarial.CalcularMes06 = true;
                conceptoSalarial.CalcularMes07 = true;
                conceptoSalarial.CalcularMes08 = true;
                conceptoSalarial.CalcularMes09 = true;
                conceptoSalarial.CalcularMes10 = true;
                conceptoSalarial.CalcularMes11 = true;
                conceptoSalarial.CalcularMes12 = true;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            // Fixed, taxed in IRPF, linked to CRA "0000" and calculated in every month; in these
            // flags it matches Bonus and differs only in CRA.
            if (!ExisteConceptoSalarial(338))
            {
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(338, true);
                conceptoSalarial.Descripcion = "Atraso de pagas extra";
                conceptoSalarial.DescripcionReducida = "Atraso de pagas";
                conceptoSalarial.Especial = false;
                conceptoSalarial.Fijo = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = true;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0000").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = true;
                conceptoSalarial.CalcularMes02 = true;
                conceptoSalarial.CalcularMes03 = true;
                conceptoSalarial.CalcularMes04 = true;
                conceptoSalarial.CalcularMes05 = true;
                conceptoSalarial.CalcularMes06 = true;
                conceptoSalarial.CalcularMes07 = true;
                conceptoSalarial.CalcularMes08 = true;
                conceptoSalarial.CalcularMes09 = true;
                conceptoSalarial.CalcularMes10 = true;
                conceptoSalarial.CalcularMes11 = true;
                conceptoSalarial.CalcularMes12 = true;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            // Unlike the fixed codes above, this one is not fixed and is special. It counts for
            // both common and professional contingencies and uses CRA "0001".
            if (!ExisteConceptoSalarial(113))
            {
                // Festividad
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(113, true);
                conceptoSalarial.Descripcion = "Festividad";
                conceptoSalarial.DescripcionReducida = "Festividad";
                conceptoSalarial.Fijo = false;
                conceptoSalarial.Especial = true;
                conceptoSalarial.ContigenciasComunes = true;
                conceptoSalarial.ContingenciasProfesionales = true;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = true;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0001").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = true;
                conceptoSalarial.CalcularMes02 = true;
                conceptoSalarial.CalcularMes03 = true;
                conceptoSalarial.CalcularMes04 = true;
                conceptoSalarial.CalcularMes05 = true;
                conceptoSalarial.CalcularMes06 = true;
                conceptoSalarial.CalcularMes07 = true;
                conceptoSalarial.CalcularMes08 = true;
                conceptoSalarial.CalcularMes09 = true;
                conceptoSalarial.CalcularMes10 = true;
                conceptoSalarial.CalcularMes11 = true;
                conceptoSalarial.CalcularMes12 = true;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            // The only concept built by hand in this method that is marked as a discount. It is
            // also excluded from salary reduction and keeps both contingencies off.
            if (!ExisteConceptoSalarial(114))
            {
                // Exceso de vacaciones
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(114, true);
                conceptoSalarial.Descripcion = "Exceso de vacaciones disfrutadas";
                conceptoSalarial.DescripcionReducida = "Exc. de vacac. disfrut.";
                conceptoSalarial.Fijo = false;
                conceptoSalarial.Especial = true;
                conceptoSalarial.ContigenciasComunes = false;
                conceptoSalarial.ContingenciasProfesionales = false;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = true;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = true;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = true;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0000").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = true;
                conceptoSalarial.CalcularMes02 = true;
                conceptoSalarial.CalcularMes03 = true;
                conceptoSalarial.CalcularMes04 = true;
                conceptoSalarial.CalcularMes05 = true;
                conceptoSalarial.CalcularMes06 = true;
                conceptoSalarial.CalcularMes07 = true;
                conceptoSalarial.CalcularMes08 = true;
                conceptoSalarial.CalcularMes09 = true;
                conceptoSalarial.CalcularMes10 = true;
                conceptoSalarial.CalcularMes11 = true;
                conceptoSalarial.CalcularMes12 = true;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            // Same flags and CRA as 113; only the code and the texts differ.
            if (!ExisteConceptoSalarial(115))
            {
                // Festividad nocturna
                ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(115, true);
                conceptoSalarial.Descripcion = "Festividad Nocturna";
                conceptoSalarial.DescripcionReducida = "Festividad Nocturna";
                conceptoSalarial.Fijo = false;
                conceptoSalarial.Especial = true;
                conceptoSalarial.ContigenciasComunes = true;
                conceptoSalarial.ContingenciasProfesionales = true;
                conceptoSalarial.HorasExtraNormales = false;
                conceptoSalarial.HorasExtraEstructurales = false;
                conceptoSalarial.PagoEnEspecie = false;
                conceptoSalarial.TributaIRPF = true;
                conceptoSalarial.TributaIRPFEnEspecie = false;
                conceptoSalarial.EspeciesLiquidas = false;
                conceptoSalarial.EsDescuento = false;
                conceptoSalarial.AfectaAsuntosPropios = false;
                conceptoSalarial.AfectaDiasVacaciones = false;
                conceptoSalarial.AfectaIndemnizacion = false;
                conceptoSalarial.ConceptoInformativo = false;
                conceptoSalarial.VariableIRPF = false;
                conceptoSalarial.ExcluidoReduccionSalarial = false;
                conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
                conceptoSalarial.ReduccionesIrregularidad = false;
                conceptoSalarial.DietaPernoctacionEspaña = false;
                conceptoSalarial.DietaPernoctacionExtranjero = false;
                conceptoSalarial.DietaSinPernoctacionEspaña = false;
                conceptoSalarial.DietaSinPernoctacionExtranjero = false;
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0001").FirstOrDefault();
                conceptoSalarial.CalcularMes01 = true;
                conceptoSalarial.CalcularMes02 = true;
                conceptoSalarial.CalcularMes03 = true;
                conceptoSalarial.CalcularMes04 = true;
                conceptoSalarial.CalcularMes05 = true;
                conceptoSalarial.CalcularMes06 = true;
                conceptoSalarial.CalcularMes07 = true;
                conceptoSalarial.CalcularMes08 = true;
                conceptoSalarial.CalcularMes09 = true;
                conceptoSalarial.CalcularMes10 = true;
                conceptoSalarial.CalcularMes11 = true;
                conceptoSalarial.CalcularMes12 = true;
                conceptoSalarialSet.Add(conceptoSalarial);
            }

            // Saves every concept this method added in one call before Update moves on. This makes
            // these codes visible to the database checks of the later steps in the same run.
            context.SaveChanges();
        }

        /// <summary>
        /// Reserves codes 800 to 850 inclusive, 51 rows, as placeholder concepts named "LIBRE "
        /// followed by the code. For example, code 812 becomes "LIBRE 812".
        /// </summary>
        private void CrearConceptosSalarialesLibres(DbContext context)
        {
            // Only code 800 is checked. If it exists, the whole range is skipped. If it is
            // missing, every code from 800 to 850 is added, whether or not any of the others
            // already exist.
            if (!ExisteConceptoSalarial(800))
            {
                // Looked up once before the loop and shared by all 51 rows. It is null if no CRA
                // has this code.
                ConceptoCRA conceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0001").FirstOrDefault();

                for (int i = 800; i <= 850; i++)
                {
                    // Only the texts, the contingency flags, the IRPF flag, the CRA and the month
                    // flags are set below; every other property keeps the factory's value.
                    ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(i, true);
                    conceptoSalarial.Descripcion = "LIBRE " + i;
                    // Copies the long text, so both texts of each placeholder are identical.
                    conceptoSalarial.DescripcionReducida = conceptoSalarial.Descripcion;
                    conceptoSalarial.ContigenciasComunes = true;
                    conceptoSalarial.ContingenciasProfesionales = true;
                    conceptoSalarial.TributaIRPF = true;
                    conceptoSalarial.ConceptoCRA = conceptoCRA;
                    conceptoSalarial.CalcularMes01 = true;
                    conceptoSalarial.CalcularMes02 = true;
                    conceptoSalarial.CalcularMes03 = true;
                    conceptoSalarial.CalcularMes04 = true;
                    conceptoSalarial.CalcularMes05 = true;
                    conceptoSalarial.CalcularMes06 = true;
                    conceptoSalarial.CalcularMes07 = true;
                    conceptoSalarial.CalcularMes08 = true;
                    conceptoSalarial.CalcularMes09 = true;
                    conceptoSalarial.CalcularMes10 = true;
                    conceptoSalarial.CalcularMes11 = true;
                    conceptoSalarial.CalcularMes12 = true;
                    conceptoSalarialSet.Add(conceptoSalarial);
                }
            }
        }

        /// <summary>
        /// Adds codes 231 to 237: seven discount concepts numbered 1 to 7 in their descriptions,
        /// all linked to the same CRA.
        /// </summary>
        private void CrearConceptosDescuentoPagaExtra<TContext>(TContext context) where TContext : DbContext
        {
            // Like the free range, this block checks only its first code, so a stored 231 skips
            // all seven codes.
            if (!ExisteConceptoSalarial(231))
            {
                // Looked up once and shared by all seven concepts; it is null when no CRA has this
                // code.
                ConceptoCRA conceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "####").FirstOrDefault();
                // Advances together with codigo, so i always equals codigo minus 230. Code 231
                // gets "Descuento paga extra 1" and code 237 gets "Descuento paga extra 7".
                int i = 1;

                for (int codigo = 231; codigo <= 237; codigo++)
                {
                    // The helper adds the entity and makes it fixed and calculated in all months.
                    // The lines after it make it a discount and set the shared CRA.
                    ConceptoSalarial conceptoSalarial = CrearConceptoSalarial(codigo, "Descuento paga extra " + i, "Descuento paga extra " + i);
                    conceptoSalarial.EsDescuento = true;
                    conceptoSalarial.ConceptoCRA = conceptoCRA;
                    conceptoSalarialSet.Add(conceptoSalarial);
                    i++;
                }
            }
        }

        /// <summary>
        /// Runs as a query against the stored rows. Entities added to the set but not yet saved are
        /// not counted, so a code only counts as existing after a SaveChanges has written it.
        /// </summary>
        private bool ExisteConceptoSalarial(int codigo)
        {
            return conceptoSalarialSet.Any(x => x.Codigo == codigo);
        }

        /// <summary>
        /// Builds the default concept used for most codes in CreaConceptosSalarialesNuevos and for
        /// the paga extra block: fixed, every contribution and tax flag off, no Clave L link, and
        /// calculated in all twelve months. It adds the entity to the set and returns the instance
        /// that Add returns, so callers can keep changing it before the next save.
        /// </summary>
        private ConceptoSalarial CrearConceptoSalarial(int codigo, String descripcion, String descripcionReducida)
        {
            ConceptoSalarial conceptoSalarial = ConceptoSalarialFactory.CreateConceptoSalarial(codigo, true);
            conceptoSalarial.Descripcion = descripcion;
            conceptoSalarial.DescripcionReducida = descripcionReducida;
            conceptoSalarial.Fijo = true;
            conceptoSalarial.ContigenciasComunes = false;
            conceptoSalarial.ContingenciasProfesionales = false;
            conceptoSalarial.HorasExtraNormales = false;
            conceptoSalarial.HorasExtraEstructurales = false;
            conceptoSalarial.PagoEnEspecie = false;
            conceptoSalarial.TributaIRPF = false;
            conceptoSalarial.TributaIRPFEnEspecie = false;
            // CalculoSegundoRecibo and OtrasRetribucionesClaveL are set here but not in the
            // hand-built blocks. Especial, EsDescuento, EsMaestro, the Afecta flags, the foreign
            // allowances and ConceptoCRA are left as the factory creates them.
            conceptoSalarial.CalculoSegundoRecibo = false;
            conceptoSalarial.EspeciesLiquidas = false;
            conceptoSalarial.ConceptoInformativo = false;
            conceptoSalarial.VariableIRPF = false;
            conceptoSalarial.ExcluidoReduccionSalarial = false;
            conceptoSalarial.OtrasRetribucionesClaveL = null;
            conceptoSalarial.AportacionesEmpresaFondosPensiones = false;
            conceptoSalarial.DietaPernoctacionEspaña = false;
            conceptoSalarial.DietaSinPernoctacionEspaña = false;
            conceptoSalarial.CalcularMes01 = true;
            conceptoSalarial.CalcularMes02 = true;
            conceptoSalarial.CalcularMes03 = true;
            conceptoSalarial.CalcularMes04 = true;
            conceptoSalarial.CalcularMes05 = true;
            conceptoSalarial.CalcularMes06 = true;
            conceptoSalarial.CalcularMes07 = true;
            conceptoSalarial.CalcularMes08 = true;
            conceptoSalarial.CalcularMes09 = true;
            conceptoSalarial.CalcularMes10 = true;
            conceptoSalarial.CalcularMes11 = true;
            conceptoSalarial.CalcularMes12 = true;
            return conceptoSalarialSet.Add(conceptoSalarial);
        }
        /// <summary>
        /// Makes codes 32 to 35 count for both common and professional contingencies, and moves
        /// code 21 to the CRA with code "0004". It does not save; its changes are stored by the
        /// next SaveChanges on the same context.
        /// </summary>
        private void ActualizarConceptosSalariales20160920(DbContext context)
        {
            ConceptoSalarial conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 32).FirstOrDefault();

            if (conceptoSalarial != null)
            {
                // A null flag is treated like false and set to true. A flag that is already true
                // is left as it is.
                if (!conceptoSalarial.ContigenciasComunes.HasValue || !conceptoSalarial.ContigenciasComunes.Value)
                {
                    conceptoSalarial.ContigenciasComunes = true;
                }

                if (!conceptoSalarial.ContingenciasProfesionales.HasValue || !conceptoSalarial.ContingenciasProfesionales.Value)
                {
                    conceptoSalarial.ContingenciasProfesionales = true;
                }
            }

            // The same two checks repeat for 33, 34 and 35. A code that is not stored is skipped
            // without error.
            conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 33).FirstOrDefault();
            if (conceptoSalarial != null)
            {
                if (!conceptoSalarial.ContigenciasComunes.HasValue || !conceptoSalarial.ContigenciasComunes.Value)
                {
                    conceptoSalarial.ContigenciasComunes = true;
                }

                if (!conceptoSalarial.ContingenciasProfesionales.HasValue || !conceptoSalarial.ContingenciasProfesionales.Value)
                {
                    conceptoSalarial.ContingenciasProfesionales = true;
                }
            }

            conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 34).FirstOrDefault();
            if (conceptoSalarial != null)
            {
                if (!conceptoSalarial.ContigenciasComunes.HasValue || !conceptoSalarial.ContigenciasComunes.Value)
                {
                    conceptoSalarial.ContigenciasComunes = true;
                }

                if (!conceptoSalarial.ContingenciasProfesionales.HasValue || !conceptoSalarial.ContingenciasProfesionales.Value)
                {
                    conceptoSalarial.ContingenciasProfesionales = true;
                }
            }

            conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 35).FirstOrDefault();
            if (conceptoSalarial != null)
            {
                if (!conceptoSalarial.ContigenciasComunes.HasValue || !conceptoSalarial.ContigenciasComunes.Value)
                {
                    conceptoSalarial.ContigenciasComunes = true;
                }

                if (!conceptoSalarial.ContingenciasProfesionales.HasValue || !conceptoSalarial.ContingenciasProfesionales.Value)
                {
                    conceptoSalarial.ContingenciasProfesionales = true;
                }
            }

            conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 21).FirstOrDefault();
            // Only a row that already has a CRA other than "0004" is moved. A row with no CRA
            // stays without one.
            if (conceptoSalarial != null && conceptoSalarial.ConceptoCRA != null && !conceptoSalarial.ConceptoCRA.Codigo.Equals("0004"))
            {
                // If no CRA with code "0004" is stored, FirstOrDefault yields null and the row
                // loses its CRA link.
                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(cra => cra.Codigo.Equals("0004")).FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces "pagaa" with "paga" in the descriptions of codes 332 to 337, using the text of
        /// 332 as the single trigger for all six.
        /// </summary>
        private void ActualizarConceptosSalariales20160927(DbContext context)
        {
            ConceptoSalarial conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 332).FirstOrDefault();
            if (conceptoSalarial != null)
            {
                // IndexOf greater than zero requires "pagaa" to appear after the first character.
                // A description that starts with it, or does not contain it, leaves all six codes
                // unchanged.
                if (conceptoSalarial.Descripcion.IndexOf("pagaa") > 0)
                {
                    conceptoSalarial.Descripcion = conceptoSalarial.Descripcion.Replace("pagaa", "paga");

                    // Codes 333 to 337 are rewritten only because 332 matched. Replace returns a
                    // text without "pagaa" unchanged.
                    conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 333).FirstOrDefault();
                    conceptoSalarial.Descripcion = conceptoSalarial.Descripcion.Replace("pagaa", "paga");

                    conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 334).FirstOrDefault();
                    conceptoSalarial.Descripcion = conceptoSalarial.Descripcion.Replace("pagaa", "paga");

                    conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 335).FirstOrDefault();
                    conceptoSalarial.Descripcion = conceptoSalarial.Descripcion.Replace("pagaa", "paga");

                    conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 336).FirstOrDefault();
                    conceptoSalarial.Descripcion = conceptoSalarial.Descripcion.Replace("pagaa", "paga");

                    conceptoSalarial = conceptoSalarialSet.Where(c => c.Codigo == 337).FirstOrDefault();
                    conceptoSalarial.Descripcion = conceptoSalarial.Descripcion.Replace("pagaa", "paga");

                    // Saves only when the trigger on 332 matched.
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Marks ten listed codes as excluded from salary reduction. The filter already drops rows
        /// where the flag is true, so only rows with null or false are loaded and changed.
        /// </summary>
        private void ActuralizarConceptosSalariales20161004(DbContext context)
        {
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => (c.Codigo == 46
                                                                                  || c.Codigo == 47
                                                                                  || c.Codigo == 48
                                                                                  || c.Codigo == 49
                                                                                  || c.Codigo == 55
                                                                                  || c.Codigo == 50
                                                                                  || c.Codigo == 51
                                                                                  || c.Codigo == 52
                                                                                  || c.Codigo == 56
                                                                                  || c.Codigo == 36)
                                                                                  && (c.ExcluidoReduccionSalarial == null || !c.ExcluidoReduccionSalarial.Value)).ToList();

            // ToList never returns null, so the Count test alone decides whether this method
            // saves.
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    conceptoSalarial.ExcluidoReduccionSalarial = true;
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Codes 53 and 213 are marked as excluded from salary reduction and lose both contingency
        /// flags. Code 53 also gets CRA "0054" when it has no CRA or has "0001".
        /// </summary>
        private void ActualizarConceptoSalarialesFaltaPreaviso20170905(DbContext context)
        {
            // los que usaremos para el cálculo de preaviso al ser conceptos que el trabajador no recibe no deben tener ContingenciasComunes ni ContingenciasProfesionales marcados a true
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => c.Codigo == 53 || c.Codigo == 213).ToList();

            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    if (conceptoSalarial != null)
                    {
                        if (!conceptoSalarial.ExcluidoReduccionSalarial.HasValue || !conceptoSalarial.ExcluidoReduccionSalarial.Value)
                        {
                            conceptoSalarial.ExcluidoReduccionSalarial = true;
                        }

                        // If either contingency is true, both are set to false. When both are
                        // false or null, they are left as they are, so a null flag stays null.
                        if ((conceptoSalarial.ContigenciasComunes.HasValue && conceptoSalarial.ContigenciasComunes.Value) || (conceptoSalarial.ContingenciasProfesionales.HasValue && conceptoSalarial.ContingenciasProfesionales.Value))
                        {
                            conceptoSalarial.ContigenciasComunes = false;
                            conceptoSalarial.ContingenciasProfesionales = false;
                        }

                        if (conceptoSalarial.Codigo == 53)
                        {
                            // A 53 linked to any CRA other than "0001" keeps that link; for
                            // example, one linked to "0004" is not touched.
                            if (conceptoSalarial.ConceptoCRA == null || (conceptoSalarial.ConceptoCRA != null && conceptoSalarial.ConceptoCRA.Codigo == "0001"))
                            {
                                // Cambia el CRA a 0054
                                conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0054").FirstOrDefault();
                            }
                        }
                    }
                }

                // Saves whenever either code is stored, even if no flag on them changed.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Marks codes 291 and 111 as excluded from salary reduction when the flag is null or
        /// false.
        /// </summary>
        private void ActualizarConceptoSalarialDtoValoresEnEspecie20180212(DbContext context)
        {
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.
                        Where(c => (c.Codigo == 291 || c.Codigo == 111) &&
                        (!c.ExcluidoReduccionSalarial.HasValue || !c.ExcluidoReduccionSalarial.Value)).ToList();

            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    if (conceptoSalarial != null)
                    {
                        // Repeats the condition of the query, so every loaded row passes it.
                        if (!conceptoSalarial.ExcluidoReduccionSalarial.HasValue || !conceptoSalarial.ExcluidoReduccionSalarial.Value)
                        {
                            conceptoSalarial.ExcluidoReduccionSalarial = true;
                        }
                    }
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// For codes 2 and 3 whose AfectaIndemnizacion is not yet true, sets both
        /// AfectaIndemnizacion and AfectaDiasVacaciones to true.
        /// </summary>
        private void ActualizarConceptoSalarialesAfectaIndemnizacion20170905(DbContext context)
        {
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => (c.Codigo == 2 || c.Codigo == 3) && (!c.AfectaIndemnizacion.HasValue || !c.AfectaIndemnizacion.Value)).ToList();

            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    if (conceptoSalarial != null)
                    {
                        // The query already leaves out rows where this flag is true, so no loaded
                        // row takes this branch.
                        if (conceptoSalarial.AfectaIndemnizacion.HasValue && conceptoSalarial.AfectaIndemnizacion.Value)
                        {
                            continue;
                        }

                        conceptoSalarial.AfectaIndemnizacion = true;
                        // AfectaDiasVacaciones is written only together with AfectaIndemnizacion.
                        // A row whose AfectaIndemnizacion was already true keeps its current
                        // AfectaDiasVacaciones, even if that is false.
                        conceptoSalarial.AfectaDiasVacaciones = true;
                    }
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Marks as a discount every concept, master or not, with a code from 200 to 299 or from
        /// 400 to 499 that is not one already. For example, 231 to 237 and 400 to 437 fall in these
        /// ranges.
        /// </summary>
        private void ActualizarConceptoSalarialesDescuento20171107(DbContext context)
        {
            // En Estructura Salarial los que tengan código comprendido en rangos  400-499 y 200-299.
            // Se bucleará por los conceptos calculados para ver si los que se encuentren entre los códigos de estos rangos además marcarlos como descuentos sino lo son ya.
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => ((c.Codigo >= 400 && c.Codigo <= 499)
                                                                                        || (c.Codigo >= 200 && c.Codigo <= 299))
                                                                                        && (c.EsDescuento == null || !c.EsDescuento.Value)).ToList();
            // The list is never null, so the save below runs even when no row was loaded.
            if (conceptosSalariales != null)
            {
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    if (conceptoSalarial != null)
                    {
                        if (conceptoSalarial.EsDescuento != null && conceptoSalarial.EsDescuento.Value)
                        {
                            continue;
                        }

                        conceptoSalarial.EsDescuento = true;
                    }
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Sets the texts of code 520 to "Líquido a pagar" and "Líq. a pagar" when its long text
        /// differs; the short text is not compared.
        /// </summary>
        private void ActualizarDescripcion20180308(DbContext context)
        {
            IList<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => c.Codigo == 520 && c.Descripcion != "Líquido a pagar").ToList();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    conceptoSalarial.Descripcion = "Líquido a pagar";
                    conceptoSalarial.DescripcionReducida = "Líq. a pagar";
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Rewrites both texts of codes 52 and 49 to "GARANTIA" or "INDEM." followed by "
        /// MATERNIDAD/PATERNIDAD".
        /// </summary>
        private void ActualizarDescripcion20180517(DbContext context)
        {
            // The two inequalities are joined by OR and no text equals both literals at once, so
            // every stored 52 or 49 is loaded and rewritten on each call.
            IList<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => (c.Codigo == 52 || c.Codigo == 49) && (c.Descripcion != "GARANTIA MATERNIDAD/PATERNIDAD" || c.Descripcion != "INDEM. MATERNIDAD/PATERNIDAD INSS")).ToList();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    // Code 52 gets "GARANTIA MATERNIDAD/PATERNIDAD". The only other code loaded is
                    // 49, which gets "INDEM. MATERNIDAD/PATERNIDAD" in both texts.
                    string descripcion = conceptoSalarial.Codigo == 52 ? "GARANTIA" : "INDEM.";
                    conceptoSalarial.Descripcion = descripcion + " MATERNIDAD/PATERNIDAD";
                    conceptoSalarial.DescripcionReducida = descripcion + " MATERNIDAD/PATERNIDAD";
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// For code 54 with a different long text, sets both texts and clears Fijo. A 54 that
        /// already has the target long text keeps its current Fijo.
        /// </summary>
        private void ActualizarDescripcion20180528(DbContext context)
        {
            IList<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => c.Codigo == 54 && c.Descripcion != "Ingreso a cta. no repercutido").ToList();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    conceptoSalarial.Descripcion = "Ingreso a cta. no repercutido";
                    conceptoSalarial.DescripcionReducida = "Ing. a cta. no reperc.";
                    conceptoSalarial.Fijo = false;
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Marks code 112 as special and as counted for both contingencies when Especial is null or
        /// false.
        /// </summary>
        private void ActualizarConceptoSalarialesBonus20190903(DbContext context)
        {
            // A Bonus el marcaje de Especial no estaba activo por lo que se marca con un "patch".
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => c.Codigo == 112 && (c.Especial == null || !c.Especial.Value)).ToList();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    if (conceptoSalarial != null)
                    {
                        if (conceptoSalarial.Especial == null || !conceptoSalarial.Especial.Value)
                        {
                            conceptoSalarial.Especial = true;

                            // La fórmula para calcular el bonus viene como si fuera un concepto optimizado, estos tienen marcados los campos = true, se marcan todos.
                            // Los marcamos los dos como true para calcular el total del campo de régimen general.
                            conceptoSalarial.ContigenciasComunes = true;
                            conceptoSalarial.ContingenciasProfesionales = true;
                        }
                    }

                    // SaveChanges sits inside the loop, so it runs once for each loaded row; with
                    // a single stored 112 that is one save.
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Makes codes 43 and 44 discounts linked to CRA "0000", unless a row already has both
        /// values.
        /// </summary>
        private void ActualizarConceptoSalarialesAbsentismos20190903(DbContext context)
        {
            // Marcamos EsDescuento a true para los absentismos Bajas médicas y Absentismo mes
            // Marcamos su CRA a Nº 0000 (Cta. 000000)
            List<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(cs => (cs.Codigo == 44 || cs.Codigo == 43)
                                                                                           && (cs.EsDescuento == null
                                                                                                || !cs.EsDescuento.HasValue
                                                                                                || !cs.EsDescuento.Value
                                                                                                || cs.ConceptoCRA == null
                                                                                                || (cs.ConceptoCRA != null && cs.ConceptoCRA.Codigo != "0000"))).ToList();

            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    if (conceptoSalarial != null)
                    {
                        // A row is skipped only when it is already a discount and already linked
                        // to "0000". Every other loaded row gets both values written, even if one
                        // of them was already right.
                        if (conceptoSalarial.EsDescuento != null && conceptoSalarial.EsDescuento.Value)
                        {
                            if (conceptoSalarial.ConceptoCRA != null && conceptoSalarial.ConceptoCRA != null && conceptoSalarial.ConceptoCRA.Codigo == "0000")
                            {
                                continue;
                            }
                        }

                        conceptoSalarial.EsDescuento = true;
                        // Looked up again for each row. If no CRA has code "0000", the row ends up
                        // with no CRA.
                        conceptoSalarial.ConceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Codigo == "0000").FirstOrDefault();
                    }
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Same change as the ten-code method above, but limited to master rows with code 32 or 34.
        /// </summary>
        private void ActualizarExcluidoReduccion(DbContext context)
        {
            IList<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => c.EsMaestro && (c.Codigo == 32 || c.Codigo == 34) && (c.ExcluidoReduccionSalarial == null || !c.ExcluidoReduccionSalarial.Value)).ToList();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    conceptoSalarial.ExcluidoReduccionSalarial = true;
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Two passes, each with its own save. Master rows 210 to 213 become discounts, then every
        /// row from 200 to 212 with Fijo true is set to not fixed. Codes 210 to 212 can be changed
        /// by both passes, 213 only by the first.
        /// </summary>
        private void ActualizarConceptosDescuento(DbContext context)
        {
            // El concepto del maestro de Despido procedente
            IList<ConceptoSalarial> conceptosSalariales = conceptoSalarialSet.Where(c => c.EsMaestro && (c.Codigo >= 210 && c.Codigo <= 213) && (c.EsDescuento == null || !c.EsDescuento.Value)).ToList();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                // marcarlos todos a true
                foreach (ConceptoSalarial conceptoSalarial in conceptosSalariales)
                {
                    conceptoSalarial.EsDescuento = true;
                }

                context.SaveChanges();
            }

            // Los conceptos que son contrarios a su entidad Fijo están a true cuando tienen que estar a false
            IList<ConceptoSalarial> conceptosSalarialesFijoFalse = conceptoSalarialSet.Where(x => x.Codigo >= 200 && x.Codigo <= 212 && x.Fijo == true).ToList();
            // The second query has no EsMaestro condition, so non-master rows from 200 to 212 are
            // also set to not fixed. The test Fijo == true leaves out rows where Fijo is null.
            if (conceptosSalarialesFijoFalse != null && conceptosSalarialesFijoFalse.Count > 0)
            {
                foreach (ConceptoSalarial conceptoSalarialFijoFalse in conceptosSalarialesFijoFalse)
                {
                    conceptoSalarialFijoFalse.Fijo = false;
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Sets Especial to true on codes 41 and 42 without checking the current value, and saves
        /// whenever either code is stored.
        /// </summary>
        private void ActualizarConceptosIndemnizaciones(DbContext context)
        {
            // "Indemnización por excedencia"
            // cambiar Especial.
            IList<ConceptoSalarial> conceptoSalariales = conceptoSalarialSet.Where(c => c.Codigo == 41 || c.Codigo == 42).ToList();
            if (conceptoSalariales != null && conceptoSalariales.Count > 0)
            {
                foreach (ConceptoSalarial conceptoSalarial in conceptoSalariales)
                {
                    conceptoSalarial.Especial = true;
                }

                context.SaveChanges();
            }
        }
    }
}
