/*
 * Report data for a pension plan listing: header fields (managing entity, plan, centre, period,
 * tax ID) plus one row per worker with that worker's contributions. Rows are built by calling
 * SumarAportacion once per payroll concept, adding to either the employer or the worker share. The
 * list totals are recomputed from the rows on every read rather than stored. CloneCabecera lets a
 * new listing reuse the header of an existing one with its own empty rows.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoTrabajadorPlanPension : ReportHeaderDto
    {
        /// <summary>
        /// Both constructors start with an empty row list, so the counts and totals read zero until
        /// rows are added.
        /// </summary>
        public ListadoTrabajadorPlanPension(TrabajadorListadoDto trabajador) : base(trabajador)
        {
            this.trabajadores = new List<TrabajadorPlanPension>();
        }

        public ListadoTrabajadorPlanPension()
        {
            this.trabajadores = new List<TrabajadorPlanPension>();
        }

        [DataMember]
        private IList<TrabajadorPlanPension> trabajadores;
        [DataMember]
        public T100Enum? EntidadGestora { get; set; }
        [DataMember]
        public Maestros.PlanPensionDto PlanPension { get; set; }
        [DataMember]
        public string EntidadOPlan { get; set; }

        public IList<TrabajadorPlanPension> Trabajadores
        {
            get { return trabajadores; }

            set
            {
                // The reference is replaced only when it differs; the totals read this list on
                // each access, so it must be non-null whenever they are read.
                if (value != trabajadores)
                {
                    trabajadores = value;
                }
            }
        }

        public int NumTrabajadores
        {
            get { return Trabajadores.Count; }
        }

        /// <summary>
        /// Each total sums the matching row values; an empty list yields 0.
        /// </summary>
        public decimal TotalAportacionEmpresa
        {
            get { return Trabajadores.Sum(x => x.AportacionEmpresa); }
        }

        public decimal TotalAportacionTrabajador
        {
            get { return Trabajadores.Sum(x => x.AportacionTrabajador); }
        }

        public decimal TotalAportacion
        {
            get { return Trabajadores.Sum(x => x.TotalAportacion); }
        }

        [DataMember]
        public CentroListadoDto Centro { get; set; }
        [DataMember]
        public string Periodo { get; set; }
        [DataMember]
        public string CIF { get; set; }

        /// <summary>
        /// Copies the header fields, including the inherited company and centre fields, but leaves
        /// Trabajadores untouched, so the target keeps its own rows.
        /// </summary>
        public void CloneCabecera(ListadoTrabajadorPlanPension origin)
        {
            this.EntidadGestora = origin.EntidadGestora;
            this.PlanPension = origin.PlanPension;
            this.EntidadOPlan = origin.EntidadOPlan;
            this.Centro = origin.Centro;
            this.Periodo = origin.Periodo;
            this.CIF = origin.CIF;
            this.CCC = origin.CCC;
            this.NombreEmpresa = origin.NombreEmpresa;
            this.NombreCentro = origin.NombreCentro;
        }
    }

    [DataContract]
    public class TrabajadorPlanPension
    {
        [DataMember]
        public int IdTrabajador { get; set; }
        [DataMember]
        public int IdFicha { get; set; }
        [DataMember]
        public string NIF { get; set; }
        [DataMember]
        public string NumeroSS { get; set; }
        [DataMember]
        public string NombreApellidos { get; set; }
        [DataMember]
        public string GrupoTarifa { get; set; }
        [DataMember]
        public decimal BCCSinPPE { get; set; }
        [DataMember]
        public decimal BCC { get; set; }
        [DataMember]
        public decimal ImporteBonificacion641 { get; set; }
        [DataMember]
        public decimal AportacionEmpresa { get; set; }
        [DataMember]
        public decimal AportacionTrabajador { get; set; }

        /// <summary>
        /// Worked example: employer 30 plus worker 20 gives 50; the listing's TotalAportacion sums
        /// these per row.
        /// </summary>
        public decimal TotalAportacion
        {
            get { return this.AportacionEmpresa + this.AportacionTrabajador; }
        }

        /// <summary>
        /// A worker contribution adds the concept's Deduccion; any other type adds its Devengo,
        /// e.g. an employer concept with Devengo 30 raises AportacionEmpresa by 30. Repeated calls
        /// accumulate.
        /// </summary>
        internal void SumarAportacion(ConceptoSalarialNomina concepto, TipoAportacionPlanPensionEnum tipoAportacion)
        {
            if (tipoAportacion == TipoAportacionPlanPensionEnum.Trabajador)
                this.AportacionTrabajador += concepto.Deduccion;
            else
                this.AportacionEmpresa += concepto.Devengo;
        }
    }
}
