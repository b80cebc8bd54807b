using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO de Tarifa.
    /// </summary>
    [MapFrom(typeof(Tarifa))]
    public class TarifaDto : BaseDto
    {
        /// <summary>
        /// Empresa.
        /// </summary>
        private EmpresaDto empresa;

        /// <summary>
        /// Empresa.
        /// </summary>
        public EmpresaDto Empresa { get => empresa; set => empresa = value; }

        /// <summary>
        /// Codigo.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Codigo.
        /// </summary>
        [Required]
        public string Codigo { get => codigo; set => codigo = value; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        [Required]
        public string Descripcion { get => descripcion; set => descripcion = value; }

        /// <summary>
        /// Moneda.
        /// </summary>
        private MonedaDto moneda;

        /// <summary>
        /// Moneda.
        /// </summary>
        public MonedaDto Moneda { get => moneda; set => moneda = value; }
       
        /// <summary>
        /// LineasPrecio.
        /// </summary>
        private ObservableCollection<LineaTarifaPrecioDto> lineasPrecio;

        /// <summary>
        /// LineasPrecio.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<LineaTarifaPrecioDto> LineasPrecio { get => lineasPrecio; set => lineasPrecio = value; }

        /// <summary>
        /// LineasDescuento.
        /// </summary>
        private ObservableCollection<LineaTarifaDescuentoDto> lineasDescuento;

        /// <summary>
        /// LineasDescuento.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<LineaTarifaDescuentoDto> LineasDescuento { get => lineasDescuento; set => lineasDescuento = value; }

        /// <summary>
        /// ToString.
        /// </summary>
        /// <returns>String de Codigo y Descripcion.</returns>
        public override string ToString()
        {
            // Codigo and Descripcion may be null; String.Format writes null as empty text, so a
            // tariff with only a code shows as "T01 - ". The format uses the current culture
            // because none is passed.
            return String.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
