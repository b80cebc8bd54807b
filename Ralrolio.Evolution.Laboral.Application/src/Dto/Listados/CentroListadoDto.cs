using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Dto que representa un centro
    /// </summary>
    /// <remarks>
    /// № Incidencia:   15211
    ///    Cambios:     Añadido  IdEmpresa
    /// № Incidencia:   16212
    ///    Cambios:     Añadido  Bloqueo para la comprobacion de que los trabajadores del centro no esten en uso en una tarea de calculo de nóminas
    /// </remarks>
    public class CentroListadoDto : BaseDto
    {
        #region Atributos

        public bool isSelected;
        private string codigoCentro;
        private int idEmpresa;
        private string nombreCentro;
        private string codigoCuentaCotizacion;
        private string nombreEmpresa;

        private IList<CuentaBancoDto> cuentasBanco;
        private CuentaBancoDto selectedCuentaBanco;

        /// <summary>
        /// This flag is independent of BloqueoId, and HasAnyBlock only looks at BloqueoId &gt; 0,
        /// so a centre can report no block while locked for payroll calculation, or the reverse.
        /// </summary>
        private bool isLockedCalculoNominas;
        private System.DateTime periodoInicial;
        /// <summary>
        /// Nullable, unlike PeriodoInicial, which reads DateTime.MinValue until it is assigned.
        /// </summary>
        private System.DateTime? periodoFinal;

        #endregion

        #region Propiedades


        /// <summary>
        /// Indica si este centro de trabajo esta seleccionada.
        /// </summary>
        /// <value>Отметка, свидетельствующая выбран ли данный центр.</value>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Every setter in this class notifies only when the value actually changes, so
                // reassigning the same value causes no view refresh.
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        /// <summary>
        /// Código del centro
        /// </summary>
        public string CodigoCentro
        {
            get { return codigoCentro; }
            set
            {
                // String != compares contents, so assigning an equal string from another source
                // stays silent.
                if (codigoCentro != value)
                {
                    codigoCentro = value;
                    NotifyOfPropertyChange("CodigoCentro");
                }
            }
        }

        /// <summary>
        /// Identificador de la empresa
        /// </summary>
        public int IdEmpresa
        {
            get { return idEmpresa; }
            set
            {
                if (idEmpresa != value)
                {
                    idEmpresa = value;
                    NotifyOfPropertyChange("IdEmpresa");
                }
            }
        }

        /// <summary>
        /// Nombre del centro
        /// </summary>
        public string NombreCentro
        {
            get { return nombreCentro; }
            set
            {
                if (value != nombreCentro)
                {
                    nombreCentro = value;
                    NotifyOfPropertyChange("NombreCentro");
                }
            }
        }

        /// <summary>
        /// Código de la cuenta de cotizacion
        /// </summary>
        public string CodigoCuentaCotizacion
        {
            get { return codigoCuentaCotizacion; }
            set
            {
                if (value != codigoCuentaCotizacion)
                {
                    codigoCuentaCotizacion = value;
                    NotifyOfPropertyChange("CodigoCuentaCotizacion");
                }
            }
        }

        /// <summary>
        /// Nombre de la empresa
        /// </summary>
        public string NombreEmpresa
        {
            get { return nombreEmpresa; }
            set
            {
                if (value != nombreEmpresa)
                {
                    nombreEmpresa = value;
                    NotifyOfPropertyChange("NombreEmpresa");
                }
            }
        }

        /// <summary>
        /// Lista de bancos de la empresa
        /// </summary>
        public IList<CuentaBancoDto> CuentasBanco
        {
            get { return cuentasBanco; }
            set
            {
                // This compares references: assigning a new list with the same accounts still
                // notifies, while adding or removing items in the current list raises nothing.
                if(value != cuentasBanco)
                {
                    cuentasBanco = value;
                    NotifyOfPropertyChange("CuentasBanco");
                }
            }
        }

        /// <summary>
        /// Banco seleccionada
        /// </summary>
        public CuentaBancoDto SelectedCuentaBanco
        {
            get { return selectedCuentaBanco; }
            set
            {
                // The object casts force a reference comparison even if CuentaBancoDto overloads
                // its equality operators, so a distinct but equal account instance still notifies.
                if ((object)value != (object)selectedCuentaBanco)
                {
                    selectedCuentaBanco = value;
                    NotifyOfPropertyChange("SelectedCuentaBanco");
                }
            }
        }

        /// <summary>
        /// Lista de departamentos asociados.
        /// </summary>
        /// <value>Список отделов, связанных с данным центром.</value>
        public IList<DepartamentoDto> Departamentos { get; set; }
        /// <summary>
        /// Clave Autorizado Sistema Red
        /// </summary>
        public string ClaveAutorizadoSistemaRed { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Comprueba si esta bloqueado por algun motivo.
        /// </summary>
        /// <value>Сигнал состояния блокировки</value>
        public bool HasAnyBlock { get { return BloqueoId > 0; } }

        /// <summary>
        /// Recupera el id del bloqueo que se le ha aplicado.
        /// </summary>
        /// <value>Идентификатор блокировки какою бло применена.</value>
        public int BloqueoId { get; set; }

        /// <summary>
        /// Flag que indica si el centro de trabajo está agregado a una tarea que no ha terminado el calculo de sus nominas.
        /// </summary>
        /// <value><b>true:</b> esta agragado o <b>false:</b> no esta agregado.</value>
        public bool IsLockedCalculoNominas
        {
            get { return isLockedCalculoNominas; }
            set
            {
                if (value != isLockedCalculoNominas)
                {
                    isLockedCalculoNominas = value;
                    NotifyOfPropertyChange("IsLockedCalculoNominas");
                }
            }
        }

        /// <summary>
        /// Periodo надачала действия блокировки.
        /// </summary>
        /// <value>Дата начала блокировки.</value>
        public System.DateTime PeriodoInicial
        {
            get { return periodoInicial; }
            set
            {
                // DateTime equality compares ticks only, so changing just the Kind of the same
                // instant does not notify.
                if (value != periodoInicial)
                {
                    periodoInicial = value;
                    NotifyOfPropertyChange("PeriodoInicial");
                }
            }
        }

        /// <summary>
        /// Periodo окончания действия блокировки.
        /// </summary>
        /// <value>Дата окончания блокировки.</value>
        public System.DateTime? PeriodoFinal
        {
            get { return periodoFinal; }
            set
            {
                // With the lifted comparison, null to null counts as equal and stays silent, while
                // null to a date or a date to null notifies.
                if (value != periodoFinal)
                {
                    periodoFinal = value;
                    NotifyOfPropertyChange("PeriodoFinal");
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets a <see cref="System.String"/> that represents the current <see cref="CentroListadoDto"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="CentroListadoDto"/>.
        /// </returns>
        public override string ToString()
        {
            // For example, "001" and "Central" give "001 - Central". A null code gives " -
            // Central", because string.Format renders null as empty.
            return string.Format("{0} - {1}", CodigoCentro, NombreCentro);
        }

        /// <summary>
        /// Language of the centre's documents (culture code).
        /// </summary>
        public string Idioma { get; set; }
    }
}
