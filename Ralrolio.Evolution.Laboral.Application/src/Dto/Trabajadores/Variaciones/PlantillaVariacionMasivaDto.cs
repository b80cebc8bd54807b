/*
 * Holds a bulk-variation template: code, name, type, salary-concept type, lock flag, creation date
 * and its master concepts. Every property is backed by a field, and its setter stores the value
 * and calls NotifyOfPropertyChange only when Equals finds it different from the current one.
 * ToString shows "Codigo - Nombre".
 */
using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    /// <summary>
    /// Plantilla de variaciones masivas de conceptos salariales: los conceptos maestros que se
    /// introducen de una vez a varios trabajadores.
    /// </summary>
    [MapFrom(typeof(PlantillaVariacionMasiva))]
    public class PlantillaVariacionMasivaDto : BaseDto
    {
        private string codigo;
        private string nombre;
        private string tipo;
        private TipoConceptoSalarialEnum tipoConcepto;
        private bool bloqueada;
        private DateTime fechaCreacion;
        private ObservableCollection<ConceptoMaestroPlantillaVariacionMasivaDto> conceptosSalarialesMaestros;

        public string Codigo
        {
            get { return this.codigo; }
            set
            {
                // For strings, Equals(object, object) uses the ordinal, case-sensitive string
                // comparison, so changing "abc" to "ABC" does store and notify. Nombre and Tipo
                // work the same way.
                if (Equals(value, this.codigo)) return;
                this.codigo = value;
                this.NotifyOfPropertyChange(() => this.Codigo);
            }
        }

        public string Nombre
        {
            get { return this.nombre; }
            set
            {
                if (Equals(value, this.nombre)) return;
                this.nombre = value;
                this.NotifyOfPropertyChange(() => this.Nombre);
            }
        }

        public string Tipo
        {
            get { return this.tipo; }
            set
            {
                if (Equals(value, this.tipo)) return;
                this.tipo = value;
                this.NotifyOfPropertyChange(() => this.Tipo);
            }
        }

        public TipoConceptoSalarialEnum TipoConcepto
        {
            get { return this.tipoConcepto; }
            set
            {
                if (Equals(value, this.tipoConcepto)) return;
                this.tipoConcepto = value;
                this.NotifyOfPropertyChange(() => this.TipoConcepto);
            }
        }

        public bool Bloqueada
        {
            get { return this.bloqueada; }
            set
            {
                if (Equals(value, this.bloqueada)) return;
                this.bloqueada = value;
                this.NotifyOfPropertyChange(() => this.Bloqueada);
            }
        }

        public DateTime FechaCreacion
        {
            get { return this.fechaCreacion; }
            set
            {
                // DateTime equality compares ticks only, not Kind. Setting the same ticks with a
                // different Kind returns early and keeps the old Kind.
                if (Equals(value, this.fechaCreacion)) return;
                this.fechaCreacion = value;
                this.NotifyOfPropertyChange(() => this.FechaCreacion);
            }
        }

        public ObservableCollection<ConceptoMaestroPlantillaVariacionMasivaDto> ConceptosSalarialesMaestros
        {
            get { return this.conceptosSalarialesMaestros; }
            set
            {
                // ObservableCollection does not override Equals, so this compares references, and
                // assigning the same instance again raises nothing. Adding or removing items never
                // passes through this setter; only the collection's own events report those
                // changes.
                if (Equals(value, this.conceptosSalarialesMaestros)) return;
                this.conceptosSalarialesMaestros = value;
                this.NotifyOfPropertyChange(() => this.ConceptosSalarialesMaestros);
            }
        }

        public override string ToString()
        {
            // A null Codigo or Nombre prints as empty text, so a template with Codigo "C1" and no
            // name shows "C1 - ".
            return string.Format("{0} - {1}", Codigo, Nombre);
        }
    }
}
