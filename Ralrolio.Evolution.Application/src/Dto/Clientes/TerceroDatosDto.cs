namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Domain.Entities.Facturacion;
    using System;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;

    /// <summary>
    /// Clase para la gestión de TerceroDatos con Dto.
    /// </summary>
    [MapFrom(typeof(TerceroDatos))]
    public class TerceroDatosDto : BaseDto
    {
        /// <summary>
        /// Nombre del campo privado Codigo.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Nombre del campo privado LimiteCredito.
        /// </summary>
        private string limiteCredito;

        /// <summary>
        /// Nombre del campo privado RecargoFinanciacion.
        /// </summary>
        private string recargoFinanciacion;

        /// <summary>
        /// Nombre del campo privado RecargoPortes.
        /// </summary>
        private string recargoPortes;

        /// <summary>
        /// Nombre del campo privado DescuentoProntoPago.
        /// </summary>
        private double descuentoProntoPago;

        /// <summary>
        /// Nombre del campo privado DescuentoComercial1.
        /// </summary>
        private double descuentoComercial1;

        /// <summary>
        /// Nombre del campo privado DescuentoComercial2.
        /// </summary>
        private double descuentoComercial2;

        /// <summary>
        /// Nombre del campo privado DescuentoComercial3.
        /// </summary>
        private double descuentoComercial3;

        /// <summary>
        /// Nombre del campo privado Rappel.
        /// </summary>
        private double rappel;

        /// <summary>
        /// Nombre del campo privado FechaAlta.
        /// </summary>
        private DateTime? fechaAlta;

        /// <summary>
        /// Nombre del campo privado Horario.
        /// </summary>
        private string horario;

        /// <summary>
        /// Nombre del campo privado Actividad.
        /// </summary>
        private ActividadClienteDto actividad;

        /// <summary>
        /// Nombre del campo privado Zona.
        /// </summary>
        private ZonaClienteDto zona;

        /// <summary>
        /// Nombre del campo privado Cadena.
        /// </summary>
        private CadenaClienteDto cadena;

        /// <summary>
        /// Nombre del campo privado AgenciaTransporte.
        /// </summary>
        private AgenciaTransporteDto agenciaTransporte;

        /// <summary>
        /// Nombre del campo privado Avisos.
        /// </summary>
        private string avisos;

        /// <summary>
        /// Nombre del campo privado ClasificadorLibre.
        /// </summary>
        private ClasificadorLibreClienteDto clasificadorLibre;

        /// <summary>
        /// Nombre del campo privado Distancia.
        /// </summary>
        private double distancia;

        /// <summary>
        /// Nombre del campo privado TransitTime.
        /// </summary>
        private int transitTime;

        /// <summary>
        /// Nombre del campo privado PermiteEntregasParciales.
        /// </summary>
        private bool permiteEntregasParciales;

        /// <summary>
        /// Nombre del campo privado ValorarPedidos.
        /// </summary>
        private bool valorarPedidos;

        /// <summary>
        /// Nombre del campo privado Moneda.
        /// </summary>
        private MonedaDto moneda;

        /// <summary>
        /// Nombre del campo privado FormaPago.
        /// </summary>
        private FormaPagoTerceroDto formaPago;

        /// <summary>
        /// Nombre del campo privado TipoEfecto.
        /// </summary>
        private TipoDocumentoDto tipoEfecto;

        /// <summary>
        /// Initializes a new instance of the <see cref="TerceroDatosDto" /> class.
        /// </summary>
        public TerceroDatosDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets codigo.
        /// </summary>
        public string Codigo
        {
            // This class is the base of ProveedorDatosDto. Every setter is a plain assignment with
            // no change notification and no range or format check, so values are stored exactly as
            // given.
            get
            {
                return this.codigo;
            }

            set
            {
                this.codigo = value;
            }
        }

        /// <summary>
        /// Gets or sets limiteCredito.
        /// </summary>
        public string LimiteCredito
        {
            // LimiteCredito is a string, not a number, so null, empty or non-numeric text is
            // accepted. Any arithmetic needs parsing by the caller, and the result depends on the
            // culture used. For example, "1500,50" reads as 1500.5 only where the comma is the
            // decimal separator.
            get
            {
                return this.limiteCredito;
            }

            set
            {
                this.limiteCredito = value;
            }
        }

        /// <summary>
        /// Gets or sets recargoFinanciacion.
        /// </summary>
        public string RecargoFinanciacion
        {
            // RecargoFinanciacion and RecargoPortes are also strings, while the discounts and
            // Rappel below are doubles. Keep that split in mind when mapping, comparing or summing
            // them.
            get
            {
                return this.recargoFinanciacion;
            }

            set
            {
                this.recargoFinanciacion = value;
            }
        }

        /// <summary>
        /// Gets or sets recargoPortes.
        /// </summary>
        public string RecargoPortes
        {
            get
            {
                return this.recargoPortes;
            }

            set
            {
                this.recargoPortes = value;
            }
        }

        /// <summary>
        /// Gets or sets descuentoProntoPago.
        /// </summary>
        public double DescuentoProntoPago
        {
            // The discount fields and Rappel start at 0 on a new instance. Nothing here bounds
            // them, so negative values or values over 100 are kept.
            get
            {
                return this.descuentoProntoPago;
            }

            set
            {
                this.descuentoProntoPago = value;
            }
        }

        /// <summary>
        /// Gets or sets descuentoComercial1.
        /// </summary>
        public double DescuentoComercial1
        {
            // The three commercial discounts are separate fields. This class never combines them
            // into a single rate.
            get
            {
                return this.descuentoComercial1;
            }

            set
            {
                this.descuentoComercial1 = value;
            }
        }

        /// <summary>
        /// Gets or sets descuentoComercial2.
        /// </summary>
        public double DescuentoComercial2
        {
            get
            {
                return this.descuentoComercial2;
            }

            set
            {
                this.descuentoComercial2 = value;
            }
        }

        /// <summary>
        /// Gets or sets descuentoComercial3.
        /// </summary>
        public double DescuentoComercial3
        {
            get
            {
                return this.descuentoComercial3;
            }

            set
            {
                this.descuentoComercial3 = value;
            }
        }

        /// <summary>
        /// Gets or sets rappel.
        /// </summary>
        public double Rappel
        {
            get
            {
                return this.rappel;
            }

            set
            {
                this.rappel = value;
            }
        }

        /// <summary>
        /// Gets or sets fechaAlta.
        /// </summary>
        public DateTime? FechaAlta
        {
            // Nullable: null means no date has been set on this record.
            get
            {
                return this.fechaAlta;
            }

            set
            {
                this.fechaAlta = value;
            }
        }

        /// <summary>
        /// Gets or sets horario.
        /// </summary>
        public string Horario
        {
            get
            {
                return this.horario;
            }

            set
            {
                this.horario = value;
            }
        }

        /// <summary>
        /// Gets or sets actividad.
        /// </summary>
        public ActividadClienteDto Actividad
        {
            // Actividad, Zona, Cadena, AgenciaTransporte and ClasificadorLibre are optional
            // references. Nothing here requires them or supplies a default.
            get
            {
                return this.actividad;
            }

            set
            {
                this.actividad = value;
            }
        }

        /// <summary>
        /// Gets or sets zona.
        /// </summary>
        public ZonaClienteDto Zona
        {
            get
            {
                return this.zona;
            }

            set
            {
                this.zona = value;
            }
        }

        /// <summary>
        /// Gets or sets cadena.
        /// </summary>
        public CadenaClienteDto Cadena
        {
            get
            {
                return this.cadena;
            }

            set
            {
                this.cadena = value;
            }
        }

        /// <summary>
        /// Gets or sets agenciaTransporte.
        /// </summary>
        public AgenciaTransporteDto AgenciaTransporte
        {
            get
            {
                return this.agenciaTransporte;
            }

            set
            {
                this.agenciaTransporte = value;
            }
        }

        /// <summary>
        /// Gets or sets avisos.
        /// </summary>
        public string Avisos
        {
            get
            {
                return this.avisos;
            }

            set
            {
                this.avisos = value;
            }
        }

        /// <summary>
        /// Gets or sets clasificadorLibre.
        /// </summary>
        public ClasificadorLibreClienteDto ClasificadorLibre
        {
            get
            {
                return this.clasificadorLibre;
            }

            set
            {
                this.clasificadorLibre = value;
            }
        }

        /// <summary>
        /// Gets or sets distancia.
        /// </summary>
        public double Distancia
        {
            // Distancia is a double and TransitTime an int, and both start at 0. This class fixes
            // no unit for either.
            get
            {
                return this.distancia;
            }

            set
            {
                this.distancia = value;
            }
        }

        /// <summary>
        /// Gets or sets transitTime.
        /// </summary>
        public int TransitTime
        {
            get
            {
                return this.transitTime;
            }

            set
            {
                this.transitTime = value;
            }
        }

        /// <summary>
        /// Gets or sets permiteEntregasParciales.
        /// </summary>
        public bool PermiteEntregasParciales
        {
            // Both flags start false on a new instance. ProveedorDatosDto adds a separate
            // PermitimosEntregasParciales flag, and this class never keeps the two in step.
            get
            {
                return this.permiteEntregasParciales;
            }

            set
            {
                this.permiteEntregasParciales = value;
            }
        }

        /// <summary>
        /// Gets or sets valorarPedidos.
        /// </summary>
        public bool ValorarPedidos
        {
            get
            {
                return this.valorarPedidos;
            }

            set
            {
                this.valorarPedidos = value;
            }
        }

        /// <summary>
        /// Gets or sets moneda.
        /// </summary>
        public MonedaDto Moneda
        {
            // Moneda, FormaPago and TipoEfecto may stay null. No default currency, payment method
            // or document type is assigned here.
            get
            {
                return this.moneda;
            }

            set
            {
                this.moneda = value;
            }
        }

        /// <summary>
        /// Gets or sets formaPago.
        /// </summary>
        public FormaPagoTerceroDto FormaPago
        {
            get
            {
                return this.formaPago;
            }

            set
            {
                this.formaPago = value;
            }
        }

        /// <summary>
        /// Gets or sets tipoEfecto.
        /// </summary>
        public TipoDocumentoDto TipoEfecto
        {
            get
            {
                return this.tipoEfecto;
            }

            set
            {
                this.tipoEfecto = value;
            }
        }
    }
}
