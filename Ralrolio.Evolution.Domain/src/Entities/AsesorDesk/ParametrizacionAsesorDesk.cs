using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.AsesorDesk
{
    /// <summary>
    /// Represents the main parametrization data for the Asesor Desk sincro process
    /// </summary>
    public class ParametrizacionAsesorDesk : Entity
    {
        #region Field's

        /// <summary>
        /// Flags starting with up send files from here to the portal. Flags starting with down
        /// receive files from it. Nothing in this class keeps the flags consistent with one
        /// another.
        /// </summary>
        private bool _isGenerica;
        /// <summary>
        /// This combined flag sits beside the separate UpNominas, UpResumenNominas and
        /// UpCostesEmpresa flags. This class does not tie their values together, so callers must
        /// decide which one wins.
        /// </summary>
        private bool _upNominasResumenNominaCosteEmpresa;
        private bool _upNominas;
        private bool _upResumenNominas;
        private bool _upCostesEmpresa;
        private bool _upCuadroConceptosSalariales;
        private bool _upSegurosSociales;
        /// <summary>
        /// The Automatico flags are kept apart from their matching up flags, and the setters do not
        /// force one to require the other.
        /// </summary>
        private bool _upSegurosSocialesAutomatico;
        private bool _upModelos;
        private bool _upModelosAutomatico;
        private bool _upCertificadosRetencion;
        private bool _upContratos;
        private bool _upModelo145;
        private bool _upListadoRegistroRetributivo;
        private bool _downRetribucionesVariables;
        /// <summary>
        /// A plain int with no range check. Zero, negative or values above 31 are stored as given,
        /// so any day-of-month meaning must be enforced where the value is used.
        /// </summary>
        private int _ultimoDiaIncorporacionVariables;
        private bool _downVacaciones;
        private bool _downIncapacidadesTemporales;
        private bool _downAbsentismo;
        private bool _downDomicilioCCCTrabajadores;
        private bool _downVencimientosContrato;
        /// <summary>
        /// A plain int with no range check. A value of 7 stands for seven days of notice, and a
        /// zero or negative value is stored without complaint.
        /// </summary>
        private int _avisoDiasAntesVencimientoContrato;

        #endregion

        #region Constructors

        /// <summary>
        /// Protected internal so instances come only from the domain assembly, from subclasses, or
        /// from persistence.
        /// </summary>
        protected internal ParametrizacionAsesorDesk()
        { }

        #endregion

        #region Propieties

        /// <summary>
        /// Indicates if the sincro is for an specific employee
        /// </summary>
        public bool IsGenerica
        {
            get { return _isGenerica; }
            set { _isGenerica = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends Nominas/Resumen/CosteEmpresa files
        /// </summary>
        public bool UpNominasResumenNominaCosteEmpresa
        {
            get { return _upNominasResumenNominaCosteEmpresa; }
            set { _upNominasResumenNominaCosteEmpresa = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends Nominas file
        /// </summary>
        public bool UpNominas
        {
            get { return _upNominas; }
            set { _upNominas = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends ResumenNominas file
        /// </summary>
        public bool UpResumenNominas
        {
            get { return _upResumenNominas; }
            set { _upResumenNominas = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends CostesEmpresa file
        /// </summary>
        public bool UpCostesEmpresa
        {
            get { return _upCostesEmpresa; }
            set { _upCostesEmpresa = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends CuadroConceptosSalariales file
        /// </summary>
        public bool UpCuadroConceptosSalariales
        {
            get { return _upCuadroConceptosSalariales; }
            set { _upCuadroConceptosSalariales = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends SegurosSociales file
        /// </summary>
        public bool UpSegurosSociales
        {
            get { return _upSegurosSociales; }
            set { _upSegurosSociales = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends SegurosSociales file daily
        /// </summary>
        public bool UpSegurosSocialesAutomatico
        {
            get { return _upSegurosSocialesAutomatico; }
            set { _upSegurosSocialesAutomatico = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends Modelos file
        /// </summary>
        public bool UpModelos
        {
            get { return _upModelos; }
            set { _upModelos = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends Modelos file daily
        /// </summary>
        public bool UpModelosAutomatico
        {
            get { return _upModelosAutomatico; }
            set { _upModelosAutomatico = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends CertificadosRetencion file
        /// </summary>
        public bool UpCertificadosRetencion
        {
            get { return _upCertificadosRetencion; }
            set { _upCertificadosRetencion = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends Contratos file
        /// </summary>
        public bool UpContratos
        {
            get { return _upContratos; }
            set { _upContratos = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends Modelo 145 file
        /// </summary>
        public bool UpModelo145
        {
            get { return _upModelo145; }
            set { _upModelo145 = value; }
        }

        /// <summary>
        /// Indicates if the sincro process sends ListadoRegistroRetributivo file
        /// </summary>
        public bool UpListadoRegistroRetributivo
        {
            get { return _upListadoRegistroRetributivo; }
            set { _upListadoRegistroRetributivo = value; }
        }

        /// <summary>
        /// Indicates if the sincro process recieves RetribucionesVariables file
        /// </summary>
        public bool DownRetribucionesVariables
        {
            get { return _downRetribucionesVariables; }
            set { _downRetribucionesVariables = value; }
        }

        /// <summary>
        /// Last day to end the RetribucionesVariables incorporation date
        /// </summary>
        public int UltimoDiaIncorporacionVariables
        {
            get { return _ultimoDiaIncorporacionVariables; }
            set { _ultimoDiaIncorporacionVariables = value; }
        }

        /// <summary>
        /// Indicates if the sincro process recieves Vacaciones file
        /// </summary>
        public bool DownVacaciones
        {
            get { return _downVacaciones; }
            set { _downVacaciones = value; }
        }

        /// <summary>
        /// Indicates if the sincro process recieves IncapacidadesTemporales file
        /// </summary>
        public bool DownIncapacidadesTemporales
        {
            get { return _downIncapacidadesTemporales; }
            set { _downIncapacidadesTemporales = value; }
        }

        /// <summary>
        /// Indicates if the sincro process recieves Absentismo file
        /// </summary>
        public bool DownAbsentismo
        {
            get { return _downAbsentismo; }
            set { _downAbsentismo = value; }
        }

        /// <summary>
        /// Indicates if the sincro process recieves DomicilioCCCTRabajadores file
        /// </summary>
        public bool DownDomicilioCCCTrabajadores
        {
            get { return _downDomicilioCCCTrabajadores; }
            set { _downDomicilioCCCTrabajadores = value; }
        }

        /// <summary>
        /// Indicates if the sincro process recieves VencimientosContrato file
        /// </summary>
        public bool DownVencimientosContrato
        {
            get { return _downVencimientosContrato; }
            set { _downVencimientosContrato = value; }
        }

        /// <summary>
        /// Notice days before VencimientosContrato file is sent
        /// </summary>
        public int AvisoDiasAntesVencimientoContrato
        {
            get { return _avisoDiasAntesVencimientoContrato; }
            set { _avisoDiasAntesVencimientoContrato = value; }
        }
        #endregion
    }
}
