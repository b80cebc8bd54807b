/*
 * Carries a supplier type's company, code, description, and creation and last-modification dates
 * and users between layers. MapFrom links it to the TipoProveedor entity, and it inherits BaseDto.
 * Each property wraps its own private field with no checks and no change notification, so null and
 * empty values pass through unchanged.
 */
using System;

using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Domain.Entities.Clientes;

using Ralrolio.Core.Application.Dto.Base;

using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(TipoProveedor))]
    public class TipoProveedorDto: BaseDto
    {
        #region Propiedades

        /// <summary>
        /// Company the supplier type belongs to, held as an EmpresaDto reference; null until
        /// assigned.
        /// </summary>
        private EmpresaDto _Empresa;
        private string _Codigo;
        private string _Descripcion;
        /// <summary>
        /// Both dates are nullable, so an unset date stays null instead of defaulting to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _FechaAlta;
        private DateTime? _FechaUltimaModificacion;
        private string _UsuarioAlta;
        private string _UsuarioModificacion;      

        #endregion

        #region Constructores

        public TipoProveedorDto() : base()
        { 
        }

        #endregion

        #region Getters y Setters

        public EmpresaDto Empresa
        {
            get { return _Empresa; }
            set { _Empresa = value; }
        }

        public string Codigo
        {
            get { return _Codigo; }
            set { _Codigo = value; }
        }

        public string Descripcion
        {
            get { return _Descripcion; }
            set { _Descripcion = value; }
        }

        public DateTime? FechaAlta
        {
            get { return _FechaAlta; }
            set { _FechaAlta = value; }
        }

        public DateTime? FechaUltimaModificacion
        {
            get { return _FechaUltimaModificacion; }
            set { _FechaUltimaModificacion = value; }
        }

        public string UsuarioAlta
        {
            get { return _UsuarioAlta; }
            set { _UsuarioAlta = value; }
        }

        public string UsuarioModificacion
        {
            get { return _UsuarioModificacion; }
            set { _UsuarioModificacion = value; }
        }        

        #endregion

        #region Otros Métodos

        /// <summary>
        /// Returns Descripcion alone, so two types with different codes but the same description
        /// print the same. A null description gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }

        #endregion
    }
}
