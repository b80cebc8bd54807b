/*
 * Extends PersonaDto with data shared by Tercero-based DTOs such as ClienteDto: a code, a name
 * alias, an address, two accounting accounts, fiscal and linked-operation settings, and several
 * child collections. Scalars with backing fields raise NotifyOfPropertyChange, while the
 * collections and many references are plain auto-properties. CuentaCliente and CuentaDeudor are
 * kept mutually exclusive, because assigning a non-null value to either one clears the other.
 * ToString renders "Codigo - NombreTercero", which ClienteDto reuses for saved instances.
 */
using System.Collections.ObjectModel;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(Tercero))]
    public class TerceroDto : PersonaDto
    {
        #region Fields

        private DomicilioDto domicilio;
        private CuentaContableEmpresaListDto cuentaCliente;
        private CuentaContableEmpresaListDto cuentaDeudor;
        private EstadoDto estado;
        private bool operacionVinculada;

        #endregion

        #region Constructor

        public TerceroDto()
        {
            // Assigns through the setter, so a new instance holds a non-null Domicilio and raises
            // a Domicilio notification during construction.
            this.Domicilio = new DomicilioDto();
        }

        #endregion

        #region Properties

        [ExplicitExpansion]
        public EmpresaDto Empresa { get; set; }

        /// <summary>
        /// A private auto-property that serves as the backing store for Codigo.
        /// </summary>
        private string codigo { get; set; }

        [IsRequired]
        public string Codigo
        {
            get { return codigo; }
            set
            {
                codigo = value;
                NotifyOfPropertyChange("Codigo");
            }
        }

        /// <summary>
        /// Nombre por el que se conoce
        /// </summary>
        public string NombreTercero
        {
            get
            {
                // Has no storage of its own. It reads and writes the inherited Nombre, and
                // announces the change under the name NombreTercero.
                return Nombre;
            }
            set
            {
                Nombre = value;
                NotifyOfPropertyChange("NombreTercero");
            }
        }

        /// <summary>
        /// Because it is not marked override, this property hides the inherited NifCif. Both
        /// accessors forward to base.NifCif, so the value is the same whether the object is used as
        /// a TerceroDto or a PersonaDto.
        /// </summary>
        public virtual string NifCif
        {
            get
            {
                return base.NifCif;
            }
            set
            {
                base.NifCif = value;
            }
        }

        public DomicilioDto Domicilio
        {
            get { return domicilio; }
            set
            {
                domicilio = value;
                NotifyOfPropertyChange("Domicilio");
            }
        }

        public string NombreComercial { get; set; }

        public CuentaContableEmpresaListDto CuentaCliente
        {
            get { return cuentaCliente; }
            set
            {
                // The field is stored before the other side is cleared. Clearing passes null,
                // which does not cascade back, so the two setters never recurse into each other.
                cuentaCliente = value;

                // For example, with CuentaDeudor holding D, setting CuentaCliente to C stores C,
                // sets CuentaDeudor to null (raising CuentaDeudor), and then raises CuentaCliente.
                // Assigning null here leaves the other account as it was.
                if (value != null)
                {
                    CuentaDeudor = null;
                }

                NotifyOfPropertyChange("CuentaCliente");
            }
        }

        public CuentaContableEmpresaListDto CuentaDeudor
        {
            get { return cuentaDeudor; }
            set
            {
                cuentaDeudor = value;

                // Mirrors CuentaCliente. Starting from both null, no sequence of assignments can
                // leave both accounts non-null at once.
                if (value != null)
                {
                    CuentaCliente = null;
                }
                
                NotifyOfPropertyChange("CuentaDeudor");
            }
        }

        public EstadoDto Estado
        {
            get { return estado; }
            set
            {
                estado = value;
                NotifyOfPropertyChange("Estado");
            }
        }

        public IdentificacionFiscalDto IdentificacionFiscal { get; set; }

        public PaisDto Pais { get; set; }

        public bool CriterioCaja { get; set; }

        public bool OperacionVinculada
        {
            get { return operacionVinculada; }
            set
            {
                operacionVinculada = value;
                NotifyOfPropertyChange("OperacionVinculada");
            }
        }

        public TipoVinculacionDto TipoVinculacion { get; set; }

        public TipoOperacionVinculadaDto TipoOperacion { get; set; }

        public ModeloValoracionDto ModeloValoracion { get; set; }

        public PorteDto AplicarPortes { get; set; }
        public double APartirDeImporte { get; set; }
        public PorteDto AplicarPortes2 { get; set; }

        /// <summary>
        /// The constructor creates none of the child collections, so they stay null until they are
        /// mapped or assigned.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<NotaDto> Notas { get; set; }
        [ExplicitExpansion]
        public ObservableCollection<DomicilioTerceroDto> Domicilios { get; set; }
        [ExplicitExpansion]
        public ObservableCollection<FormatoImpresionDto> FormatosImpresion { get; set; }
        [ExplicitExpansion]
        public ObservableCollection<CuentaBancoDto> Bancos { get; set; }
        [ExplicitExpansion]
        public ObservableCollection<PersonaContactoTerceroDto> PersonasContacto { get; set; }
        [ExplicitExpansion]
        public virtual ObservableCollection<FicheroAdjuntoDto> FicherosAdjuntos { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Codigo "C01" with Nombre "Alpha" gives "C01 - Alpha", since NombreTercero reads
            // Nombre.
            return string.Format("{0} - {1}", Codigo, NombreTercero);
        }

        #endregion
    }
}
