/*
 * Carries one incident found during an import, tying a company, a worker, an optional variation,
 * an observation and an error flag together. A few properties notify on change and the rest are
 * plain auto-properties. The base class builds a grouping key from company, worker, period and
 * concept, but only when the variation is a salary-concept variation. Two subclasses add a
 * notifying Tipo for day-and-hour incidents and for IT incidents. Their two-argument constructors
 * set a default type, and their three-argument constructors take it explicitly.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

    /// <summary>
    /// The attribute names IncidenciaImportacion as the mapping counterpart of this DTO. Each
    /// subclass below names its own counterpart type.
    /// </summary>
    [MapFrom(typeof(IncidenciaImportacion))]
    public class IncidenciaImportacionDto : BaseDto
    {
        private string codAppExt;
        private bool mesVencido;
        private bool isSelected;

        public IncidenciaImportacionDto()
        {
        }

        /// <summary>
        /// Only Empresa and Trabajador are set here. Variacion stays null, so
        /// AgrupacionIndidenciaConcepto returns an empty string until a variation is assigned.
        /// </summary>
        public IncidenciaImportacionDto(EmpresaListDto empresa, TrabajadorListDto trabajador)
        {
            Empresa = empresa;
            Trabajador = trabajador;
        }

        public string CodAppExt
        {
            get { return codAppExt; }
            set
            {
                // Ordinal string comparison decides whether to notify. Assigning null when the
                // field is already null raises nothing.
                if (value != codAppExt)
                {
                    codAppExt = value;
                    NotifyOfPropertyChange("CodAppExt");
                }
            }
        }

        public bool MesVencido
        {
            get { return mesVencido; }
            set
            {
                if (value != mesVencido)
                {
                    mesVencido = value;
                    NotifyOfPropertyChange("MesVencido");
                }
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        /// <summary>
        /// Empresa, Trabajador, Variacion, Observacion, IsError and VariacionIdToReplace are
        /// auto-properties, so changing them raises no property-change notification.
        /// </summary>
        public EmpresaListDto Empresa { get; set; }

        public TrabajadorListDto Trabajador { get; set; }

        public VariacionBaseDto Variacion { get; set; }

        public string Observacion { get; set; }

        public bool IsError { get; set; }

        public int? VariacionIdToReplace { get; set; }

        public string AgrupacionIndidenciaConcepto
        {
            get
            {
                // Every part of the key must be present, and the variation must be a
                // VariacionConceptoSalarialTrabajadorDto with a non-null Concepto. For example,
                // Empresa.Id 3, Trabajador.Id 42, Anyo 1, Mes 5 and Codigo C7 give "3_42_1_5_C7".
                if (Empresa != null && Trabajador != null && Variacion != null && Variacion is VariacionConceptoSalarialTrabajadorDto
                    && ((VariacionConceptoSalarialTrabajadorDto)Variacion).Concepto != null)
                {
                    return string.Format("{0}_{1}_{2}_{3}_{4}", Empresa.Id, Trabajador.Id, Variacion.Anyo, Variacion.Mes,
                        ((VariacionConceptoSalarialTrabajadorDto)Variacion).Concepto.Codigo);
                }
                else
                {
                    // Every incident that fails the check gets the same empty key. Grouping by
                    // this property therefore lumps all of them together.
                    return string.Empty;
                }
            }
        }
    }

    [MapFrom(typeof(IncidenciaImportacionDiaYHora))]
    public class IncidenciaImportacionDiaYHoraDto : IncidenciaImportacionDto
    {
        private TipoDiaYHoraEnum tipo;

        public IncidenciaImportacionDiaYHoraDto()
            : base()
        {
        }

        public IncidenciaImportacionDiaYHoraDto(EmpresaListDto empresa, TrabajadorListDto trabajador)
            : base(empresa, trabajador)
        {
            // Assigning through the property runs the setter, so a notification fires whenever
            // Absentismo differs from the field's default enum value. The parameterless
            // constructor leaves that default in place.
            Tipo = TipoDiaYHoraEnum.Absentismo;
        }

        public IncidenciaImportacionDiaYHoraDto(EmpresaListDto empresa, TrabajadorListDto trabajador, TipoDiaYHoraEnum tipo)
            : base(empresa, trabajador)
        {
            Tipo = tipo;
        }

        public TipoDiaYHoraEnum Tipo
        {
            get { return tipo; }
            set
            {
                if (value != tipo)
                {
                    tipo = value;
                    NotifyOfPropertyChange("Tipo");
                }
            }
        }
    }

    [MapFrom(typeof(IncidenciaImportacionIT))]
    public class IncidenciaImportacionITDto : IncidenciaImportacionDto
    {
        private TipoSituacionPeriodoEnum tipo;
        private bool hospitalizacion;

        public IncidenciaImportacionITDto()
            : base()
        {
        }

        public IncidenciaImportacionITDto(EmpresaListDto empresa, TrabajadorListDto trabajador)
            : base(empresa, trabajador)
        {
            // The two-argument IT constructor defaults to AccidenteLaboral. The three-argument one
            // overrides it with the passed type.
            Tipo = TipoSituacionPeriodoEnum.AccidenteLaboral;
        }

        public IncidenciaImportacionITDto(EmpresaListDto empresa, TrabajadorListDto trabajador, TipoSituacionPeriodoEnum tipo)
            : base(empresa, trabajador)
        {
            Tipo = tipo;
        }

        public TipoSituacionPeriodoEnum Tipo
        {
            get { return tipo; }
            set
            {
                if (value != tipo)
                {
                    tipo = value;
                    NotifyOfPropertyChange("Tipo");
                }
            }
        }

        /// <summary>
        /// Hospitalizacion starts false and is changed only through this notifying setter.
        /// </summary>
        public bool Hospitalizacion
        {
            get { return hospitalizacion; }
            set
            {
                if (value != hospitalizacion)
                {
                    hospitalizacion = value;
                    NotifyOfPropertyChange("Hospitalizacion");
                }
            }
        }
    }
}
