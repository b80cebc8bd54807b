/*
 * Defines list rows for choosing companies and editing their parametrization. One row derives
 * active and per-program flags from a comma-separated string of program codes. The other classes
 * form a company → centre → convenio → concepto tree. Selection and several setters raise
 * property-change notifications only when the value actually changes. Each tree level's
 * AggregatesHasChanges reports its own HasChanges or any child's HasChangesWithAggregates, so the
 * top company row answers for the whole tree.
 */
using Ralrolio.Core.Application.Dto.Base;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk
{
    public class EmpresaLaboralAsesorDeskListDto : BaseDto
    {
        /// <summary>
        /// Backing field for IsSelected; because it is public, a direct write here skips the change
        /// notification.
        /// </summary>
        public bool isSelected;
        #region Properties
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    this.NotifyOfPropertyChange(() => this.IsSelected);
                }
            }
        }

        public int EmpresaId { get; set; }

        public string NIFCIF { get; set; }

        public string Nombre { get; set; }

        public string Codigo { get; set; }

        public string Telefono { get; set; }

        public string Movil { get; set; }

        public string Mail { get; set; }

        public string Programas { get; set; }

        public bool Despacho { get; set; }

        public bool Fiscal { get; set; }

        public bool Contabilidad { get; set; }

        public bool Sociedades { get; set; }

        public bool Renta { get; set; }
        public bool Activo
        {
            get
            {
                // The split is on bare commas with no trimming, so "FIS, CON" yields " CON", which
                // matches none of the codes. "LAB,XYZ" makes the company active through LAB.
                var programasList = Programas.Safe().Split(',');
                return programasList.Any(x => x == "FIS" || x == "CON" || x == "LAB" || x == "GED" || x == "SOC" || x == "REN");
            }
        }

        public string ActivoString
        {
            get
            {
                return this.Activo ? "ACTIVO" : string.Empty;
            }
        }

        private bool laboral;
        public bool Laboral
        {
            get
            {
                return laboral;
            }
            set
            {
                if (value != this.laboral)
                {
                    this.laboral = value;
                    this.NotifyOfPropertyChange(() => this.Laboral);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Stores the code string and sets each program flag from it, returning the same instance
        /// for chaining. For "CON,LAB", Contabilidad and Laboral become true and the other four
        /// false. Only Laboral goes through a notifying setter; the other flags are plain
        /// properties and raise no change event.
        /// </summary>
        public EmpresaLaboralAsesorDeskListDto WithProgramas(string programas)
        {
            this.Programas = programas;
            var listaProgramas = Programas.Safe().Split(',').ToList();
            this.Fiscal = listaProgramas.Any(x => x == "FIS");
            this.Contabilidad = listaProgramas.Any(x => x == "CON");
            this.Laboral = listaProgramas.Any(x => x == "LAB");
            this.Despacho = listaProgramas.Any(x => x == "GED");
            this.Sociedades = listaProgramas.Any(x => x == "SOC");
            this.Renta = listaProgramas.Any(x => x == "REN");
            return this;
        }
        public override string ToString()
        {
            return string.Format("{0}, {1}", this.Nombre, this.NIFCIF);
        }
    }

    public class EmpresaLaboralParametrizacionListDto : BaseDto
    {
        /// <summary>
        /// Public backing field, as in the company row; writing it directly raises no notification.
        /// </summary>
        public bool isSelected;

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    this.NotifyOfPropertyChange(() => this.IsSelected);
                }
            }
        }
        public int EmpresaId { get; set; }
        public string NIFCIF { get; set; }
        public string Nombre { get; set; }

        public IList<CentroParametrizacionListDto> Centros { get; set; }

        ParametrizacionAsesorDeskDto parametrizacion;
        public ParametrizacionAsesorDeskDto Parametrizacion
        {
            get
            {
                return parametrizacion;
            }
            set
            {
                if (value != this.parametrizacion)
                {
                    this.parametrizacion = value;
                    this.NotifyOfPropertyChange(() => this.Parametrizacion);
                    // TipoParametrizacion is computed from Parametrizacion, so it is announced
                    // here too, or a bound view would keep showing the old type.
                    this.NotifyOfPropertyChange(() => this.TipoParametrizacion);
                }
            }
        }
        public string TipoParametrizacion
        {
            get
            {
                // Empty when no parametrization is set, otherwise "Genérica" or "Personalizada"
                // depending on IsGenerica.
                return this.Parametrizacion != null ? this.Parametrizacion.IsGenerica ? "Genérica" : "Personalizada" : string.Empty;
            }
        }

        public EmpresaLaboralParametrizacionListDto()
        {
            // The list starts empty, but the public setter can still replace it with null, which
            // is why AggregatesHasChanges tests for null.
            this.Centros = new List<CentroParametrizacionListDto>();
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // For example, an unchanged company with one centre whose convenio holds an edited
                // concepto reports true, with the change reaching it through the centre and
                // convenio levels.
                return HasChanges || 
                    (Centros != null && Centros.Any(x => x.HasChangesWithAggregates));
            }
        }
    }

    public class CentroParametrizacionListDto : BaseDto
    {
        public IList<ConvenioEmpresaParametrizacionListDto> Convenios { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }

        public CentroParametrizacionListDto()
        {
            this.Convenios = new List<ConvenioEmpresaParametrizacionListDto>();
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // A centre counts as changed when its own fields changed or any of its convenios
                // reports changes with aggregates.
                return HasChanges ||
                    (Convenios != null && Convenios.Any(x => x.HasChangesWithAggregates));
            }
        }
    }

    public class ConvenioEmpresaParametrizacionListDto : BaseDto
    {
        public IList<ConceptoSalarialConvenioDto> Conceptos { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public string Anyo { get; set; }

        public ConvenioEmpresaParametrizacionListDto()
        {
            this.Conceptos = new List<ConceptoSalarialConvenioDto>();
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // Bottom level of the tree: the convenio counts as changed when it or any of its
                // conceptos does. Its Anyo is held as a string.
                return HasChanges ||
                    (Conceptos != null && Conceptos.Any(x => x.HasChangesWithAggregates));
            }
        }
    }
}
