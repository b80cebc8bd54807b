/*
 * Holds a customer group's company, code, description and audit stamps in plain backing fields. It
 * has the same shape as the department DTO, with no validation or change notification. It differs
 * only in that ToString shows the description alone.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Mapping;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    /// <summary>
    /// Customer group master entity; the audit fields are pass-through values with no notification.
    /// </summary>
    [MapFrom(typeof(GrupoCliente))]
    public class GrupoClienteDto : BaseDto
    {
        #region Propiedades

        /// <summary>
        /// Nothing here checks that the group belongs to a company; Empresa can remain null.
        /// </summary>
        EmpresaDto empresa;
        public EmpresaDto Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }
        string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        string descripcion;
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        /// <summary>
        /// Nullable, so a group not yet saved, or one without stamps, keeps null instead of a
        /// default date.
        /// </summary>
        DateTime? fechaAlta;
        public DateTime? FechaAlta
        {
            get { return fechaAlta; }
            set { fechaAlta = value; }
        }
        DateTime? fechaUltimaModificacion;
        public DateTime? FechaUltimaModificacion
        {
            get { return fechaUltimaModificacion; }
            set { fechaUltimaModificacion = value; }
        }
        string usuarioAlta;
        public string UsuarioAlta
        {
            get { return usuarioAlta; }
            set { usuarioAlta = value; }
        }
        string usuarioModificacion;
        public string UsuarioModificacion
        {
            get { return usuarioModificacion; }
            set { usuarioModificacion = value; }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Shows only Descripcion, so groups with equal descriptions look the same in a list; null
        /// gives an empty string.
        /// </summary>
        public override string ToString()
        {
            // Codigo is left out, e.g. Codigo "G1" with Descripcion "Mayoristas" shows just
            // "Mayoristas".
            return string.Format("{0}", this.Descripcion);
        }
        #endregion
    }
}
