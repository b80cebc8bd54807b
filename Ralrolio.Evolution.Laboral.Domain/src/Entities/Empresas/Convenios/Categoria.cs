using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Validation.Empresas;
using Ralrolio.Core.Infraestructure.Utils;
using System.Resources;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Categoria laboral.
    /// </summary>
    [DataContract]
    public class Categoria : ValidatableEntity
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Categoria"/> class.
        ///  <para>Principales invariantes:</para>
        /// <list type="bullet">
        ///   <listheader>
        ///    <term>Reglas de Negocio</term>
        ///    <description>Gestión de colecciones, instancias required y constraints y defaults de user types (en caso que utilicemos)</description>
        ///   </listheader>
        /// </list>
        /// </summary>
        protected internal Categoria()
        {
            // Both collections start empty so that AddPagaExtra, AddConceptoSalarial and
            // ConvenioChanged can work without a null check. DatosAntiguedad is not created here.
            this.PagasExtra = new List<PagaExtraCategoria>();
            this.ConceptosSalariales = new List<ConceptoSalarialCategoria>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Obtiene o establece la descripción del grupo al que pertenece
        /// </summary>
        [DataMember]
        public string Grupo { get; set; }

        /// <summary>
        /// Anyo, FechaInicio, FechaFin and Codigo together form the domain signature, so a category
        /// with the same code in another year or another date range is a different entity.
        /// </summary>
        [DomainSignature]
        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece el año asociado a la categoría
        /// </summary>
        public int Anyo
        {
            get;
            set;
        }

        [DomainSignature]
        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece la fecha de inicio de validez de la categoría
        /// </summary>
        public DateTime FechaInicio
        {
            get;
            set;
        }

        [DomainSignature]
        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece la fecha de caducidad de la categoría
        /// </summary>
        public DateTime FechaFin
        {
            get;
            set;
        }

        [DomainSignature]
        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece el código identificativo de la categoría
        /// </summary>
        public int Codigo
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece la descripción de la categoría
        /// </summary>
        public string Descripcion
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece el abreviatura de la descripción de la categoría
        /// </summary>
        public string DescripcionAbreviada
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece el grupo de tarifa
        /// </summary>
        public int? GrupoTarifa
        {
            get;
            set;
        }

        /// <summary>
        /// The setter is protected, so Contrato is changed only through WithContrato.
        /// </summary>
        [Clonable]
        [DataMember]
        /// <summary>
        /// Obtiene o establece el contrato asociado
        /// </summary>
        public virtual Contrato Contrato
        {
            get;
            protected set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece los días del periodo de prueba
        /// </summary>
        public int? DiasPeriodoPrueba
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece los días de vacaciones
        /// </summary>
        public int? DiasVacaciones
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece la jornada en horas
        /// </summary>
        public decimal? HorasTrabajo
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece la jornada en días
        /// </summary>
        public int? DiasTrabajo
        {
            get;
            set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece anotaciones
        /// </summary>
        public string Anotaciones
        {
            get;
            set;
        }

        /// <summary>
        /// The setter is protected, so the value is assigned only through WithDatosAntiguedad. It
        /// can still be null, and ConvenioChanged reads it without a check.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Obtiene o establece los datos de antigüedad de la categoría.
        /// </summary>
        public virtual DatosAntiguedad DatosAntiguedad
        {
            get;
            protected set;
        }

        [DataMember]
        /// <summary>
        /// Obtiene o establece la información de las pagas extra
        /// </summary>
        public virtual IList<PagaExtraCategoria> PagasExtra
        {
            get;
            protected set;
        }

        #region BLOQUES RETRIBUCIÓN

        [DataMember]
        /// <summary>
        /// Obtiene o establece los conceptos salariales de la categoría
        /// </summary>
        public virtual IList<ConceptoSalarialCategoria> ConceptosSalariales
        {
            get;
            protected set;
        }

        #endregion

        #region Conceptos horas extra

        /// <summary>
        /// Obtiene o establece el importe de la hora extra normal tipo 1.
        /// </summary>
        public decimal? ValorHoraExtraNormalTipo1
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el importe de la hora extra normal tipo 2.
        /// </summary>
        public decimal? ValorHoraExtraNormalTipo2
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el importe de la hora extra estructural tipo 1.
        /// </summary>
        public decimal? ValorHoraExtraEstructuralTipo1
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el importe de la hora estructural tipo2.
        /// </summary>
        public decimal? ValorHoraExtraEstructuralTipo2
        {
            get;
            set;
        }

        #endregion

        #region Conceptos Salariales

        /// <summary>
        /// Obtiene o establece el importe de la hora nocturna.
        /// </summary>
        public decimal? ValorHoraNocturna
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el valor del día de sancion.
        /// </summary>
        public decimal? ValorDiaSancion
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el valor del día de absentismo.
        /// </summary>
        public decimal? ValorDiaAbsentismo
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el valor del día de huelga.
        /// </summary>
        public decimal? ValorDiaHuelga
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el valor de la hora festiva.
        /// </summary>
        public decimal? ValorHoraFestiva
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el valor de la hora festiva nocturna.
        /// </summary>
        public decimal? ValorHoraFestivaNocturna
        {
            get;
            set;
        }

        #endregion

        #region Vacaciones

        /// <summary>
        /// Obtiene o establece el tipo de cálculo de la categoría para el cálculo de las vacaciones.
        /// </summary>
        [DataMember]
        public ClaveCalculoConceptoSalarial? ClaveCalculoVacaciones
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Obtiene o establece el Puesto de trabajo asociado
        /// </summary>
        [DataMember]
        [Clonable]
        public virtual PuestoTrabajo PuestoTrabajo
        {
            get;
            set;
        }

        #region Vacaciones

        /// <summary>
        /// Obtiene o establece el importe fijo de las vacaciones.
        /// </summary>
        [DataMember]
        public decimal? ImporteFijoVacaciones
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Obtiene o establece el código en el externo
        /// </summary>
        [DataMember]
        public int? CodigoWebExterno
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece el orden en el que se mostraran las categorias
        /// </summary>
        [DataMember]
        public int? Orden
        {
            get;
            set;
        }

        #endregion

        #region "With" methods

        /// <summary>
        /// Método que asigna la antigüedad a la categoría.
        /// </summary>
        /// <param name="antiguedad">Antigüedad.</param>
        /// <returns>Categoría</returns>
        public Categoria WithDatosAntiguedad(DatosAntiguedad antiguedad)
        {
            // The conditional gives back the argument in both cases, so passing null clears the
            // value.
            this.DatosAntiguedad = antiguedad != null ? antiguedad : null;

            return this;
        }

        /// <summary>
        /// Cambia el Convenio de la categoria
        /// </summary>
        /// <param name="convenio"></param>
        public void ConvenioChanged(ConvenioMaestro convenio)
        {
            // Replaces all existing extra pays with fresh ones built from the convenio's extra
            // pays, so amounts set by hand on this category are lost.
            this.PagasExtra.Clear();
            foreach (PagaExtra paga in convenio.PagasExtra)
            {
                this.AddPagaExtra(CategoriaFactory.CreatePagaExtraCategoria(paga));
            }

            // Overwrites the period only when none is set. This throws if DatosAntiguedad is null,
            // and convenio must not be null either.
            if (!this.DatosAntiguedad.PeriodoCambioAntiguedad.HasValue)
            {
                this.DatosAntiguedad.PeriodoCambioAntiguedad = convenio.PeriodoCambioAntiguedad;
            }
        }

        /// <summary>
        /// Método que Asigna el contrato a la categoría
        /// </summary>
        /// <param name="contrato">Contrato a asociar</param>
        /// <returns>Categoría</returns>
        public Categoria WithContrato(Contrato contrato)
        {
            this.Contrato = contrato;
            return this;
        }

        /// <summary>
        /// Método que asigna el puesto de trabajo a la categoria.
        /// </summary>
        /// <param name="puestoTrabajo">Puesto de trabajo a asignar a la categoria.</param>
        /// <returns>Categoria</returns>
        public Categoria WithPuestoTrabajo(PuestoTrabajo puestoTrabajo)
        {
            this.PuestoTrabajo = puestoTrabajo;
            return this;
        }
        #endregion

        #region Collections methods

        #region PagaExtra

        /// <summary>
        /// Metodo para agregar un nueva paga extra a la lista de pagas extra de la categoria
        /// </summary>
        /// <param name="paga">Paga extra que se añade</param>
        /// <returns>Categoria</returns>
        public Categoria AddPagaExtra(PagaExtraCategoria paga)
        {
            if (paga == null)
            {
                throw new ArgumentNullException("paga");
            }

            // Duplicates are not checked, so the same extra pay can be added more than once.
            this.PagasExtra.Add(paga);

            return this;
        }

        #endregion

        #region ConceptoSalarial

        /// <summary>
        /// Adds the concept without any duplicate check; a null concept is rejected.
        /// </summary>
        public Categoria AddConceptoSalarial(ConceptoSalarialCategoria concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            this.ConceptosSalariales.Add(concepto);

            return this;
        }

        #endregion

        #endregion

        public override string ToString()
        {
            // Uses the current culture by default, unlike the other ToString overrides, which pass
            // CultureInfo.CurrentCulture explicitly.
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }

        #region Metodos de Validación

        /// <summary>
        /// Validación de la categoria laboral.
        /// </summary>
        /// <returns>Instancia que contiene el resultado de la validación de la instancia.</returns>
        public override InternalValidationResult Validate()
        {
            var validator = new CategoriaValidation();
            return validator.Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Calls the generic overload with the rule set as the third argument, not the
            // four-argument form that EmpresaLaboral uses.
            return DefaultValidators.Validate<Categoria>(new CategoriaValidation(), this, ruleSet);
        }

        #endregion

    }
}
