/*
 * Carries a ClasificadorLibreCliente record as a plain property bag: a company reference, code,
 * description and four audit values. ToString shows only the description. Every property reads and
 * writes its backing field directly, with no validation attributes or change notification, so
 * nothing here checks the values or keeps them consistent with one another.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(ClasificadorLibreCliente))]
    public class ClasificadorLibreClienteDto : BaseDto
    {
        #region Propiedades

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
        /// Both dates are nullable, so null means unset; this class never fills them or the two
        /// user fields itself.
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
        /// A null Descripcion formats to an empty string rather than failing, since string.Format
        /// renders null arguments as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }

        #endregion
    }
}
