/*
 * Holds either the generic settings or a company's own settings for what is uploaded and
 * downloaded. They are bindable properties that raise a change notification only when a value
 * really changes. Most setters are plain guarded assignments, but a few couple flags. The combined
 * payroll flag excludes the three separate payroll, summary and cost flags, and turning off social
 * security or models also turns off its automatic variant. Because every setter compares before
 * assigning, each coupling ends after one extra call instead of recursing.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.AsesorDesk;

namespace Ralrolio.Evolution.Application.Dto.AsesorDesk
{
    [MapFrom(typeof(ParametrizacionAsesorDesk))]
    public class ParametrizacionAsesorDeskDto : BaseDto
    {
        /// <summary>
        /// Upload flags. The setters keep the combined flag and the three separate flags below it
        /// from being true at the same time.
        /// </summary>
        private bool upNominasResumenNominaCosteEmpresa;
        private bool upNominas;
        private bool upResumenNominas;
        private bool upCostesEmpresa;
        private bool upCuadroConceptosSalariales;
        private bool upSegurosSociales;
        /// <summary>
        /// Only UpSegurosSociales clears this flag; setting it to true does not turn the base flag
        /// on.
        /// </summary>
        private bool upSegurosSocialesAutomatico;
        private bool upModelos;
        /// <summary>
        /// Same rule as the social security pair: UpModelos turning off clears this flag, and
        /// nothing here turns UpModelos on.
        /// </summary>
        private bool upModelosAutomatico;
        private bool upCertificadosRetencion;
        private bool upContratos;
        private bool upModelo145;

        private bool upListadoRegistroRetributivo;

        /// <summary>
        /// Download flags. Each has its own property, and no setter ties it to another.
        /// </summary>
        private bool downRetribucionesVariables;
        /// <summary>
        /// Stored as given; the setter checks no range, so zero or negative values pass.
        /// </summary>
        private int ultimoDiaIncorporacionVariables;

        private bool downVacaciones;
        private bool downIncapacidadesTemporales;
        private bool downAbsentismo;
        private bool downDomicilioCCCTrabajadores;


        private bool downVencimientosContrato;
        /// <summary>
        /// Goes with downVencimientosContrato by name only; the setters do not link the two, and no
        /// range is checked.
        /// </summary>
        private int avisoDiasAntesVencimientoContrato;


        /// <summary>
        /// Chooses between the generic settings and a company's own; here only ToString reads it.
        /// </summary>
        private bool isGenerica;
        public bool IsGenerica
        {
            get { return isGenerica; }
            set
            {
                // The equality guard keeps a repeated value from raising a second notification.
                if (value != isGenerica)
                {
                    isGenerica = value;
                    NotifyOfPropertyChange("IsGenerica");
                }
            }
        }

        public bool UpNominasResumenNominaCosteEmpresa
        {
            get { return upNominasResumenNominaCosteEmpresa; }
            set
            {
                if (value != upNominasResumenNominaCosteEmpresa)
                {
                    upNominasResumenNominaCosteEmpresa = value;
                    // The field is set before the three flags are cleared. Clearing them to false
                    // never calls back into this setter, so the combined flag stays true. Example:
                    // with UpNominas true, setting this flag true leaves UpNominas false and
                    // raises UpNominas first, then this property.
                    if (value)
                    {
                        UpNominas = false;
                        UpResumenNominas = false;
                        UpCostesEmpresa = false;
                    }

                    // Raised after any cascade, so listeners that read the three separate flags on
                    // this event already see them cleared.
                    NotifyOfPropertyChange("UpNominasResumenNominaCosteEmpresa");
                }
            }
        }

        public bool UpNominas
        {
            get { return upNominas; }
            set
            {
                if (value != upNominas)
                {
                    upNominas = value;
                    // Choosing a single document clears the combined flag. That setter gets false,
                    // so it does not clear the others back. Example: with the combined flag true,
                    // setting UpNominas true gives UpNominas true and the combined flag false, and
                    // leaves UpResumenNominas and UpCostesEmpresa unchanged.
                    if (value)
                        UpNominasResumenNominaCosteEmpresa = false;
                    NotifyOfPropertyChange("UpNominas");
                }
            }
        }

        /// <summary>
        /// Same exclusion as UpNominas: turning this on clears only the combined flag.
        /// </summary>
        public bool UpResumenNominas
        {
            get { return upResumenNominas; }
            set
            {
                if (value != upResumenNominas)
                {
                    upResumenNominas = value;
                    if (value)
                        UpNominasResumenNominaCosteEmpresa = false;
                    NotifyOfPropertyChange("UpResumenNominas");
                }
            }
        }

        public bool UpCostesEmpresa
        {
            get { return upCostesEmpresa; }
            set
            {
                if (value != upCostesEmpresa)
                {
                    upCostesEmpresa = value;
                    if (value)
                        UpNominasResumenNominaCosteEmpresa = false;
                    NotifyOfPropertyChange("UpCostesEmpresa");
                }
            }
        }

        /// <summary>
        /// UpCuadroConceptosSalariales, UpCertificadosRetencion, UpContratos, UpModelo145 and
        /// UpListadoRegistroRetributivo are independent; their setters only compare, assign and
        /// notify.
        /// </summary>
        public bool UpCuadroConceptosSalariales
        {
            get { return upCuadroConceptosSalariales; }
            set
            {
                if (value != upCuadroConceptosSalariales)
                {
                    upCuadroConceptosSalariales = value;
                    NotifyOfPropertyChange("UpCuadroConceptosSalariales");
                }
            }
        }

        public bool UpSegurosSociales
        {
            get { return upSegurosSociales; }
            set
            {
                if (value != upSegurosSociales)
                {
                    upSegurosSociales = value;
                    // Only the off direction cascades. Turning this off forces the automatic
                    // variant off, while turning it on leaves the automatic flag as it was.
                    if (!value)
                        UpSegurosSocialesAutomatico = false;
                    NotifyOfPropertyChange("UpSegurosSociales");
                }
            }
        }

        /// <summary>
        /// Plain guarded setter; the link to UpSegurosSociales lives entirely in that property's
        /// setter.
        /// </summary>
        public bool UpSegurosSocialesAutomatico
        {
            get { return upSegurosSocialesAutomatico; }
            set
            {
                if (value != upSegurosSocialesAutomatico)
                {
                    upSegurosSocialesAutomatico = value;
                    NotifyOfPropertyChange("UpSegurosSocialesAutomatico");
                }
            }
        }

        public bool UpModelos
        {
            get { return upModelos; }
            set
            {
                if (value != upModelos)
                {
                    upModelos = value;
                    // Same one-way rule as UpSegurosSociales: turning models off clears
                    // UpModelosAutomatico.
                    if (!value)
                        UpModelosAutomatico = false;
                    NotifyOfPropertyChange("UpModelos");
                }
            }
        }

        public bool UpModelosAutomatico
        {
            get { return upModelosAutomatico; }
            set
            {
                if (value != upModelosAutomatico)
                {
                    upModelosAutomatico = value;
                    NotifyOfPropertyChange("UpModelosAutomatico");
                }
            }
        }

        public bool UpCertificadosRetencion
        {
            get { return upCertificadosRetencion; }
            set
            {
                if (value != upCertificadosRetencion)
                {
                    upCertificadosRetencion = value;
                    NotifyOfPropertyChange("UpCertificadosRetencion");
                }
            }
        }

        public bool UpContratos
        {
            get { return upContratos; }
            set
            {
                if (value != upContratos)
                {
                    upContratos = value;
                    NotifyOfPropertyChange("UpContratos");
                }
            }
        }

        public bool UpModelo145
        {
            get { return upModelo145; }
            set
            {
                if (value != upModelo145)
                {
                    upModelo145 = value;
                    NotifyOfPropertyChange("UpModelo145");
                }
            }
        }

        public bool UpListadoRegistroRetributivo
        {
            get { return upListadoRegistroRetributivo; }
            set
            {
                if (value != upListadoRegistroRetributivo)
                {
                    upListadoRegistroRetributivo = value;
                    NotifyOfPropertyChange("UpListadoRegistroRetributivo");
                }
            }
        }

        public bool DownRetribucionesVariables
        {
            get { return downRetribucionesVariables; }
            set
            {
                if (value != downRetribucionesVariables)
                {
                    downRetribucionesVariables = value;
                    NotifyOfPropertyChange("DownRetribucionesVariables");
                }
            }
        }

        public int UltimoDiaIncorporacionVariables
        {
            get { return ultimoDiaIncorporacionVariables; }
            set
            {
                if (value != ultimoDiaIncorporacionVariables)
                {
                    ultimoDiaIncorporacionVariables = value;
                    NotifyOfPropertyChange("UltimoDiaIncorporacionVariables");
                }
            }
        }

        public bool DownVacaciones
        {
            get { return downVacaciones; }
            set
            {
                if (value != downVacaciones)
                {
                    downVacaciones = value;
                    NotifyOfPropertyChange("DownVacaciones");
                }
            }
        }

        public bool DownIncapacidadesTemporales
        {
            get { return downIncapacidadesTemporales; }
            set
            {
                if (value != downIncapacidadesTemporales)
                {
                    downIncapacidadesTemporales = value;
                    NotifyOfPropertyChange("DownIncapacidadesTemporales");
                }
            }
        }

        public bool DownAbsentismo
        {
            get { return downAbsentismo; }
            set
            {
                if (value != downAbsentismo)
                {
                    downAbsentismo = value;
                    NotifyOfPropertyChange("DownAbsentismo");
                }
            }
        }

        public bool DownDomicilioCCCTrabajadores
        {
            get { return downDomicilioCCCTrabajadores; }
            set
            {
                if (value != downDomicilioCCCTrabajadores)
                {
                    downDomicilioCCCTrabajadores = value;
                    NotifyOfPropertyChange("DownDomicilioCCCTrabajadores");
                }
            }
        }
        /// <summary>
        /// Plain setter; turning it off leaves AvisoDiasAntesVencimientoCotrato untouched.
        /// </summary>
        public bool DownVencimientosContrato
        {
            get { return downVencimientosContrato; }
            set
            {
                if (value != downVencimientosContrato)
                {
                    downVencimientosContrato = value;
                    NotifyOfPropertyChange("DownVencimientosContrato");
                }
            }
        }

        public int AvisoDiasAntesVencimientoCotrato
        {
            get { return avisoDiasAntesVencimientoContrato; }
            set
            {
                if (value != avisoDiasAntesVencimientoContrato)
                {
                    avisoDiasAntesVencimientoContrato = value;
                    NotifyOfPropertyChange("AvisoDiasAntesVencimientoCotrato");
                }
            }
        }


        /// <summary>
        /// Picks the generic or per-company label from IsGenerica alone; no other setting affects
        /// it.
        /// </summary>
        public override string ToString()
        {
            return IsGenerica ? "Parametrización genérica" : "Parametrización de empresa";
        }
    }
}
