using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO de ViaEnvio.
    /// </summary>
    [MapFrom(typeof(ViaEnvio))]
    public class ViaEnvioDto : BaseDto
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
        public string Codigo { get => codigo; set => codigo = value; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        public string Descripcion { get => descripcion; set => descripcion = value; }

        /// <summary>
        /// ToString.
        /// </summary>
        /// <returns>String de ViaEnvioDto.</returns>
        public override string ToString()
        {
            // Same "Codigo - Descripcion" shape as the other master-data DTOs; null parts are
            // written as empty text, and the culture is given explicitly.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
